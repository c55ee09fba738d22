/*
 * Holds a single comment's icon asset key, read as the string value of "iconAssetKey".
 */
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace library.root.rootJournal.rootJournalComments {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class JournalComment {
        public readonly string IconAssetKey;
        
        
        public JournalComment(JSONNode config) {
            IconAssetKey = config["iconAssetKey"].Value;
        }
    }
}
