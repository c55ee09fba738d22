/*
 * Builds a popup with a back-and-close header, a row of tab buttons and a content area.
 * MakeContent creates this tree first and only then calls MakeTabs, where subclasses call AddTab
 * to fill the tab row and content area it created. Visibility rests on two shared values. _tabIx
 * picks the tab, and a tab's page shows only when _depth is 0 and the index matches. Push stacks
 * extra pages over the current tab, each visible only at its own depth. Back removes the top one,
 * and choosing a different tab destroys them all.
 */
using System.Collections.Generic;
using System.Linq;
using system.localization;
using tutor.tag;
using UnityEngine.Events;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  /** 
   * Represents window composed of tabs
   */
  public abstract class TabbedWindow : Popup {
    /// <summary>
    /// 0 shows the selected tab's own page; each Push raises it by one and each Pop lowers it.
    /// </summary>
    private readonly AVar<int> _depth = new AVar<int>(0);

    /// <summary>
    /// Reactive selected index read by the pages and tab buttons; _tabIndex is its plain copy used
    /// to skip repeated selection.
    /// </summary>
    private readonly AVar<int> _tabIx = new AVar<int>(0);
    private readonly List<Tab> _tabs = new List<Tab>();

    private readonly U _tabWidth;

    /// <summary>
    /// Pushed pages in push order; the last entry is the one at the current depth.
    /// </summary>
    private readonly List<XObj> _tabStack = new List<XObj>();

    private XObj _content;

    private XObj _tabContainer;

    /// <summary>
    /// Starts at -1 rather than 0, so the first assignment, even of index 0, still runs the setter
    /// body.
    /// </summary>
    private int _tabIndex = -1;

    protected TabbedWindow(bool canClose) : base(canClose) {
    }

    protected abstract double TabWidth();

    protected abstract int Width();
    protected abstract int Height();

    protected abstract L Title();

    /// <summary>
    /// Selecting the already active index does nothing; any other index updates both copies and
    /// destroys the pushed pages, returning depth to 0 so the new tab's root page shows.
    /// </summary>
    protected int TabIndex {
      set {
        if (_tabIndex == value) {
          return;
        }

        _tabIx.Set(value);
        _tabIndex = value;
        PopAll();
      }
    }

    protected List<Tab> Tabs => _tabs;

    /// <summary>
    /// With depth 1, the new page is bound to depth 2 and depth is set to 2, so it shows and the
    /// page below hides, because each page tests for equality with its own level.
    /// </summary>
    protected void Push(params XObj[] content) {
      var nextDepth = _depth.Get() + 1;
      var c = X.Div(U.Parent, U.Parent, _depth.Map(v => v == nextDepth), id: "[Tab]")
               .Add(content);
      _depth.Set(nextDepth);
      _content.Add(c);
      _tabStack.Add(c);
    }

    protected abstract void MakeTabs();

    /// <summary>
    /// The index is the tab count before adding, so tabs are numbered 0, 1, 2 in call order. The
    /// page shows only at depth 0 with that index selected, and the button selects the tab through
    /// the TabIndex setter. It needs _content and _tabContainer, which exist only once MakeContent
    /// has built the tree.
    /// </summary>
    protected void AddTab(L title, Prop<bool> enabled, params XObj[] content) {
      var ix = _tabs.Count;
      var c = X.Div(
                 U.Parent,
                 U.Parent,
                 AFunc<bool>.Of<int, int>(_depth, _tabIx, (d, x) => d == 0 && x == ix),
                 id: "[Tab] " + title
               )
               .Add(content);
      _content.Add(c);
      var tab = new Tab(
        _tabIx.Map(v => v == ix),
        title,
        enabled,
        () => TabIndex = ix,
        TabWidth()
      );
      _tabContainer.Add(tab.Root);
      _tabs.Add(tab);
    }

    protected sealed override XObj MakeContent() {
      var window = X.ImgSliced("ui.wnd.tabbed", null, Width(), Height(), 0, 0, 0, 0, Anchor.Middle, 1, "Window")[
        X.ImgTiledFixed("ui.wnd.stitch", null, U.Default, Height() - 90, ui.q.types.Anchor.LeftBottom, 8, 28),
        X.ImgTiledFixed("ui.wnd.stitch", null, U.Default, Height() - 90, ui.q.types.Anchor.RightBottom, 8, 28),
        X.DivFixed(0, 0, null, Anchor.MiddleBottom, 0, 12)[
          X.ImgTiledFixed("ui.wnd.stitch", null, U.Default, Width() - 52, Anchor.Middle, 0, 0, 90)
        ],
        X.VDiv(width: U.Parent, height: U.Parent)[
          X.HDiv(U.Parent, 60, null, 0, 0, 0, 6, 0, Anchor.Middle, 1, "header")[
            X.BtnFixed(
              "ui.btn.back",
              () => Pop(),
              _depth.Map(v => v > 0),
              null, null, null,
              Anchor.LeftMiddle, 4, 0
            ),
            Txt.WindowTitle(Title()),
            X.BtnFixed("splash.btn.close", MWindow.Pop, null, null, null, null, Anchor.RightMiddle, 4, 0)
              .Tag("close")
          ],
          WinBlock.Spacer(10),
          _tabContainer = X.HDiv(U.Parent, 58, null, 26, 0, 0, 0, 4, Anchor.LeftBottom, 1, "Tab container"),
          _content =
            X.Div(U.Parent, U.Parent, null, 24, 24, -2, 26, Anchor.Middle, 1, "Content")
        ]
      ];
      // Called after the tree is built because AddTab writes into _tabContainer and _content,
      // which are assigned inside the initializer above.
      MakeTabs();
      return window;
    }

    /// <summary>
    /// The back button that calls this is shown only while depth is above 0, which is when the
    /// stack has an entry to remove.
    /// </summary>
    private void Pop() {
      _tabStack.Last().Destroy();
      _tabStack.RemoveAt(_tabStack.Count - 1);
      _depth.Set(_depth.Get() - 1);
    }

    private void PopAll() {
      _tabStack.ForEach(t => t.Destroy());
      _tabStack.Clear();
      _depth.Set(0);
    }

    /// <summary>
    /// Each tab holds two buttons. The active one shows while active, and the inactive one shows
    /// otherwise; the inactive one runs the activator and takes the enabled state.
    /// </summary>
    protected class Tab {
      /// <summary>
      /// Bound to the max marker image on the inactive button and starts false; subclasses set it
      /// through the Tabs list.
      /// </summary>
      public readonly AVar<bool> MaxMarker = new AVar<bool>(false);
      private readonly XObj _root;

      public Tab(Prop<bool> active, L title, Prop<bool> enabled, UnityAction activator, double tabWidth) {
        _root = X.Div(null, U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop)[
          X.BtnSliced(
            "ui.wnd.tab.active", null, active, null,
            tabWidth, 58, 0, 0, 10, 0, Anchor.MiddleTop, 1, 1, 1, 1,
            "tab-active", false
          )[
            Txt.Tab(title),
            X.ImgFixed(
              id: "ui.wnd.tab.anchor",
              anchor: Anchor.Middle
            )
          ],
          X.Div(
            null,
            U.Content, active.Not(), 0, 0, 6, 0
          )[
            X.BtnSliced(
              "ui.wnd.tab.nonactive", activator, active.Not(), enabled,
              tabWidth, 44, 0, 0, 10, 0, Anchor.MiddleTop, 1, 1, 1, 1,
              "tab-inactive", false
            )[
              X.ImgFixed(
                id: "ui.marker.max",
                MaxMarker,
                null, null, 0, 0, 0, 0,
                Anchor.RightTop,
                Anchor.Middle,
                10, -2
              ),
              Txt.Tab(title)
            ]
          ]
        ];
      }

      public XObj Root => _root;
    }
  }
}
