/*
 * Requires the stage with the given typeId to have an Unlocked value. The value is kept as a plain
 * int rather than a ReqAmount, so it has no interval form.
 */
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemStage : RequirementsItem
    {
        public readonly int TypeId, Unlocked;
        
        public RequirementsItemStage(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            Unlocked = config["unlocked"].AsInt;
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Stage;
        }
    }
}
