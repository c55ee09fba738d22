/*
 * Combat logic shared by all characters. Base stats come from abstract getters, and CalculateStats
 * adds boost bonuses to them. BoostsTick and AddBoost change the boost list, recompute Damage,
 * Armor and Effect, and return a renderer update. CalculateDamage resolves dodge, critical hits
 * and armor against an attacker. IncreaseHp applies the result, clamps health, and on death
 * removes the character, hides it and shows its rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.boost;
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.support;
using coregame.model;
using utils.SimpleJSON;
using utils.lang;

namespace coregame.engine.mapobject.impl {

    public abstract class Character : MapObject {
        public readonly string AssetKeyCharacter;
        public readonly string AssetKeyFrame;

        protected readonly double BaseAttackSpeed;
        protected readonly int BaseCritMultiplier;
        protected readonly int BaseMovementSpeed;
        protected readonly int Level;

        protected readonly List<Boost> Boosts = new List<Boost>();
        /// <summary>
        /// Pairs of (typeId, amount) read from config; ShowRewards uses only the first element to
        /// choose what to show.
        /// </summary>
        private List<Pair<int, int>> _rewards = new List<Pair<int, int>>();

        /// <summary>
        /// The fields below are recomputed by CalculateStats from base values and boosts. Damage,
        /// Armor and Effect are also rewritten by UpdateParameters.
        /// </summary>
        private double                _antiCritPercent;
        private double                _antiDodgePercent;
        private int                   _critMultiplier;
        private double                _critPercent;
        private double                _dodgePercent;
        private int                   _ignoreArmor;
        public  int                   Armor;
        protected double              AttackSpeed;
        public  int                   Damage;
        public  CharacterEffect       Effect;
        public  int                   Health;
        protected int                 MaxHealth;
        protected int                 MovementSpeed;

        /// <summary>
        /// Health and MaxHealth are not set here. Enemy and Hero compute them after this
        /// constructor has filled Boosts, which their BoostExtraHp sums depend on.
        /// </summary>
        protected Character(JSONNode config) : base(config) {
            Level = config["level"].AsInt;

            BaseAttackSpeed  = config["attackSpeed"].AsDouble;
            BaseMovementSpeed = config["movementSpeed"].AsInt;
            BaseCritMultiplier = config["critMultiplier"].AsInt;

            AssetKeyCharacter = config["assetKeyCharacter"].Value;
            AssetKeyFrame     = config["assetKeyFrame"].Value;

            foreach (JSONNode boostJson in config["boosts"].AsArray) {
                Boosts.Add(Boost.FromJson(boostJson));
            }

            foreach (JSONNode rewardJson in config["rewards"].AsArray) {
                _rewards.Add(new Pair<int, int>(rewardJson["typeId"].AsInt, rewardJson["amount"].AsInt));
            }
        }

        /// <summary>
        /// Sets health, damage and armor directly. BaseAttackSpeed, BaseCritMultiplier and Level
        /// keep their default of zero, and Boosts stays empty.
        /// </summary>
        protected Character(int id, int health, int damage, int armor, string assetKey, string assetKeyFrame) : base(id) {
            AssetKeyCharacter = assetKey;

            Health    = health;
            MaxHealth = health;
            Damage    = damage;
            Armor     = armor;
            AssetKeyFrame = assetKeyFrame;
        }

        protected abstract int GetBaseAttack();
        protected abstract int GetBaseArmor();
        protected abstract int GetBaseIgnoreArmor();
        protected abstract double GetBaseCritPercent();
        protected abstract double GetBaseAntiCritPercent();
        protected abstract double GetBaseDodge();
        protected abstract double GetBaseAntiDodge();

        public IChainable BoostsTick(Context ctx) {
            // Walks backwards so that RemoveAt does not shift an unvisited boost into the current
            // index. A boost whose UseBoost returns true is dropped.
            for (var i = Boosts.Count - 1; i >= 0; i--) {
                if (Boosts[i].UseBoost(ctx)) {
                    Boosts.RemoveAt(i);
                }
            }

            return UpdateParameters(ctx);
        }

        public IChainable AddBoost(Boost boost, Context ctx) {
            Boosts.Add(boost);
            return UpdateParameters(ctx);
        }

        private IChainable UpdateParameters(Context ctx) {
            int             attack;
            int             armor;
            CharacterEffect effect;
            // Stats are always recomputed from scratch, so removing a boost takes its bonus away
            // on the next call.
            CalculateStats(out attack, out armor, out effect);
            Damage = attack;
            Armor  = armor;
            Effect = effect;
            return ctx.Renderer.UpdateMapObject(this);
        }

        public abstract IChainable Attack(Context ctx);

        public abstract bool IsRanged();

        protected void CalculateStats(out int attack, out int armor, out CharacterEffect effect) {
            // AttackSpeed must be reset before any getter runs, because Hero's GetBaseAttack
            // multiplies by it.
            AttackSpeed = BaseAttackSpeed;
            _critPercent = GetBaseCritPercent();
            // Only anti-crit, armor and attack receive boost sums; the other stats are reset from
            // their bases. The lambdas ignore the base value passed as their second argument.
            // Example: base anti-crit 0.03 plus two BoostExtraAntiCritPercent of 0.02 gives 0.07.
            _antiCritPercent = GetBaseAntiCritPercent() +
                               GetDoubleBoostsSum<BoostExtraAntiCritPercent>(GetBaseAntiCritPercent(),
                                                                             (boost, val) => boost.Value);
            _critMultiplier = BaseCritMultiplier;
            _dodgePercent = GetBaseDodge();
            _antiDodgePercent = GetBaseAntiDodge();
            _ignoreArmor = GetBaseIgnoreArmor();

            armor = GetBaseArmor() + GetIntBoostsSum<BoostExtraArmor>(GetBaseArmor(), (boost, val) => boost.Value);
            attack = GetBaseAttack() + GetIntBoostsSum<BoostExtraDamage>(GetBaseAttack(), (boost, val) => boost.Value);

            var stunned = Boosts.Any(boost => boost.GetBoostType() == BoostType.Stun);
            var ignited = Boosts.Any(b => b.GetBoostType() == BoostType.Fire);

            // When both a fire and a stun boost are present, Ignite wins over Stun.
            effect = ignited ? CharacterEffect.Ignite : (stunned ? CharacterEffect.Stun : CharacterEffect.None);
        }

        protected int GetIntBoostsSum<T>(int baseValue, Func<T, int, int> aggregator) {
            // Matches the exact boost type. The (T)(object) cast lets a Boost be converted to the
            // type parameter.
            return Boosts.Where(boost => boost.GetType() == typeof(T)).Sum(boost => aggregator((T) (object) boost, baseValue));
        }

        private double GetDoubleBoostsSum<T>(double baseValue, Func<T, double, double> aggregator) {
            return Boosts.Where(boost => boost.GetType() == typeof(T)).Sum(boost => aggregator((T) (object) boost, baseValue));
        }

        /// <summary>
        /// Called on the defender with the attacker as argument. The dodge chance is the defender's
        /// dodge minus the attacker's anti-dodge. If that is zero or less, no roll is made.
        /// Example: 0.05 - 0.03 = 0.02, passed to RandomBool as 2.
        /// </summary>
        public virtual Damage CalculateDamage(Character attacker, Context ctx) {
            double diff = _dodgePercent - attacker._antiDodgePercent;
            if (diff > 0 && ctx.RandomBool(diff * 100)) {
                return new Damage(0, false, true);
            }

            bool effectiveHit;
            {
                // Crit chance works the same way: the attacker's crit minus this defender's
                // anti-crit, rolled only when positive.
                double crit = attacker._critPercent - _antiCritPercent;

                effectiveHit = crit > 0 && ctx.RandomBool(crit * 100);
            }
            // Example: damage 10 with crit multiplier 2 on a crit gives 20. Armor 8 minus
            // ignoreArmor 3 gives 5, so hpChange is 15. A defender with 12 health then receives
            // 12.
            int attackValue = attacker.Damage  * (effectiveHit ? attacker._critMultiplier : 1);
            int armorValue  = Armor - attacker._ignoreArmor;
            if (armorValue < 0) {
                armorValue = 0;
            }

            int hpChange = attackValue - armorValue;
            if (hpChange < 0) {
                hpChange = 0;
            }

            // Capping at current health keeps the returned damage within what the defender can
            // lose.
            if (hpChange > Health) {
                hpChange = Health;
            }

            return new Damage(hpChange, effectiveHit, false);
        }

        /// <summary>
        /// A negative value deals damage. Health is clamped to the range from MinHealth to
        /// MaxHealth, so a MinHealth of 1 keeps the character alive.
        /// </summary>
        public IChainable IncreaseHp(int value, Context ctx) {
            int oldHealth = Health;
            Health += value;
            if (Health > MaxHealth) {
                Health = MaxHealth;
            }

            if (Health < MinHealth()) {
                Health = MinHealth();
            }

            // Only hero changes are counted, as either gained or lost hit points, using the actual
            // change after clamping.
            if (GetMapObjectType() == MapObjectType.Hero) {
                var delta = Health - oldHealth;
                ctx.StatisticsManager.AddMany(delta > 0 ? "gain_hp" : "lose_hp", Math.Abs(delta));
            }

            // On death, the type id is offered to the mission manager and the object is taken out
            // of its tile's list. The returned chain hides it, shows its rewards, then runs the
            // death handler.
            if (!IsAlive()) {
               ctx.MissionManager.OfferMissionObject(ctx, TypeId);

                // Location still points at the tile after removal; ShowRewards is evaluated in the
                // next statement and uses it to place rewards.
                Location.MapObjects.Remove(this);
                return Hide(ctx).Then(ShowRewards(ctx)).Then(ctx.KinoManager.OnDie(Id, ctx));
            }

            return ctx.Renderer.UpdateMapObject(this);
        }

        protected virtual int MinHealth() {
            return 0;
        }

        private IChainable ShowRewards(Context ctx) {
            // Each reward's renderer call is forked onto one empty chain; with no rewards the
            // empty chain is returned.
            IChainable result = ctx.Renderer.Empty();
            _rewards.ForEach(reward => {
                result.Fork(ctx.Renderer.ShowReward(reward.First, Location));
            });
            return result;
        }

        public bool IsAlive() {
            // Health must be strictly positive; zero counts as dead.
            return Health > 0;
        }
    }
}
