/*
 * Holds a bonus definition. After the base fields it reads a bonus kind string, a float start
 * value, a float display multiplier and an integer precision straight from config, with no checks.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemBonus : LibraryItem
    {
        public readonly string BonusType;
        public readonly float StartValue, DisplayMultiplier;
        public readonly int Precision;

        public LibraryItemBonus(JSONNode config) : base(config)
        {
            BonusType = config["bonusType"].Value;
            StartValue = config["startValue"].AsFloat;
            DisplayMultiplier = config["displayMultiplier"].AsFloat;
            Precision = config["precision"].AsInt;
        }

        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Bonus;
        }
    }
}
