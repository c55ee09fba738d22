/*
 * Holds a reward entry as a type id plus integer min and max bounds, each read directly from
 * config.
 */
using utils.SimpleJSON;

namespace library.rangedReward
{
    public class RangedReward
    {
        public readonly int TypeId, Min, Max;
        
        public RangedReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Min = config["min"].AsInt;
            Max = config["max"].AsInt;
        }
    }
}
