/*
 * Nineteen tutorial action kinds; Metagame, the first member, is the default value.
 */
namespace library.tutorialItem.tutorialItemActions
{
	public enum TutorialItemActionsType
	{
		Metagame, OpenFog, Ani, ShowHand, ShowSwipe, Immortal, Arrow, EndMission, HideHand, Wait, Zoom, Spawn, MoveCamera, Hide, Attack, MoveCameraToHero, UseSkill, Dialogue, Move
	}
}
