/*
 * Skill kinds; None is default, the rest match ActiveAction's names.
 */
namespace coregame.engine.skill
{
	public enum SkillType
	{
		None, Kidd, Heal, DetectMines, Napalm
	}
}
