/*
 * Shows a small reward icon at a tile position jittered by up to half a unit on each axis, moves
 * it over one second to the screen point (-ScreenWidth/2 + 50, -ScreenHeight/2 + 50), then
 * destroys it. _active tracks icons still in flight so DestroyAll can remove them early.
 */
using System.Collections.Generic;
using coregame.renderer.maneuver;
using ui.x.raw;

namespace coregame.renderer.state {
    public class RewardsManager {
        readonly List<XObj> _active = new List<XObj>();
        readonly XObj _root;

        public RewardsManager(XObj root) {
            _root = root;
        }

        public IChainable ShowMonsterReward(int typeId, engine.tile.Tile location) {
            var reward = C.ImgTiled(global::state.GameState.OfTypeId(typeId)
                .AssetKey(global::state.assetkey.AssetSize.Small), location.X + UnityEngine.Random.Range(-0.5f, 0.5f), location.Y + UnityEngine.Random.Range(-0.5f, 0.5f), 100010);
            _active.Add(reward);
            var centerX = -ui.resolution.Ui.ScreenWidth / 2d + 50d;
            var centerY = -ui.resolution.Ui.ScreenHeight / 2d + 50d;
            // Subtracting the root's screen position turns the screen target into root
            // coordinates. With ScreenWidth 1000 and the root at screen x 0, newX is -450.
            var newX = centerX - _root.ScreenX;
            var newY = centerY - _root.ScreenY;
            return M.Create(_root, reward)
                          .Then(M.Move(reward, newX, newY, 1.0))
                          .Then(M.Lambda(() => {
                              reward.TryDestroy();
                              // Removing the finished icon leaves only rewards still in flight for
                              // DestroyAll to reach.
                              _active.Remove(reward);
                          }));
        }

        public void DestroyAll() {
            foreach (var xObj in _active) {
                xObj.TryDestroy();
            }
        }
    }
}
