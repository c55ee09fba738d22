/*
 * Line-of-sight test between two grid cells: it lists every cell the straight segment passes
 * through and fails if isWall accepts any of them, both ends included.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace coregame.engine.pathfinder.alg
{
    public class XRay
    {
        // Bresenham's line algorithm
        public static bool CanRayAttack(int x0, int y0, int x1, int y1, Func<int, int, bool> isWall)
        {
            List<int[]> cellsOnRay = GetCellsOnRay(x0, y0, x1, y1);
            return cellsOnRay.All(cell => !isWall(cell[0], cell[1]));
        }

        /// <summary>
        /// Orders the ends by x, makes them relative, mirrors a downward slope and swaps axes so y1
        /// is the longer span; each step i along that span takes minor coordinates l..r covering
        /// its slice. For (0,0) to (4,2): x1=2 and y1=4; i=1 gives j 0..1, i=2 gives 1..1, i=3
        /// gives 1..2, so the cells are (0,0),(1,0),(1,1),(2,1),(3,1),(3,2),(4,2).
        /// </summary>
        public static List<int[]> GetCellsOnRay(int x0, int y0, int x1, int y1)
        {
            if (x0 > x1)
            {
                int temp = x0;
                x0 = x1;
                x1 = temp;
                temp = y0;
                y0 = y1;
                y1 = temp;
            }

            int xBackup = x1;
            int yBackup = y1;
            x1 -= x0;
            y1 -= y0;
            bool stepUp = y1 < 0; // go up or down?
            if (stepUp)
            {
                y1 = -y1;
            }

            bool quadrant0 = x1 > y1; // Q0: (0, 0) -> (4, 2), or Q1: (0, 0) -> (2, 4)
            if (quadrant0)
            {
                int temp = x1;
                x1 = y1;
                y1 = temp;
            }

            List<int[]> result = new List<int[]>
            {
                new int[] {x0, y0}
            };
            // Both spans are zero only when the two ends are the same cell, which is listed once.
            if (y1 == 0)
            {
                return result;
            }

            for (int i = 1; i < y1; i++)
            {
                int l = (2 * x1 * i - x1 + y1) / (2 * y1);
                int r = (2 * x1 * i + x1 + y1 - 1) / (2 * y1);

                for (int j = l; j <= r; j++)
                {
                    int x = quadrant0 ? i : j;
                    int y = quadrant0 ? j : i;

                    if (stepUp)
                    {
                        y = -y;
                    }

                    x += x0;
                    y += y0;

                    result.Add(new[] {x, y});
                }
            }

            result.Add(new[] {xBackup, yBackup});

            return result;
        }
    }
}
