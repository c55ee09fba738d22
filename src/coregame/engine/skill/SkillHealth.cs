/*
 * Heal skill: on use it attaches a heal effect at the hero's tile and an HP increase by the first
 * config param, both forked onto an empty renderer chain.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public class SkillHealth : Skill
    {
        private readonly int _value;

        public SkillHealth(JSONNode config) : base(config)
        {
            var pars = config["params"].AsArray;
            _value = pars[0].AsInt;
        }

        public override SkillType GetSkillType() => SkillType.Heal;

        protected override IChainable ApplyInternal(Context ctx)
        {
            return ctx.Renderer.Empty()
                .Fork(ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal), ctx.Hero.Location))
                .Fork(ctx.Hero.IncreaseHp(_value, ctx));
        }
    }
}
