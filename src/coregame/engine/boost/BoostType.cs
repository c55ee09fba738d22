/*
 * Seven boost kinds, from extra stats to Fire and Stun.
 */
namespace coregame.engine.boost
{
	public enum BoostType
	{
		ExtraHp, ExtraArmor, ExtraDamage, ExtraCritPercent, ExtraAntiCritPercent, Fire, Stun
	}
}
