/*
 * Clips its subtree with a Unity RectMask2D that is added when the element's GameObject is
 * created. Clippables register through AddClippable and are kept in a list, so those added before
 * the component exists are handed to the RectMask2D when MakeComponents runs.
 */
using System.Collections.Generic;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;

namespace ui.x.raw {
    public class XMask : XObj {
        private RectMask2D _mask;
        private bool _active;
        /// <summary>
        /// Every registered clippable, whether or not the RectMask2D is currently live.
        /// </summary>
        private readonly List<IClippable> _clippables = new List<IClippable>();

        public XMask(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle,
            double opacity, int z, Anchor alignment, string id, XObj dlg = null) : base(show, width, height, padL,
            padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id) {
            // With a delegate, objects added to this mask are redirected there by AddInternal.
            if (dlg != null) XDelegate = dlg;
        }


        protected override bool NeedUnityObject() {
            return true;
        }

        protected override void MakeComponents(GameObject gameObject) {
            _mask = gameObject.AddComponent<RectMask2D>();
            _active = true;
            foreach (var clippable in _clippables) {
                _mask.AddClippable(clippable);
            }
        }

        protected override void OnHide() {
            // After hide the RectMask2D goes with the GameObject, so later adds and removes only
            // update the list until the next MakeComponents.
            _active = false;
        }

        public void AddClippable(IClippable child) {
            _clippables.Add(child);
            if (_active) {
                _mask.AddClippable(child);
            }
        }

        public void RemoveClippable(IClippable child) {
            _clippables.Remove(child);
            if (_active) {
                _mask.RemoveClippable(child);
            }
        }
    }
}
