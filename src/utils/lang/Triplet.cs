/*
 * Mutable holder for three values; the empty constructor leaves each at its type's default.
 */
namespace utils.lang
{
	public class Triplet<A, B, C>
	{
		public A First { get; set; }
		public B Second { get; set; }
		public C Third { get; set; }

		public Triplet()
		{
		}

		public Triplet(A first, B second, C third)
		{
			First = first;
			Second = second;
			Third = third;
		}
	}
}
