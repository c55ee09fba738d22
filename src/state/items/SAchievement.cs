/*
 * State wrapper for an achievement library item; it adds nothing beyond SBaseItem.
 */
using system.localization;
using library.item.libraryItem;
using UnityEngine;

namespace state.items {
    
public class SAchievement : SBaseItem<LibraryItemAchievement> {
    public SAchievement(LibraryItemAchievement libItem) : base(libItem) {}
}

}
