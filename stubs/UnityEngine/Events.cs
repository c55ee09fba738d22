// Stand-in for Unity's UnityAction and UnityEvent (UnityEngine.Events): a list of listeners that Invoke calls in turn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>
	/// Unlike Unity's UnityEvent, which also calls persistent listeners set in the Inspector, this
	/// stub calls only those added with AddListener.
	/// </summary>
	public class UnityEvent
	{
		readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			_listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (var call in _listeners.ToArray()) {
				call();
			}
		}
	}
}
