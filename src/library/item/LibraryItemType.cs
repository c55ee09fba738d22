/*
 * Eleven library item kinds; Quest, the first, is the default.
 */
namespace library.item
{
    public enum LibraryItemType
    {
        Quest, Achievement, Bonus, Hero, HeroSkill, Resource, Refillable, Shop, Mission, Collection, Stage
    }
}
