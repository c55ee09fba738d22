/*
 * Parallel starts every routine through the given start action, each wrapped to decrement a shared
 * counter when it ends, and finishes when that counter reaches zero.
 */
using System;
using System.Collections;
using UnityEngine;

namespace system
{
	public class CoroutineHelper
	{
		private readonly Action<IEnumerator> _startCoroutine;

		public CoroutineHelper(Action<IEnumerator> startCoroutine)
		{
			_startCoroutine = startCoroutine;
		}

		public IEnumerator Parallel(params IEnumerator[] routines)
		{
			// With no routines this is zero, so the wait ends at once.
			var running = routines.Length;
			foreach (var routine in routines)
			{
				_startCoroutine(Counted(routine, () => running--));
			}

			yield return new WaitUntil(() => running == 0);
		}

		private static IEnumerator Counted(IEnumerator routine, Action done)
		{
			yield return routine;
			done();
		}
	}
}
