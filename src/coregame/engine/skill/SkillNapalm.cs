/*
 * Two-step directional fire skill. Using it marks the hero as readying napalm, sets input to wait
 * for napalm and previews the fire tiles in all four directions. The direction the player then
 * picks goes to ApplyNapalm, which hides the preview and burns the tiles on that line.
 */
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.input;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public class SkillNapalm : Skill
    {
        private int _damage;
        private int _radius;
        private int _duration;

        public SkillNapalm(JSONNode config) : base(config)
        {
            // Params are damage, radius, duration.
            var pars = config["params"].AsArray;
            _damage = pars[0].AsInt;
            _radius = pars[1].AsInt;
            _duration = pars[2].AsInt;
        }

        public override SkillType GetSkillType() => SkillType.Napalm;

        protected override IChainable ApplyInternal(Context ctx)
        {
            ctx.Hero.ReadyNapalm();
            ctx.InputManager.WaitNapalm();
            IChainable result = ctx.Renderer.Empty();
            // i from 0 to 3 selects left, right, up and down; y decreases going up, matching
            // Tile.UpTile.
            for (int i = 0; i < 4; i++)
            {
                int dx = 0;
                int dy = 0;

                if (i == 0) dx -= 1; // left
                if (i == 1) dx += 1; // right

                if (i == 2) dy -= 1; // up
                if (i == 3) dy += 1; // down

                int x = ctx.Hero.Location.X;
                int y = ctx.Hero.Location.Y;

                // Each ray covers up to _radius tiles beyond the hero and stops at the map edge or
                // the first wall, so with a wall two tiles to the left and radius 4, only one tile
                // is previewed on that side.
                for (int j = 0; j < _radius; j++)
                {
                    x += dx;
                    y += dy;

                    var tile = ctx.GetTileOrNullAt(x, y);
                    if (tile == null || tile.TerrainType == TerrainType.Wall)
                    {
                        break;
                    }

                    result.Fork(ctx.Renderer.ShowEffect(new ShowNapalm(), tile));
                }
            }

            return result;
        }

        public IChainable ApplyNapalm(PlayerInput input, Context ctx)
        {
            int dx = 0;
            int dy = 0;

            if (input == PlayerInput.Left) dx -= 1;
            else if (input == PlayerInput.Right) dx += 1;
            else if (input == PlayerInput.Up) dy -= 1;
            else if (input == PlayerInput.Down) dy += 1;


            int x = ctx.Hero.Location.X;
            int y = ctx.Hero.Location.Y;

            IChainable result = ctx.Renderer.Empty();
            result.Fork(ctx.Renderer.ShowEffect(new HideNapalm(), null));
            for (int j = 0; j < _radius; j++)
            {
                x += dx;
                y += dy;

                var tile = ctx.GetTileOrNullAt(x, y);
                if (tile == null || tile.TerrainType == TerrainType.Wall)
                {
                    break;
                }

                // The burn start is staggered by 0.2 per step, e.g. the third tile (j = 2) waits
                // 0.4, so farther tiles start later.
                IChainable tileBranch = ctx.Renderer.Wait(0.2 * j)
                    .Then(ctx.Renderer.ShowEffect(new AniEffect("ani.burn"), tile));
                // Only the first Monster or Tower on the tile is hit; its fire boost is added and
                // the first burn applied at once in that tile's branch.
                Character victim = (Character) tile.MapObjects.FilterTypes<Monster, Tower>().FirstOrNull();
                if (victim != null)
                {
                    var buff = new BoostFire(_duration, _damage, victim);
                    tileBranch.Then(victim.AddBoost(buff, ctx)).Then(buff.DoBurn(ctx));
                }

                result.Fork(tileBranch);
            }

            // A final wait of 0.5 is appended after all forked branches.
            return result.Then(ctx.Renderer.Wait(0.5));
        }
    }
}
