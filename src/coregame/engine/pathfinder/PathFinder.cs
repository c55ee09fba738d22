/*
 * Answers distance and reachability questions on the context's tile grid. The radius helpers
 * compare squared distances, and the tile enumerators walk the square around a tile, clipped to
 * the map. FindNearestAttackSpot combines Wave and XRay: it floods the map from every cell that
 * can hit the target, then picks the neighbouring step that gets closer to such a cell.
 */
using System;
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.pathfinder.alg;
using coregame.engine.tile;

namespace coregame.engine.pathfinder
{
    public class PathFinder
    {
        private readonly Context _ctx;

        public PathFinder(Context ctx)
        {
            _ctx = ctx;
        }

        public double GetLinearDistance(Tile from, Tile to)
        {
            int dx = from.X - to.X;
            int dy = from.Y - to.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Squared Euclidean distance without the root, e.g. (1,2) to (4,6) gives 9 + 16 = 25,
        /// where GetLinearDistance gives 5.
        /// </summary>
        public int GetSquaredDistance(Tile from, Tile to)
        {
            int dx = from.X - to.X;
            int dy = from.Y - to.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// The boundary counts as inside: with radius 5, an offset of (3,4) gives 25 &lt;= 25 and
        /// returns true.
        /// </summary>
        public bool IsWithinRadiusLinear(int x0, int y0, int x1, int y1, int radius)
        {
            int dx = x1 - x0;
            int dy = y1 - y0;
            return dx * dx + dy * dy <= radius * radius;
        }

        public bool IsWithinRadiusLinear(Tile from, Tile to, int radius)
        {
            return radius * radius >= GetSquaredDistance(from, to);
        }

        /// <summary>
        /// Keeps the tiles of the clipped square whose squared distance is within radius squared;
        /// radius 1 yields the centre and its four direct neighbours but not the diagonals, whose
        /// squared distance is 2.
        /// </summary>
        public IEnumerable<Tile> GetTilesInRadius(Tile from, int radius)
        {
            int squareRadius = radius * radius;
            foreach (Tile tile in GetTilesInSquare(from, radius))
            {
                int dist2 = (from.X - tile.X) * (from.X - tile.X) +
                            (from.Y - tile.Y) * (from.Y - tile.Y);
                if (dist2 <= squareRadius)
                {
                    yield return tile;
                }
            }
        }

        /// <summary>
        /// Returns the tile to move to, or location itself when no valid neighbour is closer. Each
        /// wave cell holds the steps to the nearest cell that can hit targetLocation, -1 for walls
        /// and -2 for unreachable cells. A neighbour wins only with a strictly smaller non-negative
        /// value, so on a tie the earlier direction stays; a negative bestDist means the current
        /// cell is a wall or cut off, and any reachable neighbour replaces it.
        /// </summary>
        public Tile FindNearestAttackSpot(Tile location, Tile targetLocation, int attackRadius,
            Func<Tile, bool> isValidMove)
        {
            int width = _ctx.Width;
            int height = _ctx.Height;

            int[] wave = Wave.GenerateMultyWave(
                width, height, (x, y) => CanXRayAttack(x, y, targetLocation.X, targetLocation.Y, attackRadius),
                IsWall);
            int bestDist = wave[location.X + location.Y * width];
            Tile bestResult = location;

            // left
            if (isValidMove(location.LeftTile))
            {
                int dist = wave[location.X + location.Y * width - 1];
                if (dist >= 0)
                {
                    if (bestDist < 0 || dist < bestDist)
                    {
                        bestDist = dist;
                        bestResult = location.LeftTile;
                    }
                }
            }

            // right
            if (isValidMove(location.RightTile))
            {
                int dist = wave[location.X + location.Y * width + 1];
                if (dist >= 0)
                {
                    if (bestDist < 0 || dist < bestDist)
                    {
                        bestDist = dist;
                        bestResult = location.RightTile;
                    }
                }
            }

            // up
            if (isValidMove(location.UpTile))
            {
                int dist = wave[location.X + location.Y * width - width];
                if (dist >= 0)
                {
                    if (bestDist < 0 || dist < bestDist)
                    {
                        bestDist = dist;
                        bestResult = location.UpTile;
                    }
                }
            }

            // down
            if (isValidMove(location.DownTile))
            {
                int dist = wave[location.X + location.Y * width + width];
                if (dist >= 0)
                {
                    if (bestDist < 0 || dist < bestDist)
                    {
                        bestResult = location.DownTile;
                    }
                }
            }

            return bestResult;
        }

        private bool IsWall(int x, int y) => _ctx.GetTileOrNullAt(x, y).TerrainType == TerrainType.Wall;

        public bool CanXRayAttack(int x0, int y0, int x1, int y1, int radius)
        {
            return IsWithinRadiusLinear(x0, y0, x1, y1, radius) && XRay.CanRayAttack(x0, y0, x1, y1, IsWall);
        }

        /// <summary>
        /// Loops x outer and y inner and skips coordinates outside the map, so a corner tile with
        /// radius 1 yields 4 tiles instead of 9.
        /// </summary>
        public IEnumerable<Tile> GetTilesInSquare(Tile from, int radius)
        {
            int srcX = from.X;
            int srcY = from.Y;

            for (int x = srcX - radius; x <= srcX + radius; x++)
            {
                if (x < 0 || x >= _ctx.Width)
                {
                    continue;
                }

                for (int y = srcY - radius; y <= srcY + radius; y++)
                {
                    if (y < 0 || y >= _ctx.Height)
                    {
                        continue;
                    }

                    yield return _ctx.GetTileOrNullAt(x, y);
                }
            }
        }
    }
}
