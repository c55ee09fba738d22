/*
 * Requires the quest with the given typeId to have a state value. The state is a plain int rather
 * than a ReqAmount, so it has no interval form.
 */
using utils.SimpleJSON;

namespace library.requirements.item.requirementsItem
{
    public class RequirementsItemQuest : RequirementsItem
    {
        public readonly int TypeId, State;
        
        public RequirementsItemQuest(JSONNode config) : base(config)
        {
            TypeId = config["typeId"].AsInt;
            State = config["state"].AsInt;
        }
        
        public override RequirementsItemType GetRequirementsItemType()
        {
            return RequirementsItemType.Quest;
        }
    }
}
