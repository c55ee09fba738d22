/*
 * Provides a stationary enemy. It activates like a monster when the hero enters its radius while
 * its tile is fogged, and counts lifetime the same way. It never moves and has no attack-point
 * buildup.
 */
using coregame.engine.action.impl;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
    public class Tower : Enemy {
        public Tower(JSONNode config) : base(config) {
        }

        public override IChainable Turn(Context ctx) {
            IChainable effect = ctx.Renderer.Empty();
            if (Lifetime == -1 && Location.FogOfWar && ctx.PathFinder.IsWithinRadiusLinear(Location, ctx.Hero.Location, Radius)) {
                effect.Then(new ActionOpenMap(0, Location).Apply(ctx));
                ctx.DialogueManager.TriggerEnemyActivate(Id, TypeId, ctx);
            }
            if (!Location.FogOfWar || Lifetime != -1) {
                Lifetime++;
            }
            return effect;
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Tower;
        }

        public override IChainable Attack(Context ctx) {
            // Lifetime 0 is the first counted turn, so a tower first attacks when Lifetime is 1.
            if (Lifetime == 0) {
                return ctx.Renderer.Empty();
            }
            var target = ctx.Hero.Location;
            // Attacks on every call in which CanXRayAttack reaches the hero within Radius.
            var canAttack = ctx.PathFinder.CanXRayAttack(Location.X, Location.Y, target.X, target.Y, Radius);
            return canAttack ? new AttackAction(this, ctx.Hero).Apply(ctx) : ctx.Renderer.Empty();
        }
    }
}
