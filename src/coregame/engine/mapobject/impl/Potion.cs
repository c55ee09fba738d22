/*
 * Provides a pickup that runs a configured action when the hero stands on it during the potion's
 * turn. It then leaves its tile and chains hiding, the action, and the death handler in that
 * order. For heal actions, the heal amount is also exposed as Value.
 */
using System;
using coregame.engine.action;
using coregame.engine.action.impl;
using coregame.engine.effect;
using coregame.engine.ctx;
using utils.SimpleJSON;
using Action = coregame.engine.action.Action;

namespace coregame.engine.mapobject.impl {
    public class Potion : StaticItem {
        private readonly Action _action;
        private readonly EffectType _effect;
        public readonly int Value;
        
        public Potion(JSONNode config) : base(config) {
            // Enum.Parse is case-insensitive here and throws on a name that is not in EffectType.
            _effect = (EffectType) Enum.Parse(typeof(EffectType), config["effect"], true);
            _action = Action.FromJson(config["action"]);
            if (_action is ActionHeal) {
                // Value stays 0 for any action other than ActionHeal.
                Value = (_action as ActionHeal).Value;
            }
        }

        public override IChainable Turn(Context ctx) {
            IChainable turnResult = ctx.Renderer.Empty();
            Hero hero = ctx.Hero;
            if (hero.Location == Location) {
                // Removed from the tile list before the chain is built, so it is listed on no tile
                // while the effects play.
                Location.MapObjects.Remove(this);
                turnResult.Then(ctx.Renderer.HideMapObject(this)).Then(_action.Apply(ctx)).Then(ctx.KinoManager.OnDie(Id, ctx));
            }
            return turnResult;
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.Potion;
        }
    }
}
