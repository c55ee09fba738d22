/*
 * Core of a dependency graph of props: nodes link to parents and children, a change marks every
 * descendant modified, and the static Tick settles them in order. Each node's ModifiedParents
 * counts parents that are not yet valid; a node runs DoUpdate and turns valid only when that count
 * reaches zero, then decrements each child and settles those that reach zero. Watchers are
 * re-marked on each Tick and settled first, then queued nodes. All lists and flags are static, so
 * Tick, CleanUp and SetDebugMode act on every node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ui.x.prop {
	
	public abstract class BaseProp {
		// statistics
		private static int Count = 0;

		// static data
		private static readonly List<BaseProp> Watchers = new List<BaseProp>();
		private static readonly List<BaseProp> Modified = new List<BaseProp>();
		private static bool _modifiedLock = false;
		private static readonly List<BaseProp> Roots = new List<BaseProp>();

		// debug
		private static bool _validate = false;

		// inner data
		protected NodeState State;
		protected readonly List<BaseProp> Parents = new List<BaseProp>();
		private readonly List<BaseProp> _children = new List<BaseProp>();
		private Prop<bool> _updateCondition;
		private bool _destroyed = false;

		// fields
		protected int ModifiedParents;

		/// <summary>
		/// Count tracks instances not yet finalized; the finalizer runs on the collector's thread,
		/// so both updates are atomic.
		/// </summary>
		protected BaseProp() {
			System.Threading.Interlocked.Increment(ref Count);
		}

		~BaseProp() {
			System.Threading.Interlocked.Decrement(ref Count);
		}

		public static void PrintCount() {
			Debug.Log("Prop count = " + Count);
		}

		protected virtual void Touch(NodeState newState, bool incUnsettled) {
			if (_destroyed) {
				throw new InvalidOperationException("Property is destroyed");
			}

			if (incUnsettled) {
				ModifiedParents++;
			}

			// A child counts this node only once, on its change away from Valid, which is why
			// children are told to increment only then; from Unknown, only a Modified touch
			// spreads further.
			if (State == NodeState.Valid || (State == NodeState.Unknown && newState == NodeState.Modified)) {
				TouchChildren(newState, State == NodeState.Valid);
				State = newState;
			}
		}

		protected void TouchChildren(NodeState newState, bool incUnsettled) {
			foreach (BaseProp child in _children) {
				child.Touch(newState, incUnsettled);
			}
		}

		protected void AddParents(List<BaseProp> parents, bool isAsync=true) {
			if (_destroyed) {
				throw new InvalidOperationException("Property is destroyed");
			}
			if (parents.Count == 0) {
				return;
			}
			
			foreach(BaseProp parent in parents) {
				// Each pending parent adds to the count, so this node waits until all of them have
				// settled.
				if (parent.State != NodeState.Valid) {
					ModifiedParents++;
				}
				
				Parents.Add(parent);
				parent._children.Add(this);
			}

			// With no pending parent, nothing upstream would settle this node, so it is queued for
			// the next Tick.
			if (State == NodeState.Valid && ModifiedParents == 0 && isAsync) {
		        AddToModified(this);
		    }

			Touch(NodeState.Modified, false);
		}

		protected void RemoveParents(List<BaseProp> parents, bool isAsync=true) {
			if (_destroyed) {
				throw new InvalidOperationException("Property is destroyed");
			}

			if (parents.Count == 0) {
				return;
			}

			foreach (BaseProp parent in parents) {
				if (parent.State != NodeState.Valid) {
					ModifiedParents--;
				}

				Parents.Remove(parent);
				parent._children.Remove(this);
			}

			// Dropping the last pending parent leaves no settle to come, so the node is queued
			// instead.
			if (ModifiedParents == 0 && isAsync) {
				AddToModified(this);
			}

			Touch(NodeState.Modified, false);
		}

		protected virtual void DoUpdate() { }

		private void Settle() {
			if (_destroyed) {
				throw new InvalidOperationException("Property is destroyed");
			}
			
			// While the condition is false the node stays pending, and its children keep waiting
			// on it.
			if (_updateCondition != null && !_updateCondition.Get()) {
				return;
			}
			
			if (State == NodeState.Modified) {
				DoUpdate();
			}

			
			if (ModifiedParents != 0 && State == NodeState.Valid) {
				throw new InvalidOperationException("How is this possible?");
			}

			if (ModifiedParents == 0 && State != NodeState.Valid) {
				State = NodeState.Valid;

				// An index loop, unlike foreach, does not throw if a child's update adds to this
				// list during the pass.
				for (int i = 0; i < _children.Count; i++) {
					BaseProp child = _children[i];
					child.ModifiedParents--;
					if (child.ModifiedParents == 0) {
						child.Settle();
					}
				}
			}
		}

		/// <summary>
		/// Debug check run from the roots after each Tick; nodes gated by UpdateOn may stay
		/// pending, so they and their subtree are skipped.
		/// </summary>
		private void Validate() {
			if (_updateCondition != null) {
				return;
			}
			
			if (State != NodeState.Valid) {
				throw new InvalidOperationException("State must be valid");
			}
			
			if (ModifiedParents != 0) {
				throw new InvalidOperationException("Modified parents must be null");
			}
			
			foreach (BaseProp child in _children) {
				child.Validate();
			}
		}

		/// <summary>
		/// The condition must still be modified so that linking it raises this node's pending
		/// count; the node then waits for it and also skips settling while it is false.
		/// </summary>
		public void UpdateOn(Prop<bool> condition) {
			BaseProp input = condition;
			if (input.State != NodeState.Modified) {
				throw new InvalidOperationException("condition is expected to be modified");
			}
			AddParents(new List<BaseProp> {input});
			_updateCondition = condition;
		}

		protected void AddToModified(BaseProp prop) {
			if (_modifiedLock) {
				throw new InvalidOperationException("Modified is currently iterating");
			}
			Modified.Add(prop);
		}

		protected void WatchAlways(BaseProp prop) {
			Watchers.Add(prop);
		}

		/// <summary>
		/// A node removed while pending would never settle, so it releases the count it holds in
		/// each child.
		/// </summary>
		public void Destroy() {
			foreach (BaseProp parent in Parents) {
				parent._children.Remove(this);
			}
			Parents.Clear();

			foreach (BaseProp child in _children) {
				child.Parents.Remove(this);
				if (State != NodeState.Valid) {
					child.ModifiedParents--;
				}
			}
			_children.Clear();

			Watchers.Remove(this);
			Roots.Remove(this);
		}

		/// <summary>
		/// Roots are recorded only in debug mode, so SetDebugMode(true) must come before nodes are
		/// built for Tick to validate them.
		/// </summary>
		protected static void AddRoot(BaseProp root) {
			if (_validate) {
				Roots.Add(root);
			}
		}

		/// <summary>
		/// Every watcher is marked before any settles, so a descendant waits for all watchers it
		/// depends on; a queued node that is still pending is skipped and settles later through its
		/// last parent.
		/// </summary>
		public static void Tick() {
			foreach (BaseProp w in Watchers) {
				w.Touch(NodeState.Modified, false);
			}
			
			foreach (BaseProp w in Watchers) {
				if (w.ModifiedParents == 0) {
					w.Settle();
				}
			}

			while (Modified.Count > 0) {
				BaseProp prop = Modified[0];
				Modified.RemoveAt(0);
				if (prop.ModifiedParents == 0) {
					prop.Settle();
				}
			}
			Modified.Clear();
			
			if (_validate) {
				foreach(BaseProp prop in Roots) {
					prop.Validate();
				}
			}
		}

		/// <summary>
		/// Only the static lists are reset; existing nodes keep their links and counts.
		/// </summary>
		public static void CleanUp() {
			Watchers.Clear();
			Modified.Clear();
			Roots.Clear();

			_modifiedLock = false;
		}

		public static void SetDebugMode(bool enabled) {
			_validate = enabled;
		}
	}
}
