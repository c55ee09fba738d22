/*
 * One map cell read from JSON, holding its position, terrain, asset keys, fog state and the map
 * objects on it. Once the context can resolve tiles by coordinate, InitializeNeighbours links the
 * tile to its four adjacent tiles, which stay null at the map edge.
 */
using System;
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.model;
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace coregame.engine.tile
{
    public class Tile : Identifiable
    {
        public readonly string AssetKeyBase;
        public readonly string AssetKeyFog;

        public readonly TerrainType TerrainType;

        public readonly int X;
        public readonly int Y;

        public Tile(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            AssetKeyBase = config["assetKeyBase"].Value;
            AssetKeyFog = config["assetKeyFog"].Value;
            // Terrain names parse case-insensitively; an unknown name makes Enum.Parse throw.
            TerrainType = (TerrainType) Enum.Parse(typeof(TerrainType), config["terrain"], true);
            // Every tile starts fogged until RemoveFogOfWar clears it.
            FogOfWar = true;

            MapObjects = new List<MapObject>();
        }

        public bool FogOfWar { get; private set; }

        public List<MapObject> MapObjects { get; private set; }

        [CanBeNull] public Tile UpTile { get; private set; }
        [CanBeNull] public Tile RightTile { get; private set; }
        [CanBeNull] public Tile DownTile { get; private set; }
        [CanBeNull] public Tile LeftTile { get; private set; }

        /// <summary>
        /// Up is Y - 1 and down is Y + 1. Calling this again throws once any neighbour is set, so
        /// it runs once per tile.
        /// </summary>
        public void InitializeNeighbours(Context ctx)
        {
            if (UpTile != null || RightTile != null || DownTile != null || LeftTile != null)
            {
                throw new InvalidOperationException("Tile neighbours are already initialized");
            }

            UpTile = ctx.GetTileOrNullAt(X, Y - 1);
            RightTile = ctx.GetTileOrNullAt(X + 1, Y);
            DownTile = ctx.GetTileOrNullAt(X, Y + 1);
            LeftTile = ctx.GetTileOrNullAt(X - 1, Y);
        }

        public void RemoveFogOfWar()
        {
            FogOfWar = false;
        }

        /// <summary>
        /// Removes only the first matching object; an object that is not present leaves the list
        /// unchanged.
        /// </summary>
        public void RemoveObject(MapObject mapObject)
        {
            MapObjects.Remove(mapObject);
        }

        public void AddObject(MapObject mapObject)
        {
            MapObjects.Add(mapObject);
        }
    }
}
