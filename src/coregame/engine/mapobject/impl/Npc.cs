/*
 * Provides a non-hostile character built from explicit numbers rather than JSON, using a fixed
 * frame asset key. It does nothing on its turn, blocks hero and monster movement, and cannot
 * attack.
 */
using System;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
    public class Npc : Character {
        private readonly int _radius;

        public Npc(int id, int health, int damage, int armor, int radius, string assetKey) : base(id, health, damage, armor, assetKey, "ui.frame.metal") {
            _radius = radius;
        }

        public override IChainable Turn(Context ctx) {
            return ctx.Renderer.Empty();
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Npc;
        }

        /// <summary>
        /// Base attack and armor return the current Damage and Armor fields, first set by the
        /// constructor.
        /// </summary>
        protected override int GetBaseAttack() {
            return Damage;
        }

        protected override int GetBaseArmor() {
            return Armor;
        }

        protected override int GetBaseIgnoreArmor() {
            return 0;
        }

        protected override double GetBaseCritPercent() {
            return 0;
        }

        protected override double GetBaseAntiCritPercent() {
            return 0;
        }

        protected override double GetBaseDodge() {
            return 0;
        }

        protected override double GetBaseAntiDodge() {
            return 0;
        }

        public override IChainable Attack(Context ctx) {
            // Any caller that runs character attacks must skip NPCs, or this throws.
            throw new NotSupportedException();
        }

        public override bool IsRanged() {
            // Uses the same rule as Enemy: a radius of 2 or more counts as ranged.
            return _radius >= 2;
        }
    }
}
