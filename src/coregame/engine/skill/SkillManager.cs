/*
 * Builds every configured skill from a JSON array and keeps each one both in a list in config
 * order and in a lookup by skill type, which is used when a skill is activated.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.input;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public class SkillManager
    {
        private readonly Dictionary<SkillType, Skill> _skills = new Dictionary<SkillType, Skill>();

        public SkillManager(JSONNode jsonNode)
        {
            foreach (JSONNode node in jsonNode.AsArray)
            {
                var skill = Skill.FromJson(node);
                // A second config of the same type replaces the first in the lookup, but both stay
                // in SkillsList.
                _skills[skill.GetSkillType()] = skill;
                SkillsList.Add(skill);
            }
        }

        public IChainable ProcessUseSkillInput(SkillType skillType, Context ctx)
        {
            return _skills[skillType].Apply(ctx);
        }

        /// <summary>
        /// List.Find returns null when no skill has the bought id, so the Add call then throws
        /// NullReferenceException.
        /// </summary>
        public void BuySkill(PlayerInput input, Context ctx)
        {
            SkillsList
                .Find(s => s.SkillId == input.BuySkillId)
                .Add(ctx, input.BuySkillAmount);
        }

        public readonly List<Skill> SkillsList = new List<Skill>();
    }
}
