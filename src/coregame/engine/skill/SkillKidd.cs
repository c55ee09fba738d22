/*
 * Area stun skill: every monster on tiles within a circular radius of the hero gets a stun boost,
 * a stun animation and damage. All of these are appended to one chain with Then, so each monster's
 * steps come after the previous monster's.
 */
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public class SkillKidd : Skill
    {
        private readonly int _duration;
        private readonly int _radius;
        private readonly int _damage;

        public SkillKidd(JSONNode config) : base(config)
        {
            // Params are read as damage, radius, duration, unlike the field order.
            var pars = config["params"].AsArray;
            _damage = pars[0].AsInt;
            _radius = pars[1].AsInt;
            _duration = pars[2].AsInt;
        }

        public override SkillType GetSkillType() => SkillType.Kidd;

        protected override IChainable ApplyInternal(Context ctx)
        {
            IChainable result = ctx.Renderer.Empty();

            // Radius 2 covers the 13 tiles whose squared offset is at most 4.
            foreach (var tile in ctx.PathFinder.GetTilesInRadius(ctx.Hero.Location, _radius))
            {
                foreach (Monster monster in tile.MapObjects.FilterTypes<Monster>())
                {
                    result.Then(monster.AddBoost(new BoostStun(_duration), ctx)).Then(ctx.Renderer
                        .ShowEffect(new AniEffect("ani.stun"), monster.Location)).Then(monster.IncreaseHp(-_damage, ctx));
                }
            }

            return result;
        }
    }
}
