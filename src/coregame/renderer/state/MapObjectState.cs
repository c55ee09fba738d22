/*
 * Base view state for a map object. Of gives heroes, monsters, NPCs and towers a CharacterState
 * and traps, potions and mission items this class. Show creates a frame image on the tile, then
 * the type-specific content inside it, plus a type id and id label when Conf.ShowTypeId is set.
 * Frame is only assigned in Show, so GetRoot, Hide and AddAttr expect Show to have run first.
 */
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using ui.q.types;
using ui.x.prop;
using ui.x.raw;

namespace coregame.renderer.state {
    public class MapObjectState {
        protected readonly MapObject MapObject;
        protected XObj Content;

        protected XObj Frame;

        protected MapObjectState(coregame.engine.mapobject.MapObject mapObject) {
            MapObject = mapObject;
        }

        public static MapObjectState Of(coregame.engine.mapobject.MapObject mapObject) {
            switch (mapObject.GetMapObjectType()) {
                case engine.mapobject.MapObjectType.Hero:
                case engine.mapobject.MapObjectType.Monster:
                case engine.mapobject.MapObjectType.Npc:
                case engine.mapobject.MapObjectType.Tower: return new CharacterState(mapObject);
                case engine.mapobject.MapObjectType.Trap:
                case engine.mapobject.MapObjectType.Potion:
                case engine.mapobject.MapObjectType.MissionItem: return new MapObjectState(mapObject);
            }

            // Any type not listed in the switch is rejected.
            throw new System.ArgumentOutOfRangeException();
        }

        public XObj GetRoot() {
            return Frame;
        }

        public IChainable Show(XObj root, Tile tile) {
            // Characters supply their own frame asset key, and every other object uses the metal
            // frame.
            var assetKeyFrame = MapObject is Character character ? character.AssetKeyFrame : "ui.frame.metal";
            Frame = C.ImgTiled(assetKeyFrame, tile.X, tile.Y, 400);
            var chainable = M.Create(root, Frame).Then(ShowContent());
            if (Conf.ShowTypeId) {
                chainable.Then(M.Create(Frame, C.TypeIdText($"{MapObject.TypeId}  {MapObject.Id}", 800)));
            }

            return chainable;
        }

        protected virtual IChainable ShowContent() {
            // The cast assumes every non-character type handled here is a StaticItem.
            // CharacterState overrides this method.
            var item = (StaticItem) MapObject;
            Content = C.ImgTiled(item.AssetKey, 0, 0, 600);
            IChainable result = M.Create(Frame, Content);
            if (MapObject is Potion p) {
                var value = p.Value;
                // The potion's health badge gets a fresh AVar that nothing keeps, and Update here
                // returns an empty chain, so the number never changes after Show.
                result.Then(AddAttr("coregame.attribute.health", Anchor.RightBottom, value, new AVar<int>(value)));
            }

            return result;
        }

        public virtual IChainable Hide() {
            return M.Lambda(() => Frame.Destroy());
        }

        public virtual IChainable Update() {
            return M.Empty();
        }

        protected IChainable AddAttr(string baseAssetKey, Anchor anchor, int curValue, AVar<int> value) {
            var attrBase = C.ImgAnchored(baseAssetKey, anchor, 800);
            // The value is set before the text is built, so the badge starts with the current
            // number.
            value.Set(curValue);
            var attrValue = C.AttrText(value.CastToT(), 1000);
            // The badge base is parented to Frame and the text to the base, so the text is placed
            // relative to the badge.
            return M.Create(Frame, attrBase).Then(M.Create(attrBase, attrValue));
        }
    }
}
