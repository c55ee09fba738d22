/*
 * Two skill data kinds, Active and Passive; Active is default.
 */
namespace library.item.libraryItem.skillData
{
    public enum SkillDataType
    {
        Active, Passive
    }
}
