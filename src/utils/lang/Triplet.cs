namespace utils.lang
{
	public class Triplet<A, B, C>
	{
		public readonly A First;
		public readonly B Second;
		public readonly C Third;

		public Triplet(A first, B second, C third)
		{
			First = first;
			Second = second;
			Third = third;
		}
	}
}
