/*
 * Builds floating-caption sequences for dodges, damage and healing over a tile. Each one returns a
 * chain that adds the caption. It then fades the caption out and, at the same time, scales or
 * moves it, and removes it once that second branch ends.
 */
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.storage;
using ui.x;
using ui.x.raw;

namespace coregame.renderer {
    public static class DamageText {
        const double Duration = 0.7;
        const int Dy = 50;

        public static IChainable Damage(XObj parent, Damage damage, Tile tile) {
            // A dodge caption sits at the tile center, doubles in size and fades over 0.7 seconds,
            // with no upward drift.
            if (damage.IsDodge) {
                var text = Txt.CoreDodge(
                    global::system.localization.L.Coregame.Dodge, 
                    tile.X * Conf.TileSize, 
                    tile.Y * Conf.TileSize, 
                    z: 1401
                );
                return M.Create(parent, text)
                    .Fork(M.Fade(text, 0, Duration, Easing.Squared))
                    .Fork(M.Scale(text, 2, Duration).Then(M.Destroy(text)))
                ;
            }            
            // Critical hits use the crit caption style; both styles start Dy (50) above the tile
            // center.
            var caption = damage.IsCrit ? 
                Txt.CoreCritDamage((global::system.localization.L) damage.Value, 
                    tile.X * Conf.TileSize, 
                    tile.Y * Conf.TileSize - Dy, 
                    z: 1401
                ) : 
                Txt.CoreDamage((global::system.localization.L) damage.Value, 
                    tile.X * Conf.TileSize, 
                    tile.Y * Conf.TileSize - Dy, 
                    z: 1401
                )
            ;
            // The caption rises 100 more over the same 0.7 seconds, so for tile y 2 it goes from
            // 238 to 138. Destroy hangs off the move, so removal waits only for that branch.
            return M.Create(parent, caption)
                .Fork(M.Fade(caption, 0, Duration, Easing.Squared))
                .Fork(M.Move(caption, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - 100 - Dy, Duration).Then(M.Destroy(caption)))
            ;
        }

        public static IChainable Heal(XObj parent, int value, Tile tile) {
            var caption = Txt.CoreHealth((global::system.localization.L) value, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - Dy, z: 1401);
            // Heal captions rise like damage ones but fade linearly, because no easing is passed.
            return M.Create(parent, caption)
                .Fork(M.Fade(caption, 0, Duration))
                .Fork(M.Move(caption, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - 100 - Dy, Duration).Then(M.Destroy(caption)))
            ;
        }
    }
}
