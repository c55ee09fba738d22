/*
 * Polled prop: it is registered as an always-watched node, so every Tick marks it modified and
 * re-reads the getter into its value.
 */
using System;

namespace ui.x.prop {
	public class AWatch<T>: Prop<T> {
		private readonly Func<T> _getter;
		
		private AWatch(Func<T> getter) {
			_getter = getter;
			WatchAlways(this);
			AddRoot(this);
		}

		protected override void DoUpdate() {
			Value = _getter();
		}

		public static AWatch<T> Watch(Func<T> getter) {
			return new AWatch<T>(getter);
		}
	}
}
