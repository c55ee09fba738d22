/*
 * Adds LINQ-style shorthands and dictionary reads that fall back to a default instead of throwing
 * on a missing key; Filter and FilterNot stay deferred like Where, while Concat builds a new list
 * at once.
 */
using System.Collections.Generic;
using System.Linq;

namespace utils.lang
{
	public static class LangExtensions
	{
		public delegate TR Func<T1, T2, T3, T4, T5, TR>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5);

		public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
		{
			return source.Where(predicate);
		}

		public static IEnumerable<T> FilterNot<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
		{
			return source.Where(el => !predicate(el));
		}

		public static T FirstOrNull<T>(this IEnumerable<T> source) where T : class
		{
			return source.FirstOrDefault();
		}

		public static V GetOrDefault<K, V>(this IDictionary<K, V> dict, K key, V @default = default(V))
		{
			V value;
			return dict.TryGetValue(key, out value) ? value : @default;
		}

		public static V GetOrNull<K, V>(this IDictionary<K, V> dict, K key) where V : class
		{
			return dict.GetOrDefault(key);
		}

		public static List<T> Concat<T>(List<T> first, List<T> second)
		{
			return first.Concat<T>(second).ToList();
		}

		public static double MaxWithInitial(this IEnumerable<double> source, double initial)
		{
			// Seeding the fold with initial makes an empty source return initial rather than
			// throw; {1, 3} with initial 2 gives 3.
			return source.Aggregate(initial, System.Math.Max);
		}
	}
}
