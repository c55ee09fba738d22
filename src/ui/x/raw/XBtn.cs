/*
 * Clickable image: a Button subclass is added to the image's GameObject, its interactable flag
 * follows the enabled prop, and each click runs a one-shot interceptor and then the handler. With
 * animate set, the button eases its scale up while pressed and back on release, one step per
 * Ticker tick.
 */
using System;
using ui.assets;
using ui.q.types;
using ui.scene;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.raw {
	public class XBtn : XImg {
		private class BtnEx : UnityEngine.UI.Button {
			private XBtn _x;
			/// <summary>
			/// Scale in thousandths; 1000 is normal size.
			/// </summary>
			private int _scale = 1000;
			private int _targetScale = 1000;
			
			public BtnEx() {}

			public void SetXBtn(XBtn x) {
				_x = x;
				Ticker.OnTick += Tick;
			}
			
			private void Tick() {
				if (_scale != _targetScale) {
					// Steps of 60 reach 1120 from 1000 in two ticks and return the same way, since
					// 120 is exactly two steps.
					_scale += _scale < _targetScale ? 60 : -60;
					_x.ScaleX.Set(_scale * 0.001);
					_x.ScaleY.Set(_scale * 0.001);
				}
			}
			
			/// <summary>
			/// Neither pointer override calls Selectable's, while clicks still reach onClick
			/// through Button's click handling; without SetXBtn, _x is null and the target never
			/// changes.
			/// </summary>
			public override void OnPointerDown(PointerEventData eventData) {
				if (_x != null) {
					_targetScale = 1120;
				}
			}
			
			public override void OnPointerUp(PointerEventData eventData) {
				if (_x != null) {
					_targetScale = 1000;
				}
			}

			protected override void OnDestroy() {
				if (_x != null) {
					Ticker.OnTick -= Tick;
				}
			}
		}
		
		private readonly UnityAction _handler;
		private readonly Prop<bool> _enabled;
		private readonly bool _animate;

		private string _tag;
		
		private BtnEx _btn;
		private System.Action _interceptor;

		public XBtn(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB, Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle,
			double opacity, int z, Anchor alignment, string id, Prop<string> assetKey, ImageMode mode, UnityAction handler, Prop<bool> enabled, bool animate)
			: base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, assetKey, mode) {
			_handler = handler;
			_enabled = enabled;
			_animate = animate;
		}

		private void Handle() {
			if (_interceptor != null) {
				_interceptor();
				// Cleared after use, so each Intercept call affects one click.
				_interceptor = null;
			}
			if (_handler != null) {
				_handler();
			}
		}
		
		protected override void MakeComponents(GameObject gameObject) {
			base.MakeComponents(gameObject);
			_btn = gameObject.AddComponent<BtnEx>();
			if (_animate) {
				_btn.SetXBtn(this);
			}
			_btn.transition = Selectable.Transition.None;

            // interactable follows the enabled prop, updated only while shown.
            _enabled.MapAction((bool v) => _btn.interactable = v).UpdateOn(Show);
            
            _btn.onClick.AddListener(Handle);
			// SetTag must be called before the components are made for the tag to be registered
			// here.
			if (_tag != null) {
				tutor.tag.TagStorage.Create(this, _tag); 
			}
		}

		public void SetTag(string tag) {
			_tag = tag;
		}

		public void Intercept(System.Action interceptor) {
			_interceptor = interceptor;
		}

		protected override void OnDestroy() {
			if (_tag != null) {
				tutor.tag.TagStorage.Destroy(_tag);
			}
		}
	}
}
