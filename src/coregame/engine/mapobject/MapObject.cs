/*
 * Provides the base for everything placed on a tile. It tracks the tile the object stands on,
 * hands showing and hiding to the renderer, and builds the concrete subclass from a JSON config's
 * "type" field. Subclasses supply Turn, which returns a chainable effect, and report their
 * MapObjectType.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.model;
using utils.SimpleJSON;

namespace coregame.engine.mapobject {
	public abstract class MapObject : Identifiable {
        /// <summary>
        /// Set to -1 when the config has no numeric typeId. Characters offer it to the mission
        /// manager on death, and enemies report it when activated.
        /// </summary>
        public readonly int TypeId;

        public Tile Location { get; private set; }

        public abstract IChainable Turn(Context ctx);

        /// <summary>
        /// Removes the object from its old tile before adding it to the new one, so it is listed on
        /// only one tile. On first placement Location is still null, so the removal is skipped.
        /// </summary>
        public void MoveToLocation(Tile destination) {
            if (Location != null) {
                Location.RemoveObject(this);
            }
            destination.AddObject(this);
            Location = destination;
        }

        public abstract MapObjectType GetMapObjectType();

        protected MapObject(JSONNode config) : base(config) {
            TypeId = config["typeId"].IsNumber ? config["typeId"].AsInt : -1;
        }

        protected MapObject(int id) : base(id) {
        }

        public IChainable Show(Context ctx) {
            return ctx.Renderer.ShowMapObject(this);
        }

        public IChainable Hide(Context ctx) {
            return ctx.Renderer.HideMapObject(this);
        }

        /// <summary>
        /// Any other "type" value, including a missing one, throws InvalidOperationException. Npc
        /// has no case here and is built through its id-based constructor.
        /// </summary>
        public static MapObject FromJson(JSONNode config) {
            string type = config["type"].Value;
            switch (type) {
                case "hero":
                    return new Hero(config);
                case "monster":
                    return new Monster(config);
                case "tower":
                    return new Tower(config);
                case "trap":
                    return new Trap(config);
                case "potion":
                    return new Potion(config);
                case "missionItem":
                    return new MissionItem(config);
                default:
                    throw new System.InvalidOperationException("Unknown type: " + type);
            }
        }
    }
}
