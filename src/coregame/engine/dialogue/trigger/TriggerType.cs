/*
 * Six dialogue trigger kinds; default(TriggerType) is OnTileStep, the first.
 */
namespace coregame.engine.dialogue.trigger
{
	public enum TriggerType
	{
		OnTileStep, OnEnemyActivate, OnMissionStart, OnMissionComplete, OnPlayerMoveNumber, OnItemCollected
	}
}
