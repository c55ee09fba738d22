/*
 * Fixed integer type ids that other code passes to GameState lookups and compares against item
 * TypeId values, covering core resources, player level, team experience, food and a block of
 * per-stat bonus ids.
 */
namespace state
{
    public abstract class PermanentId
    {
        public const int IdExperience = 1;
        public const int IdGem = 2;
        public const int IdGold = 3;
        public const int IdPlayerLevel = 6;
        public const int TeamXp = 16;
        public const int IdFood = 33;
        /// <summary>
        /// The bonus ids 38 through 51 are the keys of the pairs
        /// PlayerLevelsInfo.GetBonusesForLevel returns.
        /// </summary>
        public const int BonusStamina = 38;
        public const int BonusAgility = 39;
        public const int BonusStrength = 40;
        public const int BonusCritMultiplier = 41;
        public const int BonusAttackSpeed = 42;
        public const int BonusMovementSpeed = 43;
        public const int BonusHealth = 44;
        public const int BonusAttack = 45;
        public const int BonusArmor = 46;
        public const int BonusCritPercent = 47;
        public const int BonusDodgePercent = 48;
        public const int BonusAntiCritPercent = 49;
        public const int BonusAntiDodgePercent = 50;
        public const int BonusIgnoreArmor = 51;
    }
}
