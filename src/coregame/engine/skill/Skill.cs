/*
 * Base of the hero's consumable skills built from JSON: FromJson picks the subclass by the
 * config's action name, and each subclass supplies its type and its effect chain. This class keeps
 * the id and the held amount and reports purchases and uses to the statistics manager.
 */
using System;
using coregame.engine.ctx;
using coregame.model;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public abstract class Skill : Identifiable
    {
        public int SkillId { get; private set; }
        public int Amount { get; private set; }

        public static Skill FromJson(JSONNode config)
        {
            // Case-insensitive parse of action; a name outside SkillType makes Enum.Parse throw,
            // and a SkillType value with no case here throws ArgumentOutOfRangeException.
            SkillType type = (SkillType) Enum.Parse(typeof(SkillType), config["action"].Value, true);
            switch (type)
            {
                case SkillType.Kidd: return new SkillKidd(config);
                case SkillType.Heal: return new SkillHealth(config);
                case SkillType.DetectMines: return new SkillDetectMines(config);
                case SkillType.Napalm: return new SkillNapalm(config);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public abstract SkillType GetSkillType();

        public string GetAssetKey()
        {
            SkillType skillType = GetSkillType();
            switch (skillType)
            {
                case SkillType.Kidd: return "res.skill.stun.normal";
                case SkillType.Heal: return "res.skill.heal.normal";
                case SkillType.DetectMines: return "res.skill.spy.normal";
                case SkillType.Napalm: return "res.skill.flame.normal";
                default: throw new ArgumentOutOfRangeException();
            }
        }

        protected Skill(JSONNode config) : base(config)
        {
            SkillId = config["skillId"].AsInt;
            Amount = config["amount"].AsInt;
        }

        /// <summary>
        /// Raises the held amount and logs the same amount as one purchase entry.
        /// </summary>
        public void Add(Context ctx, int amount)
        {
            Amount += amount;
            ctx.StatisticsManager.BuySkill(SkillId, amount);
        }

        /// <summary>
        /// Logs one use before building the subclass effect, then returns its chain for the caller
        /// to run.
        /// </summary>
        public IChainable Apply(Context ctx)
        {
            ctx.StatisticsManager.UseSkill(SkillId, 1);
            return ApplyInternal(ctx);
        }

        protected abstract IChainable ApplyInternal(Context ctx);
    }
}
