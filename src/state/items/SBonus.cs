/*
 * State wrapper for a bonus library item, with no extra behavior.
 */
using system.localization;
using library.item.libraryItem;
using UnityEngine;

namespace state.items {
    
public class SBonus : SBaseItem<LibraryItemBonus> {
	public SBonus(LibraryItemBonus libItem) : base(libItem) {}
}
}
