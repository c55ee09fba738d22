/*
 * Parses one journal entry: its id, an icon key, the Requirements attached to it, and a list of
 * JournalComment objects built from the "comments" array in order.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using library.requirements;
using library.root.rootJournal.rootJournalComments;
using utils.SimpleJSON;

namespace library.root.rootJournal {
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class JournalItem {
        public readonly int JournalId;
        public readonly string IconAssetKey;
        public readonly Requirements Requirements;
        public readonly List<JournalComment> Comments;
        
        public JournalItem(JSONNode config) {
            JournalId = config["journalId"].AsInt;
            IconAssetKey = config["iconAssetKey"].Value;
            
            // Requirements is built from the node even when the entry has no "requirements" key;
            // how that case is handled is up to the Requirements constructor.
            Requirements = new Requirements(config["requirements"]);
            
            Comments = new List<JournalComment>();
            JSONArray commentsArrayJson = config["comments"].AsArray;
            foreach (JSONNode comment in commentsArrayJson) {
                JournalComment journalComment = new JournalComment(comment);
                if (journalComment != null) {
                    Comments.Add(journalComment);
                }
            }
        }
    }   
}
