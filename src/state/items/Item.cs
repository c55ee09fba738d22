/*
 * Base of the item state types. It holds a type id and an integer value with its formatted form,
 * and has overridable name, text, source location and asset key.
 */
using library.item;
using state.assetkey;
using state.wheretoget;
using state.reject;
using system.localization;
using ui.x.prop;


namespace state.items {

public abstract class Item {
    public int TypeId;

    public readonly AAttr<int> NumValue;
    public readonly Prop<L> ValueFormatted;


    /// <summary>
    /// These are virtual calls from the base constructor. Overrides run before any subclass
    /// constructor body, so they cannot use subclass fields, and TypeId is still 0 at this point.
    /// </summary>
    protected Item() {
        NumValue = CreateValue();
        ValueFormatted = FormatValue(NumValue);
    }


    public virtual L Name() {
        return L.Item.Name(TypeId);
    }

    public virtual L Description() {
        return L.Item.Description(TypeId);
    }


    public virtual ItemLocation WhereToGet(RejectEntry requirement) {
        return ItemLocation.Nowhere;
    }


    protected virtual AAttr<int> CreateValue() {
        return new AAttr<int>(0);
    }

    protected virtual Prop<L> FormatValue(Prop<int> source) {
        return source.CastToT();
    }
    
    public abstract string AssetKey(AssetSize size);
}
}
