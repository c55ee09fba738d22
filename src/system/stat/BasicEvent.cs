/*
 * Abstract base for events that DStat.TouchEvent dispatches; it declares no members.
 */
namespace system.stat
{
	public abstract class BasicEvent
	{
	}
}
