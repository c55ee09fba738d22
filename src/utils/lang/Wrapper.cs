/*
 * Mutable one-value box; every holder of one instance sees its changes.
 */
namespace utils.lang
{
	public class Wrapper<T>
	{
		public T Value;

		public Wrapper()
		{
		}

		public Wrapper(T value)
		{
			Value = value;
		}
	}
}
