/*
 * Mine-detection skill with three outcome tiers tried from strongest to weakest, each rolled with
 * its own configured percent: reveal every trap, report a trap count, or only say whether any trap
 * exists. The search area is the clipped square of _radius around the hero, not a circle.
 */
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public class SkillDetectMines : Skill
    {
        private readonly int _smallPercent;
        private readonly int _bigPercent;
        private readonly int _criticPercent;
        private readonly int _radius;

        /// <summary>
        /// The params order is small, big and critical percent, then radius.
        /// </summary>
        public SkillDetectMines(JSONNode config) : base(config)
        {
            var pars = config["params"].AsArray;
            _smallPercent = pars[0].AsInt;
            _bigPercent = pars[1].AsInt;
            _criticPercent = pars[2].AsInt;
            _radius = pars[3].AsInt;
        }

        public override SkillType GetSkillType() => SkillType.DetectMines;

        protected override IChainable ApplyInternal(Context ctx)
        {
            IChainable result = ctx.Renderer.Empty();

            // Rolls happen in sequence: the big roll is made only if the critical roll fails, and
            // the small roll only if both fail, so "Detection failed" is shown only when all three
            // rolls fail.
            bool critic = ctx.RandomBool(_criticPercent);
            var center = ctx.Hero.Location;
            if (critic)
            {
                foreach (var tile in ctx.PathFinder.GetTilesInSquare(center, _radius))
                {
                    // Each trap's Show chain is forked onto the result rather than appended with
                    // Then.
                    foreach (Trap trap in tile.MapObjects.FilterTypes<Trap>())
                    {
                        result.Fork(trap.Show(ctx));
                    }
                }

                return result;
            }

            bool big = ctx.RandomBool(_bigPercent);
            if (big)
            {
                // Counts trap objects, not tiles, so two traps on one tile add 2 to the count.
                int count = ctx.PathFinder.GetTilesInSquare(center, _radius)
                    .SelectMany(tile => tile.MapObjects)
                    .Count(obj => obj.GetMapObjectType() == MapObjectType.Trap);

                result.Then(ctx.Renderer.ShowDialog("Mines detected: " + count));

                return result;
            }

            bool small = ctx.RandomBool(_smallPercent);
            if (small)
            {
                bool found = ctx.PathFinder.GetTilesInSquare(center, _radius)
                    .Any(tile => tile.MapObjects.Any(obj => obj.GetMapObjectType() == MapObjectType.Trap));

                string answer = found ? "There are mines around" : "There are no mines around";
                result.Then(ctx.Renderer.ShowDialog(answer));

                return result;
            }

            result.Then(ctx.Renderer.ShowDialog("Detection failed"));
            return result;
        }
    }
}
