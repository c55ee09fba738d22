/*
 * Four in-mission tutorial trigger kinds: Start, End, Tile and Death.
 */
namespace library.tutorialItem.tutorialItem.trigger
{
	public enum InMissionTriggerType
	{
		Start, End, Tile, Death
	}
}
