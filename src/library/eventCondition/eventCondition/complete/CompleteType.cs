/*
 * Six completion kinds, from Mission to Level; Mission is default.
 */
namespace library.eventCondition.eventCondition.complete {
    public enum CompleteType {
        Mission, CollectionLevel, SkillUpgrade, HeroTierUpgrade, HeroLevel, Level
    }
}
