/*
 * Extension methods give an element a tooltip by adding a full-size button child over it; tapping
 * opens MWindow.Tooltip with the text at the parent's ScreenY minus the offset. The overloads take
 * an item, a type id looked up in game state, or ready text, and each returns the parent for
 * chaining.
 */
using state;
using state.items;
using system.localization;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.support;

namespace ui.layout.utils
{
    public static class TooltipUtils
    {
        public static x.raw.XObj WithTooltip(this x.raw.XObj parent, Item item, double offset)
        {
            // ScreenY is read inside the handler, so it uses the position at tap time, not at
            // build time.
            parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(item.Description(), parent.ScreenY - offset),
                null, U.Parent, U.Parent, null, Anchor.Middle, 0, 0, 1, null, false));
            return parent;
        }

        public static x.raw.XObj WithTooltip(this x.raw.XObj parent, int typeId, double offset)
        {
            // The lookup happens once when the tooltip is attached, not on each tap.
            var item = GameState.OfTypeId(typeId);
            parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(item.Description(), parent.ScreenY - offset),
                null, U.Parent, U.Parent, null, Anchor.Middle, 0, 0, 1, null, false));
            return parent;
        }

        public static x.raw.XObj WithTooltip(this x.raw.XObj parent, L text, double offset)
        {
            parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(text, parent.ScreenY - offset),
                null, U.Parent, U.Parent, null, Anchor.Middle, 0, 0, 1, null, false));
            return parent;
        }
    }
}
