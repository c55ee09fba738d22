/*
 * Two achievement progress kinds, Sum and Max; Sum is default.
 */
namespace library.item.libraryItem.achievement
{
    public enum AchievementProgressType
    {
        Sum, Max
    }
}
