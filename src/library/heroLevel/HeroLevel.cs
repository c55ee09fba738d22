/*
 * One hero level row read from JSON: level, experience and team level, each read with AsInt.
 */
using utils.SimpleJSON;

namespace library.heroLevel {
    public class HeroLevel {
        public readonly int Level;
        public readonly int Experience;
        public readonly int TeamLevel;

        public HeroLevel( JSONNode config ) {
            Level = config["level"].AsInt;
            Experience = config["experience"].AsInt;
            TeamLevel = config["teamLevel"].AsInt;
        }
    }
}
