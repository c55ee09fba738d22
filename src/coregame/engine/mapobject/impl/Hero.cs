/*
 * Implements the player's character. Act turns one directional input into a napalm cast, a
 * rejected move, a move with map reveal, or selecting a blocking enemy as target. Attack then
 * strikes that target if adjacent, or else the first active enemy within radius 1. Stats come from
 * stamina, agility, strength and level through fixed formulas, plus permanent bonuses read from
 * config. Turn does nothing; the hero acts only through these calls.
 */
using System.Collections.Generic;
using coregame.engine.action.impl;
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.input;
using coregame.engine.skill;
using coregame.model;
using coregame.engine.tile;
using utils.SimpleJSON;
using utils.lang;
using state;

namespace coregame.engine.mapobject.impl {
    public class Hero : Character {
        private readonly int _agility;
        private readonly int _stamina;
        private readonly int _strength;

        /// <summary>
        /// Set when a move is blocked by an enemy, and kept across turns until that enemy dies.
        /// </summary>
        private          Enemy                         _target;
        /// <summary>
        /// Set by ReadyNapalm, so the next Act call uses its input as the napalm target instead of
        /// a move.
        /// </summary>
        private          bool                          _napalm;
        /// <summary>
        /// Keyed by bonus id. Duplicate ids in extraBoosts are summed, for example two entries of 5
        /// for one id give 10.
        /// </summary>
        private          Dictionary<int, double>       _passiveBonuses = new Dictionary<int, double>();
        private          bool                          _immortal;

        public Hero(JSONNode config) : base(config) {
            _stamina = config["stamina"].AsInt;
            _agility = config["agility"].AsInt;
            _strength = config["strength"].AsInt;

            var extraBoosts = config["extraBoosts"].AsArray;
            foreach (JSONNode extra in extraBoosts) {
                int    id     = extra["bonusId"].AsInt;
                double effect = extra["value"].AsDouble;
                if (_passiveBonuses.ContainsKey(id)) {
                    _passiveBonuses[id] += effect;
                }
                else {
                    _passiveBonuses[id] = effect;
                }
            }

            MaxHealth = GetBaseMaxHealth() + GetIntBoostsSum<BoostExtraHp>(GetBaseMaxHealth(), (boost, val) => boost.Value);
            Health    = MaxHealth;
            CalculateStats(out Damage, out Armor, out Effect);
        }

        public void ReadyNapalm() {
            _napalm = true;
        }

        public override IChainable Turn(Context ctx) {
            return ctx.Renderer.Empty();
        }

        public void Act(PlayerInput playerInput, Context ctx) {
            if (_napalm) {
                // Casts the first Napalm-type skill found in the skill list. The flag is cleared
                // so only one input is consumed.
                Skill skill = ctx.SkillManager.SkillsList.Find(s => s.GetSkillType() == SkillType.Napalm);
                ctx.Then(((SkillNapalm) skill).ApplyNapalm(playerInput, ctx));
                _napalm = false;
                return;
            }

            Tile destination = null;
            if (playerInput == PlayerInput.Up) {
                destination = Location.UpTile;
            }
            else if (playerInput == PlayerInput.Down) {
                destination = Location.DownTile;
            }
            else if (playerInput == PlayerInput.Right) {
                destination = Location.RightTile;
            }
            else if (playerInput == PlayerInput.Left) {
                destination = Location.LeftTile;
            }

            // For a rejected move, the renderer gets the coordinates the hero tried to reach, with
            // up decreasing y and down increasing it.
            if (destination == null || destination.TerrainType == TerrainType.OutOfMap) {
                var x = Location.X;
                var y = Location.Y;
                if (playerInput == PlayerInput.Left) x--;
                if (playerInput == PlayerInput.Right) x++;
                if (playerInput == PlayerInput.Up) y--;
                if (playerInput == PlayerInput.Down) y++;
                ctx.Then(ctx.Renderer.InvalidHeroMove(this, x, y));
                ctx.WrongInput = playerInput;
            }
            else {
                // A monster or tower on the destination becomes the target instead of being walked
                // into. An NPC blocks the move with no other effect. Otherwise the area around the
                // destination is revealed (forked) and the move is chained.
                MapObject obj = destination.MapObjects.FilterTypes<Monster, Tower>().FirstOrNull();
                if (obj == null && destination.MapObjects.FilterTypes<Npc>().Count == 0) {
                    ctx.Fork(new ActionOpenMap(1, destination).Apply(ctx));
                    ctx.Then(new ActionHeroMove(this, destination).Apply(ctx));
                    ctx.StatisticsManager.AddAchivement("move");
                }
                else if (obj != null) {
                    _target = (Enemy) obj;
                }
            }
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Hero;
        }

        protected int GetBaseMaxHealth() {
            // Example: stamina 25 and level 3 give 50 + 15 + 8 = 73, plus any BonusHealth. Stamina
            // 20 at level 1 gives exactly 50.
            return (int) (50 + (_stamina - 20) * 3 + ((Level - 1) * (Level - 1) * 2) + 0.5d) + (int)_passiveBonuses.GetOrDefault(PermanentId.BonusHealth, 0);
        }

        protected override int GetBaseAttack() {
            // Uses AttackSpeed as set by CalculateStats. Example: level 1, agility 10, strength 10
            // and speed 1.0 give (1 + 10 + 30 - 40) + 0.5, truncated to 1.
            return (int) ((Level + _agility + _strength * 3 - 40) * AttackSpeed + 0.5) + (int)_passiveBonuses.GetOrDefault(PermanentId.BonusAttack, 0);
        }

        protected override int GetBaseArmor() {
            // Example at agility 100, level 1: 100 × (120 / 585) ≈ 20.5, rounded to 21. The
            // ignore-armor formula below uses 1.5 instead of 1.2 and gives 26.
            return (int) (_agility * Level * (_agility * 1.2 / (_agility + 400 + 85 * Level)) + 0.5) + (int)_passiveBonuses.GetOrDefault(PermanentId.BonusArmor, 0);
        }

        protected override int GetBaseIgnoreArmor() {
            return (int) (_agility * Level * (_agility * 1.5 / (_agility + 400 + 85 * Level)) + 0.5) + (int)_passiveBonuses.GetOrDefault(PermanentId.BonusIgnoreArmor, 0);
        }

        protected override double GetBaseCritPercent() {
            // Percentages are fractions: agility 28 gives (2 + 2) × 0.01 = 0.04, and permanent
            // bonuses are added in the same units.
            return (2 + _agility / 14.0) * 0.01 + _passiveBonuses.GetOrDefault(PermanentId.BonusCritPercent, 0);
        }

        protected override double GetBaseAntiCritPercent() {
            return (2 + _agility / 21.0) * 0.01 + _passiveBonuses.GetOrDefault(PermanentId.BonusAntiCritPercent, 0);
        }

        protected override double GetBaseDodge() {
            return (2 + _agility / 14.0) * 0.01 + _passiveBonuses.GetOrDefault(PermanentId.BonusDodgePercent, 0);
        }

        protected override double GetBaseAntiDodge() {
            return (2 + _agility / 21.0) * 0.01 + _passiveBonuses.GetOrDefault(PermanentId.BonusAntiDodgePercent, 0);
        }

        public override IChainable Attack(Context ctx) {
            // A dead target is dropped so the hero can pick a new one below.
            if (_target != null && !_target.IsAlive()) {
                _target = null;
            }

            if (_target != null && ctx.PathFinder.IsWithinRadiusLinear(Location, _target.Location, 1)) {
                return DoAttack(ctx);
            }

            // Only monsters or towers with Lifetime above 0 are chosen, so enemies that are
            // unrevealed or were revealed this turn are skipped. The first match wins.
            foreach (Tile neightbour in ctx.PathFinder.GetTilesInRadius(Location, 1)) {
                foreach (MapObject obj in neightbour.MapObjects) {
                    MapObjectType objType = obj.GetMapObjectType();
                    if (objType == MapObjectType.Monster || objType == MapObjectType.Tower) {
                        var enemy = (Enemy) obj;
                        if (enemy.Lifetime > 0) {
                            _target = enemy;
                            return DoAttack(ctx);
                        }
                    }
                }
            }

            return ctx.Renderer.Empty();
        }

        public override bool IsRanged() {
            return false;
        }

        private IChainable DoAttack(Context ctx) {
            IChainable chainedAction = new AttackAction(this, _target).Apply(ctx);
            // The kill statistic reads the target's health right after Apply returns.
            if (!_target.IsAlive()) {
                ctx.StatisticsManager.AddKilledMonster(_target.Id);
            }
            return chainedAction;
        }

        public void Immortal() {
            _immortal = true;
        }

        protected override int MinHealth() {
            // A minimum of 1 makes IncreaseHp stop at one hit point, so an immortal hero never
            // reaches the death branch.
            return _immortal ? 1 : 0;
        }
    }
}
