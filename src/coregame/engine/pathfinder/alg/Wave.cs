/*
 * Breadth-first flood fills over a width-by-height grid stored row by row, with cell index x + y *
 * width. Each result cell ends up holding its step count from the nearest start, Wall (-1) for
 * blocked cells, or NoPath (-2) for free cells the flood never reached.
 */
using System;
using System.Collections.Generic;

namespace coregame.engine.pathfinder.alg
{
    public class Wave
    {
        /// <summary>
        /// These negatives mark cells that are not distances; the flood only enters cells still
        /// equal to NoPath, so a distance, once written, is never overwritten.
        /// </summary>
        private const int Wall = -1;
        private const int NoPath = -2;

        public static int[] GenerateWave(int width, int height, int x0, int y0, Func<int, int, bool> isFreeCell)
        {
            int[] result = new int[width * height];

            for (int i = 0; i < width * height; i++)
            {
                int x = i % width;
                int y = i / width;

                bool isFree = isFreeCell(x, y);
                result[i] = isFree ? NoPath : Wall;
            }

            Queue<int> queue = new Queue<int>();

            queue.Enqueue(x0 + width * y0);
            // The start cell is set to 0 after the wall pass, so it is used as a start even when
            // isFreeCell rejects it.
            result[x0 + width * y0] = 0;

            // A FIFO queue visits cells in order of distance, so the first value written to a cell
            // is its shortest four-way step count; e.g. a free neighbour of the start gets 1 and
            // its free neighbours get 2.
            while (queue.Count > 0)
            {
                int cell = queue.Dequeue();

                int x = cell % width;
                int y = cell / width;

                int dist = result[cell];

                // The x and y guards stop the flood wrapping from one row's edge onto the next row
                // in the flat array.
                if (x > 0 && result[cell - 1] == NoPath)
                {
                    result[cell - 1] = dist + 1;
                    queue.Enqueue(cell - 1);
                }

                if (x < width - 1 && result[cell + 1] == NoPath)
                {
                    result[cell + 1] = dist + 1;
                    queue.Enqueue(cell + 1);
                }

                if (y > 0 && result[cell - width] == NoPath)
                {
                    result[cell - width] = dist + 1;
                    queue.Enqueue(cell - width);
                }

                if (y < height - 1 && result[cell + width] == NoPath)
                {
                    result[cell + width] = dist + 1;
                    queue.Enqueue(cell + width);
                }
            }

            return result;
        }

        // currently used only to check possible radius of damage
        public static int[] GenerateMultyWave(int width, int height, Func<int, int, bool> isStart,
            Func<int, int, bool> isWall)
        {
            int[] result = new int[width * height];
            Queue<int> queue = new Queue<int>();

            for (int i = 0; i < width * height; i++)
            {
                int x = i % width;
                int y = i / width;

                bool isStartCell = isStart(x, y);
                // All start cells enter the queue at distance 0 before the flood runs, so every
                // cell gets the distance to whichever start is closest; start cells are never
                // checked against isWall.
                if (isStartCell)
                {
                    queue.Enqueue(i);
                    result[i] = 0;
                }
                else
                {
                    bool isWallCell = isWall(i % width, i / width);
                    result[i] = isWallCell ? Wall : NoPath;
                }
            }

            while (queue.Count > 0)
            {
                int cell = queue.Dequeue();

                int x = cell % width;
                int y = cell / width;

                int dist = result[cell];

                if (x > 0 && result[cell - 1] == NoPath)
                {
                    result[cell - 1] = dist + 1;
                    queue.Enqueue(cell - 1);
                }

                if (x < width - 1 && result[cell + 1] == NoPath)
                {
                    result[cell + 1] = dist + 1;
                    queue.Enqueue(cell + 1);
                }

                if (y > 0 && result[cell - width] == NoPath)
                {
                    result[cell - width] = dist + 1;
                    queue.Enqueue(cell - width);
                }

                if (y < height - 1 && result[cell + width] == NoPath)
                {
                    result[cell + width] = dist + 1;
                    queue.Enqueue(cell + width);
                }
            }

            return result;
        }
    }
}
