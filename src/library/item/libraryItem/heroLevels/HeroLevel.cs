/*
 * Holds one hero level: the level number, its experience value, and a requirements set parsed from
 * the nested "requirements" node.
 */
using library.requirements;
using utils.SimpleJSON;

namespace library.item.libraryItem.heroLevels
{
    public class HeroLevel
    {
        public readonly int Level, Experience;
        public readonly Requirements Requirements;
        
        public HeroLevel(JSONNode config)
        {
            Level = config["level"].AsInt;
            Experience = config["experience"].AsInt;
            Requirements = new Requirements(config["requirements"]);
        }
    }
}
