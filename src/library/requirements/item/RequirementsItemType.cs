/*
 * Eleven requirement item kinds, numbered from zero in declared order.
 */
namespace library.requirements.item
{
    public enum RequirementsItemType
    {
        Resource, HeroLevel, HeroTier, HeroTierCount, HeroLevelCount, Hero, Collection, Refillable, Mission, Stage, Quest
    }
}
