
/*
 * Acts as a null-object IChainable: every composition method ignores its arguments and returns
 * this, so chains built on it never grow and run nothing.
 */
namespace coregame.cli
{
	public class DummyChainable : IChainable
	{
		public DummyChainable()
		{
		}

		public IChainable Fork(params IChainable[] others)
		{
			return this;
		}

		public IChainable Then(IChainable other)
		{
			return this;
		}

		public IChainable WhenAll(params IChainable[] others)
		{
			return this;
		}

		public IChainable WhenAny(params IChainable[] others)
		{
			return this;
		}

		public IChainable WhenSome(int count, params IChainable[] others)
		{
			return this;
		}
	}
}
