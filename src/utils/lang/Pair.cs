/*
 * Mutable, serializable pair. The empty constructor leaves First and Second at their type
 * defaults.
 */
using System;

namespace utils.lang
{
	[Serializable]
	public class Pair<A, B>
	{
		public A First { get; set; }
		public B Second { get; set; }

		public Pair()
		{
		}

		public Pair(A first, B second)
		{
			First = first;
			Second = second;
		}
	}
}
