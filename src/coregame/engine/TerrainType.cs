/*
 * Three terrain kinds; default(TerrainType) is Ground, the first member.
 */
namespace coregame.engine
{
	public enum TerrainType
	{
		Ground, Wall, OutOfMap
	}
}
