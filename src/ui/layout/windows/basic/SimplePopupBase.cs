/*
 * Frames popup content in a sliced window with a 60-high title strip and a close button that pops
 * the top window. Subclasses supply only the title, size and content pane.
 */
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  public abstract class SimplePopupBase : Popup {
    
    protected SimplePopupBase(bool canClose) : base(canClose) {
      
    }

    protected abstract XObj ContentPane();

    protected abstract L Title();

    protected abstract U Width();
    
    protected abstract U Height();

    /// <summary>
    /// Sealed, so every subclass gets this frame; the inner div sizes to its content on each axis
    /// where the window does, and fills the window otherwise.
    /// </summary>
    protected sealed override XObj MakeContent(
    ) => X.ImgSliced("splash.wnd.simple", null, Width(), Height(), 14, 14, 62, 16)[
      X.DivFixed(U.Parent, 60, null, Anchor.MiddleTop)[Txt.WindowTitle(Title())],
      X.BtnFixed("splash.btn.close", MWindow.Pop, null, null, null, null, Anchor.RightTop, 4, 4),
      X.Div(Width().IsContent() ? U.Content : U.Parent, Height().IsContent() ? U.Content : U.Parent)[
        ContentPane()
      ]
    ];
    
  }
}
