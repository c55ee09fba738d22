/*
 * Shows an RPC error's full message in a scrollable popup; pressing Continue closes every window
 * and returns to the village view.
 */
using api;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 1591
namespace ui.layout.windows {
  public class ErrorWindow : SimplePopupBase {
    private readonly RpcError _error;

    public ErrorWindow(RpcError error) : base(true) {
      _error = error;
    }
    
    protected override XObj ContentPane() {
      return X.VDiv(U.Parent, U.Parent, null, 8, 8, 8, 16, 8, Anchor.MiddleTop)[
        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
          Txt.NormalMultiline(system.localization.L.Fixed(_error.FullErrorMessage), U.Parent)
        ],
        Btn.AlwaysGreen(system.localization.L.Btn.Continue, () => {
          // Clears the whole window stack before switching to the village, so this error popup
          // closes along with anything beneath it.
          MWindow.PopAll();
          MMain.Village();
        }, 200)
      ];
    }

    protected override system.localization.L Title() {
      return system.localization.L.OfTextUntranslated("Error");
    }

    protected override U Width() => 500;

    protected override U Height() => 600;
  }
}
