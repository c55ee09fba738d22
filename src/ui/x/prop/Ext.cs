/*
 * Extension helpers that build derived nodes from a prop: value maps, side-effect sinks,
 * change-aware wrappers, prop switching and dynamic element nodes. Each call makes a new node
 * linked to the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.x.raw;

namespace ui.x.prop {

	public static class Ext {
		public static Prop<T> Map<T, T1>(this Prop<T1> src, Func<T1, T> mapper) {
			return AFunc<T>.Of(src, mapper);
		}

		public static ASink<T> MapAction<T>(this Prop<T> src, Action<T> handler) {
			return ASink<T>.New(src, handler);
		}

		/// <summary>
		/// Each value is mapped to an element, and IfNode swaps the shown element when it changes.
		/// </summary>
		public static IDynamicNode MapNode<T>(this Prop<T> src, Func<T, XObj> generator) {
			return new IfNode(src.Map(generator));
		}

		public static ACache<T> Cached<T>(this Prop<T> src, Func<T, T, bool> changeDetector) {
			return ACache<T>.New(src, changeDetector);
		}

		public static AChange<T> OnChange<T>(this Prop<T> src, Action<T, T> handler) {
			return AChange<T>.New(src, handler);
		}

		public static Prop<T> MapAuto<T, TS>(this Prop<TS> parent, Func<TS, Prop<T>> mapper) {
			return ASwitch<T>.New(parent, mapper);
		}

		public static IDynamicNode Repeat<T>(this Prop<List<T>> prop, Func<T, XObj> generator) {
			// The whole element list is regenerated on every change of the source list, with one
			// generator call per item.
			return new Repeater(prop.Map(l => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(l, generator.Invoke))));
		}

		public static Prop<system.localization.L> CastToT(this Prop<int> src) {
			return src.Map(v => (system.localization.L)v);
		}

		public static Prop<bool> Not(this Prop<bool> src) {
			return src.Map(v => !v);
		}
	}
}
