/*
 * A tile trigger that adds a list of tile coordinates from its "tiles" array, turning each entry
 * into a TileTiles with integer x and y, in array order.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using library.tutorialItem.tutorialItem.trigger.inMissionTrigger.tileTiles;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class InMissionTriggerTile : InMissionTrigger {
        public readonly List<TileTiles> Tiles;
        
        public InMissionTriggerTile(JSONNode config) : base(config) {
            Tiles = new List<TileTiles>();
            // The same position may appear more than once, because entries are not deduplicated or
            // checked against any map here.
            JSONArray tilesArrayJson = config["tiles"].AsArray;
            foreach (JSONNode tile in tilesArrayJson) {
                TileTiles tilesTiles = new TileTiles(tile);
                if (tilesTiles != null) {
                    Tiles.Add(tilesTiles);
                }
            }
        }

        public override InMissionTriggerType GetInMissionTriggerType() {
            return InMissionTriggerType.Tile;
        }
    }
}
