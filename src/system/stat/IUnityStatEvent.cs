/*
 * Implemented by events that report themselves in TouchUnity when DStat.TouchEvent dispatches
 * them.
 */
namespace system.stat
{
	public interface IUnityStatEvent
	{
		void TouchUnity();
	}
}
