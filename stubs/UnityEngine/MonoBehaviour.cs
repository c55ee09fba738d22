// Stand-in for Unity's MonoBehaviour, Coroutine, WaitUntil and WaitForSeconds (UnityEngine): a behaviour's Awake, Start, Update and
// OnDestroy (public or private, found by name) are called as Unity calls them: Awake by AddComponent, Start before
// its first Update, Update once a frame while it lives (see Frames), OnDestroy when it is destroyed.
// StartCoroutine runs the routine up to its first yield at once, then Frames.Run steps it once a frame:
// yield null waits for the next frame; a yielded IEnumerator runs to its end first (nested, starting at once);
// a yielded Coroutine, WaitUntil, WaitForSeconds, WWW or AsyncOperation (a sent UnityWebRequest) waits until it is done; anything
// else waits one frame. The coroutines of a destroyed behaviour stop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal Action start;
		internal Action update;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(this, routine);
			Frames.Step(coroutine);
			if (!coroutine.done) {
				Frames.Coroutines.Add(coroutine);
			}
			return coroutine;
		}

		internal override void DestroyNow()
		{
			if (destroyed) {
				return;
			}
			Frames.Call(Frames.Message(this, "OnDestroy"));
			base.DestroyNow();
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly int startFrame = Frames.Frame;
		internal bool done;
		readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
		object _waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_routines.Push(routine);
		}

		// Runs until the next yield that has to wait; done once the outermost routine has ended.
		internal void Step()
		{
			while (_routines.Count > 0) {
				if (_waitingFor != null) {
					if (!IsDone(_waitingFor)) {
						return;
					}
					_waitingFor = null;
				}
				var top = _routines.Peek();
				if (!top.MoveNext()) {
					_routines.Pop();
					continue;
				}
				var yielded = top.Current;
				if (yielded is IEnumerator nested) {
					_routines.Push(nested);
					continue;
				}
				_waitingFor = yielded is Coroutine || yielded is WaitUntil || yielded is WaitForSeconds || yielded is WWW || yielded is AsyncOperation ? yielded : null;
				return;
			}
			done = true;
		}

		static bool IsDone(object yielded)
		{
			if (yielded is Coroutine coroutine) {
				return coroutine.done;
			}
			if (yielded is WaitUntil waitUntil) {
				return waitUntil.predicate();
			}
			if (yielded is WaitForSeconds wait) {
				return Time.time >= wait.until;
			}
			if (yielded is WWW www) {
				return www.isDone;
			}
			return ((AsyncOperation) yielded).isDone;
		}
	}

	public sealed class WaitUntil
	{
		internal readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}
}
