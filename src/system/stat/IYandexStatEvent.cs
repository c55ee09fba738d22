/*
 * Implemented by events that report themselves in TouchYandex when DStat.TouchEvent dispatches
 * them.
 */
namespace system.stat
{
	public interface IYandexStatEvent
	{
		void TouchYandex();
	}
}
