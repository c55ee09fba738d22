/*
 * Tracks fog over a w-by-h field whose tiles are read in rows from the map list, and every cell
 * starts fogged. SpawnField creates a fog image for every cell, each after its own random delay.
 * RemoveFog reveals a cell once by adding its base image, waiting a random time, and then
 * destroying that cell's fog.
 */
using System.Collections.Generic;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using ui.x.raw;

namespace coregame.renderer.state {
    public class UiField {
        readonly XObj[,] _baseElements;

        readonly string[,] _baseKeys;

        readonly XObj[,] _fogElements;

        readonly bool[,] _fogged;
        readonly string[,] _fogKeys;

        readonly int _h;
        readonly XObj _root;

        readonly int _w;

        public UiField(int w, int h, IList<Tile> map, XObj root) {
            _w = w;
            _h = h;
            _root = root;
            _fogged = new bool[w, h];
            _baseKeys = new string[w, h];
            _fogKeys = new string[w, h];
            _fogElements = new XObj[w, h];
            _baseElements = new XObj[w, h];
            for (var x = 0; x < w; x++) {
                for (var y = 0; y < h; y++) {
                    // Tiles are read row by row. With w = 5, cell (2, 1) reads map[7], so map
                    // needs at least w*h entries.
                    var tile = map[x + w * y];
                    _fogged[x, y] = true;
                    _baseKeys[x, y] = tile.AssetKeyBase;
                    _fogKeys[x, y] = tile.AssetKeyFog;
                }
            }
        }

        public IChainable SpawnField() {
            IChainable chainable = M.Empty();
            for (var x = 0; x < _w; x++) {
                for (var y = 0; y < _h; y++) {
                    var fog = _fogElements[x, y] = C.ImgTiled(_fogKeys[x, y], x, y, 1200);
                    // This marks the cell fogged again, so calling SpawnField a second time lets
                    // RemoveFog reveal cells once more.
                    _fogged[x, y] = true;
                    chainable.Fork(
                        new WaitManeuver(UnityEngine.Random.value * Conf.Duration.SpawnField)
                           .Then(new CreateElementManeuver(_root, fog))
                    );
                }
            }

            // The forks run alongside each other, and this trailing wait lasts as long as the
            // longest possible random delay, so the chain ends after every fog cell can have
            // appeared.
            return chainable.Then(new WaitManeuver(Conf.Duration.SpawnField));
        }

        public IChainable RemoveFog(int x, int y) {
            // A cell that is already revealed returns an empty chain, so repeated calls are
            // harmless.
            if (!_fogged[x, y]) {
                return M.Empty();
            }

            _fogged[x, y] = false;
            // The base image is created before the fog is destroyed, so the cell is never left
            // empty in between.
            var baseElement = _baseElements[x, y] = C.ImgTiled(_baseKeys[x, y], x, y, 200);
            return M.Create(_root, baseElement)
                    .Then(M.Wait(UnityEngine.Random.value * Conf.Duration.OpenFog))
                    .Then(M.Destroy(_fogElements[x, y]));
        }
    }
}
