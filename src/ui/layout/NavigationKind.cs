/*
 * The two navigation contexts: InVillage and InMap.
 */
namespace ui.layout
{
    public enum NavigationKind
    {
        InVillage, InMap
    }
}
