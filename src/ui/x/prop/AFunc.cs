/*
 * Derived prop whose value comes from a mapper over one to five source props. Each factory
 * registers all of its sources as parents and wraps the mapper in a closure that reads every
 * source's current value, so DoUpdate only has to call that closure.
 */
using System;
using System.Collections.Generic;
using utils.lang;

namespace ui.x.prop {
    public class AFunc<T> : Prop<T> {
        private readonly Func<T> _mapper;
       
        private AFunc(Func<T> mapper, List<BaseProp> parents) {
            _mapper = mapper;
            AddParents(parents, true);
        }

        /// <summary>
        /// The whole value is recomputed each time, with no comparison against the old one.
        /// </summary>
        protected override void DoUpdate() { Value = _mapper(); }


        public static AFunc<T> Of<T1>(Prop<T1> src, Func<T1, T> mapper) =>
            new AFunc<T>(() => mapper(src.Get()), new List<BaseProp> {src});

        /// <summary>
        /// For example, Of(a, b, (x, y) =&gt; x + y) with a at 2 and b at 3 gives 5 on update.
        /// </summary>
        public static AFunc<T> Of<T1, T2>(Prop<T1> src1, Prop<T2> src2, Func<T1, T2, T> mapper) =>
            new AFunc<T>(() => mapper(src1.Get(), src2.Get()), new List<BaseProp> {src1, src2});

        public static AFunc<T> Of<T1, T2, T3>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3, Func<T1, T2, T3, T> mapper) =>
            new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get()), new List<BaseProp> {src1, src2, src3});
        
        public static AFunc<T> Of<T1, T2, T3, T4>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3, Prop<T4> src4, Func<T1, T2, T3, T4, T> mapper) =>
            new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get(), src4.Get()), new List<BaseProp> {src1, src2, src3, src4});

        public static AFunc<T> Of<T1, T2, T3, T4, T5>(Prop<T1> src1, Prop<T2> src2, Prop<T3> src3, Prop<T4> src4, Prop<T5> src5, LangExtensions.Func<T1, T2, T3, T4, T5, T> mapper) =>
            new AFunc<T>(() => mapper(src1.Get(), src2.Get(), src3.Get(), src4.Get(), src5.Get()), new List<BaseProp> {src1, src2, src3, src4, src5});
    }
}
