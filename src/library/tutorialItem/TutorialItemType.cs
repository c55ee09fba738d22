/*
 * Three tutorial item kinds, numbered from zero in declared order.
 */
namespace library.tutorialItem
{
	public enum TutorialItemType
	{
		FirstRun, InMission, AfterMission
	}
}
