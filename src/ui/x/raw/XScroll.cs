/*
 * Implements a scrollable container that moves its children together by dragging. A MouseHandler
 * component on the Unity object receives pointer events and forwards positions to two
 * ScrollProcessor instances, one for each axis. During layout, CalcX and CalcY ask the matching
 * processor for an offset, based on the pane size and the largest child. That offset is then
 * assigned to every child's position. MakeComponents must run before OnHide, because it creates
 * the watch that OnHide tears down.
 */
using System;
using System.Linq;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.raw
{
    public class XScroll : XObj
    {
        /// <summary>
        /// Created in MakeComponents and registered on RealX and RealY; OnHide unregisters it from
        /// both and destroys it.
        /// </summary>
        private AWatch<int> w;
        /// <summary>
        /// Each axis has its own processor, so drag state and scroll position are kept separately
        /// for x and y.
        /// </summary>
        private ScrollProcessor _x = new ScrollProcessor();
        private ScrollProcessor _y = new ScrollProcessor();

        public XScroll(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB, Layout layout,
            Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            Anchor alignment, string id) :
            base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
                alignment, id, null)
        {
            // Left or top maps to -1, right or bottom to 1, and anything else to 0 (centered);
            // Calc uses this to choose both the clamp range and the base offset.
            _x.SetAlignment(alignment.IsLeft() ? -1 : alignment.IsRight() ? 1 : 0);
            _y.SetAlignment(alignment.IsTop() ? -1 : alignment.IsBottom() ? 1 : 0);
        }

        protected override bool NeedUnityObject()
        {
            return true;
        }

        protected override void OnHide()
        {
            RealX.Unwatch(w);
            RealY.Unwatch(w);
            w.Destroy();
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            var mh = gameObject.AddComponent<MouseHandler>();
            mh.Sb = this;

            var image = gameObject.AddComponent<Image>();
            // Alpha is zero, so nothing is drawn, but the Image is still a Graphic the event
            // system can raycast against, which lets MouseHandler receive drags over empty areas.
            image.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            w = AWatch<int>.Watch(() => 0);
            RealX.Watch(w);
            RealY.Watch(w);
        }

        /// <summary>
        /// Stores half the pane height minus value, so that content coordinate lands at the pane
        /// center; the next CalcY clamps it into range.
        /// </summary>
        public void SetDesiredY(double value)
        {
            _y.SetDesiredValue(value, Height);
        }
        

        protected override void CalcX(ALayouter<double> thisW, System.Collections.Generic.List<ALayouter<double>> childW, 
            System.Collections.Generic.List<ALayouter<double>> childX)
        {
            try
            {
                // Offset is computed against the widest child and applied to all of them; with no
                // children, Max throws InvalidOperationException, the empty catch absorbs it, and
                // no position is set.
                var scrollValue = _x.Calc(thisW.Get(), childW.Max(c => c.Get()));
                foreach (var child in childX)
                {
                    child.Set(scrollValue);
                }
            }
            catch (Exception)
            {
            }
        }
        
        protected override void CalcY(ALayouter<double> thisH, System.Collections.Generic.List<ALayouter<double>> childH, 
            System.Collections.Generic.List<ALayouter<double>> childY)
        {
            try
            {
                // Same as CalcX, using the tallest child; an empty childH list leaves every
                // position unchanged.
                var scrollValue = _y.Calc(thisH.Get(), childH.Max(c => c.Get()));
                foreach (var child in childY)
                {
                    child.Set(scrollValue);
                }
            }
            catch (Exception)
            {
            }
        }

        public class MouseHandler : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler,
            IDragHandler
        {
            public XScroll Sb;

            public void OnInitializePotentialDrag(PointerEventData eventData)
            {
                Sb._x.OnTouch(eventData.position.x);
                // Screen y is negated so it grows the same way as layout y, where the top is the
                // negative side.
                Sb._y.OnTouch(-eventData.position.y);
            }

            public void OnDrag(PointerEventData eventData)
            {
                // Only the offset from the press point is kept; Calc adds it on top of _scrollPos
                // until release.
                Sb._x.OnMove(eventData.position.x);
                Sb._y.OnMove(-eventData.position.y);
            }

            public void OnBeginDrag(PointerEventData eventData)
            {
            }

            public void OnEndDrag(PointerEventData eventData)
            {
                // Folds the drag offset into _scrollPos; any overshoot is clamped on the next
                // Calc.
                Sb._x.OnRelease();
                Sb._y.OnRelease();
            }
        }

        private class ScrollProcessor
        {
            /// <summary>
            /// While true, Calc returns a clamped position but does not store it, so _scrollPos
            /// plus the pending _dTouch remains the raw drag position.
            /// </summary>
            private bool _touched = false;
            private double _scrollPos = 0.0;
            private double _touchOrigin = 0.0;
            private double _dTouch = 0.0;
            private int _alignment = 0;

            public void OnTouch(double value)
            {
                _touched = true;
                _touchOrigin = value;
            }

            public void OnMove(double value)
            {
                _dTouch = value - _touchOrigin;
            }

            public void OnRelease()
            {
                _touched = false;
                _scrollPos += _dTouch;
                _dTouch = 0.0;
            }

            public void SetAlignment(int value)
            {
                _alignment = value;
            }

            public void SetDesiredValue(double value, double paneSize)
            {
                _scrollPos = (paneSize / 2.0) - value;
            }

            public double Calc(double paneSize, double contentSize)
            {
                // Example with pane 100 and content 300: freeSpace 200. Top-aligned clamps to
                // [-200, 0], centered to [-100, 100] and bottom-aligned to [0, 200].
                double freeSpace = contentSize - paneSize;
                if (freeSpace < 0.0)
                {
                    freeSpace = 0.0;
                }

                // Valid position bounds
                double newPosition = _scrollPos + _dTouch;
                double valid = newPosition;
                if (_alignment < 0)
                {
                    valid = Clamp(-freeSpace, 0.0, newPosition);
                }
                else if (_alignment > 0)
                {
                    valid = Clamp(0.0, freeSpace, newPosition);
                }
                else
                {
                    valid = Clamp(-freeSpace / 2.0, freeSpace / 2.0, newPosition);
                }

                if (!_touched)
                {
                    _scrollPos = valid;
                }

                // Result is the child center relative to the pane center. Top-aligned, pane 100,
                // content 300: 100 + valid spans [-100, 100]. With content 60, freeSpace is 0,
                // valid is 0 and the result is -20, so the content edge sits at -50, the same as
                // the pane edge.
                if (_alignment < 0)
                {
                    return ((contentSize - paneSize) / 2.0) + valid;
                }
                else if (_alignment > 0)
                {
                    return ((paneSize - contentSize) / 2.0) + valid;
                }

                return valid;
            }

            private double Clamp(double left, double right, double value)
            {
                return value < left ? left : value > right ? right : value;
            }
        }
    }
}
