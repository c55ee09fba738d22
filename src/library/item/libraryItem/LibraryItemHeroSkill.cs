/*
 * Builds a hero skill definition. It links the skill to a hero and a tier by id and reads one
 * HeroSkillLevels entry per "levels" element. It also reads an integer params count and a
 * SkillData subtype that the factory picks from the nested "skillData" node.
 */
using System.Collections.Generic;
using library.item.libraryItem.heroSkillLevels;
using library.item.libraryItem.skillData;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemHeroSkill : LibraryItem
    {
        public readonly int HeroTier, HeroId;
        public readonly List<HeroSkillLevels> Levels;
        public readonly int ParamsCount;
        public readonly SkillData SkillData;
        
        public LibraryItemHeroSkill(JSONNode config) : base(config)
        {
            HeroTier = config["heroTier"].AsInt;
            HeroId = config["heroId"].AsInt;
            
            Levels = new List<HeroSkillLevels>();
            
            JSONArray configLevels = config["levels"].AsArray;
            foreach (JSONNode value in configLevels)
            {
                HeroSkillLevels item = new HeroSkillLevels(value);
                if (item != null)
                {
                    Levels.Add(item);
                }
            }
            
            // ParamsCount is read on its own; the constructor does not compare it with the length
            // of any level's Params list.
            ParamsCount = config["paramsCount"].AsInt;

            // SkillData.FromJSON throws for a nested type other than "active" or "passive", so one
            // bad skillData node fails the whole skill.
            SkillData = SkillData.FromJSON(config["skillData"]);
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.HeroSkill;
        }
    }
}
