/*
 * Derived prop whose value follows whichever prop a selector picks from the parent's value. On
 * each update it rewires itself onto the newly picked prop and copies that prop's value once
 * nothing upstream is still pending.
 */
using System;
using System.Collections.Generic;

namespace ui.x.prop {
	public class ASwitch<T>: Prop<T> {
		private readonly Func<Prop<T>> _nodeSelector;
		private Prop<T> _curNode;
		
		private ASwitch(BaseProp parent, Func<Prop<T>> nodeSelector) {
			AddParents(new List<BaseProp>{ parent });
			_nodeSelector = nodeSelector;
		}

		protected override void DoUpdate() {
			Prop<T> newNode = _nodeSelector();

			if (newNode != _curNode) {
				if (newNode != null) {
					// Links are made with isAsync false because this runs inside a settle, so the
					// node must not be queued again; the new node is linked before the old one is
					// dropped.
					AddParents(new List<BaseProp> {newNode}, false);
				}

				if (_curNode != null) {
					RemoveParents(new List<BaseProp> {_curNode}, false);
				}

				_curNode = newNode;
			}

			// If the newly picked node is still pending, ModifiedParents is non-zero and the copy
			// waits; that node's settle later re-runs this update, which then copies its value.
			if (ModifiedParents == 0 && State != NodeState.Valid) {
				Value = _curNode == null ? default(T) : _curNode.Get();
			}
		}

		public static ASwitch<T> New<TS>(Prop<TS> parent, Func<TS, Prop<T>> mapper) {
			return new ASwitch<T>(parent, () => mapper(parent.Get()));
		}
	}
}
