/*
 * Animated image element. A per-tick handler turns elapsed time into a frame index held in an
 * AVar, a derived prop maps asset key and frame to a sprite, and a sink writes that sprite and its
 * pivot into a Unity Image. Width and height left at default come from the sprite's size.
 * OnDestroy unsubscribes the tick handler and destroys the sprite prop.
 */
using System;
using ui.assets;
using ui.q.types;
using ui.resolution;
using ui.scene;
using ui.x.prop;
using ui.x.support;
using UnityEngine.UI;

namespace ui.x.raw {
	public class XAni : XObj {
		private readonly AniConfig _config;
		private readonly Prop<string> _assetKey;
		private readonly int _numFrames;

		private Image _image;
		private Prop<double> _spriteW;
		private Prop<double> _spriteH;
		
		private Prop<UnityEngine.Sprite> _sprite;
		private readonly AVar<int> _frame;
		private Action _tick;

		public XAni(Prop<bool> show, AniConfig config,
			Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, 
			string id, string assetKey
		) : base(show, U.Default, U.Default, 0, 0, 0, 0,
			layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, Anchor.Middle, id
		) {
			_config = config;
			_assetKey = assetKey;
			// The frame count is read once, from the key given at construction.
			_numFrames = AssetManager.FrameCount(assetKey);
			_frame = new AVar<int>();
		}

		protected override bool NeedUnityObject() {
			return true;
		}

		protected override void MakeComponents(UnityEngine.GameObject gameObject) {
			_image = gameObject.AddComponent<Image>();
			_image.type = Image.Type.Simple;
		}

		protected override void OnDestroy() {
			Ticker.OnTick -= _tick;
			_sprite?.Destroy();
		}

		protected override void CreateProperties() {
			double start = UnityEngine.Time.time + _config.Delay;

			// handler starts as null so the delegate can refer to itself to unsubscribe; _tick
			// keeps it for OnDestroy.
			Action handler = null;
			handler = delegate {
				double t = UnityEngine.Time.time - start;
				if (t < 0) {
					// Frame -1 before the delay ends makes the sprite null.
					_frame.Set(-1);
					return;
				}
				
				// Example: Fps 12 with 0.5 s elapsed gives frame 6; in Infinite mode with 4
				// frames, frame 9 wraps to 1.
				int frameIx = (int)(t * _config.Fps);
				if (_config.Mode == AniMode.Infinite) {
					_frame.Set(frameIx % _numFrames);
				} else {
					// Past the last frame the handler unsubscribes and the last frame set stays
					// shown; Destroy mode also removes the element.
					if (frameIx >= _numFrames) {
						Ticker.OnTick -= handler;
						if (_config.Mode == AniMode.Destroy) {
							Destroy();
						}
					} else {
						_frame.Set(frameIx);
					}
				}
			};
			Ticker.OnTick += handler;
			_tick = handler;
			
			_sprite = AFunc<UnityEngine.Sprite>.Of(_assetKey, _frame, delegate(string input, int ix) {
				if (String.IsNullOrEmpty(input) || ix < 0) {
					return null;
				}
				UnityEngine.Sprite sprite = AssetManager.GetSpriteIndexed(input, ix);
				if (sprite == null) {
					UnityEngine.Debug.LogError("Sprite " + input + "["+ix + "] not found!");
				}
				return sprite;
			});
			// The sprite is recomputed only while Show is true.
			_sprite.UpdateOn(Show);

			if (Width.IsDefault()) {
				// Sprite pixels divided by Ui.Scale; a null sprite gives size 0.
				_spriteW = _sprite.Map(s => s == null ? 0d : s.rect.width / Ui.Scale);
			}
			if (Height.IsDefault()) {
				_spriteH = _sprite.Map(s => s == null ? 0d : s.rect.height / Ui.Scale);
			}
			_sprite.MapAction(delegate(UnityEngine.Sprite s) {
				_image.sprite = s;
				if (s != null) {
					if (Transform == null) {
						throw new InvalidOperationException("Transform is null");
					}
					// The sprite pivot is in pixels; dividing by the rect size normalizes it, e.g.
					// (16, 8) in a 32 by 16 rect gives (0.5, 0.5).
					Transform.pivot = new UnityEngine.Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height); 
				}
			});
			
			// Runs after the natural-size props have been created.
			base.CreateProperties();
		}
		
		/// <summary>
		/// Null when an explicit width was given.
		/// </summary>
		protected override Prop<double> GetNaturalWidth() {
			return _spriteW;
		}

		protected override Prop<double> GetNaturalHeight() {
			return _spriteH;
		}
	}
}
