/*
 * Adds the setup and JSON-update hooks that GameState calls. The generic layer stores the library
 * item, copies its TypeId, and builds asset keys from the library key and the size suffix.
 */
using library.item;
using state.assetkey;
using system.localization;
using utils.SimpleJSON;


namespace state.items {
    
    
public abstract class SBaseItem : Item {
	protected SBaseItem() {}


	public virtual void InitLibItem() {}
	public virtual void UpdateFromJson(JSONNode node) {}
}


public abstract class SBaseItem<T> : SBaseItem where T : LibraryItem {
	public readonly T LibItem;


	protected SBaseItem(T libItem) {
		LibItem = libItem;
		TypeId = libItem.TypeId;
	}
			
			
	public override string AssetKey(AssetSize size) {
		return LibItem.AssetKey + "." + size.Suffix;
	}
}
}
