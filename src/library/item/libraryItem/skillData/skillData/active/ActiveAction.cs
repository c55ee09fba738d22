/*
 * Active actions: the same names as SkillType, without its None.
 */
namespace library.item.libraryItem.skillData.skillData.active
{
    public enum ActiveAction
    {
        Kidd, Heal, DetectMines, Napalm
    }
}
