/*
 * Provides a mission object that is collected by standing on it. On its turn, if the hero shares
 * its tile, it offers its type id to the mission manager. Only when the offer is accepted does it
 * trigger the collection dialogue, leave the tile and run its hide and death chain.
 */
using coregame.engine.ctx;
using coregame.model;
using utils.SimpleJSON;
using utils.lang;

namespace coregame.engine.mapobject.impl {
    public class MissionItem : StaticItem {
        private readonly int _typeId;

        public MissionItem(JSONNode config) : base(config) {
            _typeId = config["typeId"].AsInt;
        }

        public override IChainable Turn(Context ctx) {
            Hero hero = ctx.Hero;
            if (hero.Location == Location) {
                // If the offer is refused, the item stays and is offered again on each turn the
                // hero remains on it.
                bool offered = ctx.MissionManager.OfferMissionObject(ctx, _typeId);
                if (offered) {
                    ctx.DialogueManager.TriggerItemCollected(Id, _typeId, ctx);

                    Location.RemoveObject(this);
                    return Hide(ctx).Then(ctx.KinoManager.OnDie(Id, ctx));
                }
            }
            return ctx.Renderer.Empty();
        }

        public override MapObjectType GetMapObjectType() {
            return MapObjectType.MissionItem;
        }
    }
}
