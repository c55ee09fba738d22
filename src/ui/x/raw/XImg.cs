/*
 * Shows a single UnityEngine.UI.Image whose sprite is looked up through AssetManager from an asset
 * key property. CreateProperties maps the key to a Sprite property. That property sets the image's
 * sprite and its RectTransform pivot, and, when no explicit width or height was given, supplies
 * the natural size the base layout reads through GetNaturalWidth and GetNaturalHeight. The Image
 * component exists only while the base class keeps a GameObject for the shown element, and it is
 * registered with, and later removed from, every mask in the inherited Masks list.
 */
using System;
using ui.assets;
using ui.q.types;
using ui.resolution;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace ui.x.raw {
    public class XImg : XObj {
        /// <summary>
        /// Counter for generated ids: each XImg built without an id takes the next value, so the
        /// first becomes "[XImg0]" and the next "[XImg1]".
        /// </summary>
        private static int _id;

        private readonly Prop<string> _assetKey;
        private readonly ImageMode _mode;

        /// <summary>
        /// Created in MakeComponents, so it is null until the element is first shown.
        /// </summary>
        private Image _image;

        /// <summary>
        /// Natural size in layout units, set only when the matching dimension is default and read
        /// by the base layout through GetNaturalWidth and GetNaturalHeight.
        /// </summary>
        private Prop<double> _spriteW;
        private Prop<double> _spriteH;
        private Prop<Sprite> _sprite;

        public XImg(
            Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle,
            double opacity, int z, Anchor alignment,
            string id, Prop<string> assetKey, ImageMode mode
        ) : base(
            show, width, height, padL, padR, padT, padB,
            layout, anchor, x, y, scaleX, scaleY, angle,
            opacity, z, alignment, id ?? nextId()
        ) {
            _assetKey = assetKey;
            _mode = mode;
        }

        private static string nextId() {
            var id = _id++;
            return "[XImg" + id + "]";
        }

        protected override bool NeedUnityObject() {
            return true;
        }

        protected override void MakeComponents(GameObject gameObject) {
            _image = gameObject.AddComponent<Image>();
            _image.type = ToImageType(_mode);

            // Masks recorded before the GameObject existed are registered here; masks added later
            // arrive through AddMask from MaskWith.
            AddMask();
        }

        /// <summary>
        /// The image goes away with the GameObject on hide, so it is first unregistered from each
        /// mask.
        /// </summary>
        protected override void OnHide() {
            foreach (var mask in Masks) {
                mask.RemoveClippable(_image);
            }
        }

        protected override void AddMask() {
            foreach (var mask in Masks) {
                mask.AddClippable(_image);
            }
        }

        protected override void OnDestroy() {
            _sprite?.Destroy();
        }

        /// <summary>
        /// Runs before base.CreateProperties because the base layout calls GetNaturalWidth and
        /// GetNaturalHeight there and needs _spriteW and _spriteH ready.
        /// </summary>
        protected override void CreateProperties() {
            _sprite = _assetKey.Map<Sprite, string>(input => {
                // A null or empty key means no sprite; a missing asset is logged and also yields
                // null, which clears the image.
                if (string.IsNullOrEmpty(input)) {
                    return null;
                }
                Sprite spr = AssetManager.GetSprite(input);
                if (spr == null) {
                    Debug.LogError("Sprite " + input + " not found!");
                }
                return spr;
            });
            _sprite.UpdateOn(Show);

            if (Width.IsDefault()) {
                // Pixel size divided by Ui.Scale gives layout units, and the base multiplies
                // sizeDelta by Ui.Scale again: a 200 px wide sprite at scale 2 becomes 100 units
                // and then a 200 px sizeDelta. A null sprite gives 0.
                _spriteW = _sprite.Map(s => s == null ? 0 : s.rect.width / Ui.Scale);
            }

            if (Height.IsDefault()) {
                _spriteH = _sprite.Map(s => s == null ? 0 : s.rect.height / Ui.Scale);
            }


            _sprite.MapAction(s => {
                // The image exists only while shown, so a change that arrives without it is logged
                // and dropped.
                if (_image == null) {
                    Debug.Log("Image is null?? " + _assetKey.Get());
                    return;
                }
                _image.sprite = s;

                if (s != null && Transform == null) {
                    throw new InvalidOperationException("Transform is null");
                }
                if (s != null) {
                    // Converts the sprite's pixel pivot into the normalized pivot that
                    // RectTransform expects: a pivot of (50, 25) in a 100 by 50 rect gives (0.5,
                    // 0.5).
                    Transform.pivot = new Vector2(s.pivot.x / s.rect.width, s.pivot.y / s.rect.height);
                }
            });

            base.CreateProperties();
        }

        protected override Prop<double> GetNaturalWidth() {
            return _spriteW;
        }

        protected override Prop<double> GetNaturalHeight() {
            return _spriteH;
        }

        private static Image.Type ToImageType(ImageMode mode) {
            switch (mode) {
                case ImageMode.Simple: return Image.Type.Simple;
                case ImageMode.Sliced: return Image.Type.Sliced;
                case ImageMode.Tiled: return Image.Type.Tiled;
                case ImageMode.Filled: return Image.Type.Filled;
                // Any mode outside the four handled values throws.
                default: throw new ArgumentOutOfRangeException("mode", mode, null);
            }
        }
    }
}
