/*
 * Character effect kinds; None, the first member, is the default.
 */
namespace coregame.engine.mapobject
{
	public enum CharacterEffect
	{
		None, Stun, Ignite
	}
}
