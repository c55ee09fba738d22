/*
 * Provides a one-shot hazard. When the hero stands on it during the trap's turn, it leaves its
 * tile and returns a chain that hides it and then applies its configured action.
 */
using System;
using coregame.engine.action;
using coregame.engine.effect;
using coregame.engine.ctx;
using utils.SimpleJSON;
using Action = coregame.engine.action.Action;

namespace coregame.engine.mapobject.impl {
    public class Trap : StaticItem {
        private readonly Action _action;
        private readonly EffectType _effect;

        public Trap(JSONNode config) : base(config) {
            _effect = (EffectType) Enum.Parse(typeof(EffectType), config["effect"], true);
            _action = Action.FromJson(config["action"]);
        }

        public override IChainable Turn(Context ctx) {
            Hero hero = ctx.Hero;
            if (hero.Location == Location) {
                Location.MapObjects.Remove(this);
                // Unlike Potion and MissionItem, the chain ends with the action and has no
                // death-handler call.
                return Hide(ctx).Then(_action.Apply(ctx));
            }
            return ctx.Renderer.Empty();
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Trap;
        }
    }
}
