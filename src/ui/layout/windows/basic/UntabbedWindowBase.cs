/*
 * Builds a closable single-page window with a title, back and close buttons, and the subclass's
 * WindowContent shown while _depth is 0. Push stacks further pages, each visible only at its own
 * depth. Back destroys the top page, lowers the depth and then calls OnBack.
 */
using System.Collections.Generic;
using System.Linq;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  public abstract class UntabbedWindowBase : Popup {
    private XObj _content;

    protected UntabbedWindowBase() : base(true) {
    }

    protected abstract int Width();
    protected abstract int Height();

    /// <summary>
    /// Pushed pages in push order; the last one is the page currently at the top depth.
    /// </summary>
    private List<XObj> _tabStack = new List<XObj>();

    /// <summary>
    /// 0 shows WindowContent; each Push adds one, and the back button appears only above 0.
    /// </summary>
    private AVar<int> _depth = new AVar<int>(0);

    protected abstract L Title();
    protected abstract XObj WindowContent();

    /// <summary>
    /// Adds into _content, which exists only after MakeContent; at depth 0 the page gets level 1,
    /// hiding WindowContent until it is popped.
    /// </summary>
    protected void Push(
      params XObj[] content
    ) {
      var nextDepth = _depth.Get() + 1;
      var c = X.Div(U.Parent, U.Parent, _depth.Map(v => v == nextDepth), id: "[Tab]")
               .Add(content);
      _depth.Set(nextDepth);
      _content.Add(c);
      _tabStack.Add(c);
    }

    /// <summary>
    /// Runs after the top page is destroyed and the depth lowered, so an override sees the depth of
    /// the page now showing.
    /// </summary>
    protected virtual void OnBack() {
    }

    private void Pop() {
      _tabStack.Last().Destroy();
      _tabStack.RemoveAt(_tabStack.Count - 1);
      _depth.Set(_depth.Get() - 1);
      OnBack();
    }
    
    private void PopAll() {
      _tabStack.ForEach(t => t.Destroy());
      _tabStack.Clear();
      _depth.Set(0);
    }

    /// <summary>
    /// _content is assigned inside this expression, and its first child holds WindowContent; pushed
    /// pages become its siblings and share the full size.
    /// </summary>
    protected override XObj MakeContent() => 
      X.ImgSliced("ui.wnd.untabbed", null, Width(), Height(), 24, 24, 82, 26, Anchor.Middle, 1, "Window")[
        X.ImgTiledFixed("ui.wnd.stitch", 
          null,
          U.Default,
          Height() - 100,
          Anchor.LeftBottom, 
          8, 
          28
        ),
        X.ImgTiledFixed("ui.wnd.stitch", 
          null,
          U.Default,
          Height() - 100,
          Anchor.RightBottom, 
          8, 
          28
        ),
        X.DivFixed(0, 0, null, Anchor.MiddleBottom, 0, 12)[
          X.ImgTiledFixed("ui.wnd.stitch", 
            null,
            U.Default,
              Width() - 52, 
              Anchor.Middle, 0, 0, 90
            )
          ],
        X.DivFixed(0, 0, null, Anchor.MiddleTop, 0, 68)[
          X.ImgTiledFixed("ui.wnd.stitch", 
            null,
            U.Default,
              Width() - 16, 
              Anchor.Middle, 0, 0, 90
            )
          ],
        X.HDivFixed(U.Parent, 60, null, 0, 0, 0, 0, 0, Anchor.MiddleTop)[
          X.BtnFixed("ui.btn.back", () => Pop(), _depth.Map((v) => v > 0),
            null, null, null, Anchor.LeftTop, 4, 4, 1, "Back"),
          X.BtnFixed("splash.btn.close", MWindow.Pop,
            null, null, null, null, Anchor.RightTop, 4, 4, 1, "Close"),
          Txt.WindowTitle(Title())
        ],
        _content = X.Div(U.Parent, U.Parent, id: "Content")[
          X.Div(U.Parent, U.Parent, _depth.Map(d => d == 0))[
            WindowContent()
          ]
        ]
      ];
  }
}
