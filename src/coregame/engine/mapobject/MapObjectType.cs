/*
 * Seven map object kinds; Hero, the first, is the default.
 */
namespace coregame.engine.mapobject
{
	public enum MapObjectType
	{
		Hero, Monster, Tower, Npc, Trap, Potion, MissionItem
	}
}
