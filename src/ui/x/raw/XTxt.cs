/*
 * Shows a translated string through a TextMeshProUGUI component. CreateProperties maps the L
 * property to its Translation and writes it into the component as a side effect; it also ties the
 * colors to RealOpacity. MakeComponents adds and styles the component. Those mapping lambdas
 * dereference _tmpro, so they must not be evaluated before MakeComponents assigns it. The natural
 * width and height are measured from TextMeshPro's preferred sizes and converted back to layout
 * units.
 */
using system.localization;
using ui.q.raw.txt;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


namespace ui.x.raw
{
    public class XTxt : XObj
    {
        private readonly Prop<L> _text;
        private Prop<string> _realText;
        private readonly TextStyle _style;
        private readonly TextAlignmentOptions _textAlignment;
        private readonly bool _ellipsis;

        // Unity Components (after initialization only)
        private TextMeshProUGUI _tmpro;

        private Prop<double> _naturalWidth;
        private Prop<double> _naturalHeight;

        public XTxt(Prop<L> text, U width, U height, TextStyle style, TextAlignmentOptions textAlignment = TextAlignmentOptions.Capline,
            Layout layout = Layout.Block, double x = 0.0, double y = 0.0, int z = 1,
            bool ellipsis = false) :
            base(true, width, height, 0.0, 0.0, 0.0, 0.0, layout, Anchor.Middle, x, y, 1.0, 1.0, 0.0, 1.0, z,
                Anchor.Middle, "[Txt]", null)
        {
            _text = text;
            _style = style;
            _textAlignment = textAlignment;
            _ellipsis = ellipsis;
        }

        protected override bool NeedUnityObject()
        {
            return true;
        }

        protected override void CreateProperties()
        {
            // Besides producing the string, the lambda copies it into the component, because the
            // measurements below read the component's current text.
            _realText = _text.Map(l =>
            {
                var t = l.Translation;
                _tmpro.text = t;
                return t;
            });
            _realText.UpdateOn(Show);
            base.CreateProperties();

            ui.x.prop.Ext.MapAction<double>(RealOpacity, v =>
            {
                // The style's RGB values are kept and only alpha follows RealOpacity, so fades
                // apply to both the face and the outline.
                _tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) v);
                _tmpro.outlineColor = new Color(_style.OutlineColor.r, _style.OutlineColor.g, _style.OutlineColor.b,
                    (float) v);
            });
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            _tmpro = gameObject.AddComponent<TextMeshProUGUI>();
            _tmpro.font = Resources.Load<TMP_FontAsset>(_style.FontFace.Asset);
            _tmpro.fontMaterial = Resources.Load<Material>(_style.FontFace.Asset);
            // Layout units become pixels through the UI scale; for example, FontSize 20 at scale
            // 1.5 gives 30.
            _tmpro.fontSize = (float) (_style.FontSize * resolution.Ui.Scale);

            if (_style.Gradient)
            {
                _tmpro.enableVertexGradient = true;
                _tmpro.colorGradient = new VertexGradient(_style.TopColor, _style.TopColor, _style.BottomColor,
                    _style.BottomColor);
            }
            else
            {
                _tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) RealOpacity.Get());
            }

            _tmpro.alignment = _textAlignment;

            // Values of 0.1 or below count as no shadow; the same threshold applies to Outline.
            if (_style.Shadow > 0.1)
            {
                _tmpro.fontMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, _style.ShadowColor);
                // Negated, so a positive Shadow pushes the underlay downward.
                _tmpro.fontMaterial.SetFloat(ShaderUtilities.ID_UnderlayOffsetY, -(float)_style.Shadow);
                _tmpro.fontMaterial.EnableKeyword("UNDERLAY_ON");
                _tmpro.UpdateFontAsset();
            }

            if (_style.Outline > 0.1)
            {
                _tmpro.fontMaterial.EnableKeyword("OUTLINE_ON");
                _tmpro.outlineColor = _style.OutlineColor;
                _tmpro.outlineWidth = (float)_style.Outline;
                _tmpro.fontMaterial.SetFloat(ShaderUtilities.ID_FaceDilate, (float)_style.Outline);
                _tmpro.UpdateFontAsset();
            }

            if (_ellipsis)
            {
                _tmpro.overflowMode = TextOverflowModes.Ellipsis;
            }

            // Registered with each mask so the text is clipped; OnHide removes the same
            // registrations.
            foreach (var mask in Masks)
            {
                mask.AddClippable(_tmpro);
            }
        }

        protected override void OnHide()
        {
            foreach (var mask in Masks)
            {
                mask.RemoveClippable(_tmpro);
            }
        }

        protected override Prop<double> GetNaturalWidth()
        {
            // Recomputed whenever the translated text changes, with pixels divided back into
            // layout units.
            return _realText.Map(v => _tmpro.preferredWidth / resolution.Ui.Scale);
        }

        protected override Prop<double> GetNaturalHeight()
        {
            return RealW.Map(v =>
            {
                // The rect is set to the real width (height 0) before preferredHeight is read, so
                // wrapping is measured at that width; for example, RealW 200 at scale 2 gives 400
                // px, and a preferred height of 60 becomes 30.
                _tmpro.rectTransform.sizeDelta = new Vector2((float) (v * resolution.Ui.Scale), 0f);
                return _tmpro.preferredHeight / resolution.Ui.Scale;
            });
        }
    }
}
