/*
 * Serves as the shared base for monsters and towers. It reads fixed combat stats from config and
 * returns them unchanged as the Character base values, so after loading only boosts alter them.
 * Lifetime starts at -1, meaning not yet activated. Subclasses advance Lifetime in Turn, and both
 * they and Hero's attack code check it.
 */
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.support;
using coregame.model;
using utils.SimpleJSON;
using utils.lang;

namespace coregame.engine.mapobject.impl {
    public abstract class Enemy : Character {
        private readonly int _monsterSpriteId = GetNextId();
        private readonly double _baseAntiCritPercent;
        private readonly double _baseAntiDodgePercent;
        private readonly int    _baseArmor;
        private readonly int    _baseAttack;
        private readonly double _baseCritPercent;
        private readonly double _baseDodgePercent;
        private readonly int    _baseHealth;
        private readonly int    _baseIgnoreArmor;
        /// <summary>
        /// Activation and attack range used by Monster and Tower; it also decides IsRanged.
        /// </summary>
        protected readonly int Radius;

        protected Enemy(JSONNode config) : base(config) {
            _baseHealth = config["health"].AsInt;
            _baseAttack = config["attack"].AsInt;
            _baseArmor = config["armor"].AsInt;
            _baseIgnoreArmor = config["ignoreArmor"].AsInt;
            _baseCritPercent = config["critPercent"].AsDouble;
            _baseAntiCritPercent = config["antiCritPercent"].AsDouble;
            _baseDodgePercent = config["dodgePercent"].AsDouble;
            _baseAntiDodgePercent = config["antiDodgePercent"].AsDouble;
            Radius = config["radius"].AsInt;

            // -1 marks an enemy that has not yet been revealed or activated.
            Lifetime = -1;

            // Works because Character's constructor has already loaded Boosts. The stats are then
            // written straight into the fields, with no renderer update.
            MaxHealth = GetBaseMaxHealth() + GetIntBoostsSum<BoostExtraHp>(GetBaseMaxHealth(), (boost, val) => boost.Value);
            Health    = MaxHealth;
            CalculateStats(out Damage, out Armor, out Effect);
        }

        public int Lifetime { get; protected set; }

        protected int GetBaseMaxHealth() {
            return _baseHealth;
        }

        protected override int GetBaseAttack() {
            return _baseAttack;
        }

        protected override int GetBaseArmor() {
            return _baseArmor;
        }

        protected override int GetBaseIgnoreArmor() {
            return _baseIgnoreArmor;
        }

        protected override double GetBaseCritPercent() {
            return _baseCritPercent;
        }

        protected override double GetBaseAntiCritPercent() {
            return _baseAntiCritPercent;
        }

        protected override double GetBaseDodge() {
            return _baseDodgePercent;
        }

        protected override double GetBaseAntiDodge() {
            return _baseAntiDodgePercent;
        }

        public override bool IsRanged() {
            // A radius of 1 is adjacent melee; 2 or more counts as ranged.
            return Radius >= 2;
        }
    }
}
