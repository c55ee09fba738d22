/*
 * Builds a closable popup from a width, height, title and content that are fixed at construction
 * and handed unchanged to SimplePopupBase's frame.
 */
using system.localization;
using ui.layout.resource;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  public class SimplePopup : SimplePopupBase {
    
    private readonly U _width;
    private readonly U _height;
    private readonly L _title;
    private readonly XObj _content;

    /// <summary>
    /// Passes true to the base constructor, which SimplePopupBase takes as canClose.
    /// </summary>
    public SimplePopup(U width, U height, L title, XObj content) : base(true) {
      _width = width;
      _height = height;
      _title = title;
      _content = content;
    }

    protected override XObj ContentPane() => _content;

    protected override L Title() => _title;

    protected override U Width() => _width;
    
    protected override U Height() => _height;

  }
}
