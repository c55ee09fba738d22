/*
 * Builds the settings window. Its rows are the current name with a button that opens the
 * name-change window, a language button with the current flag, a Facebook login button, a support
 * button, the user id, and informational texts. The name label and the flag are built by mapping
 * GameState.Name and LocalStorage.Language rather than from values read once. Other buttons open
 * further windows through MWindow.
 */
using api;
using library.root;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

#pragma warning disable 1591
namespace ui.layout.windows.config {
  public class ConfigWindow : UntabbedWindowBase {

    public ConfigWindow() {}

    /// <summary>
    /// Width and height are plain ints here, unlike the U values the popup windows return.
    /// </summary>
    protected override int Width() {
      return 704;
    }

    protected override int Height() {
      return 514;
    }

    protected override system.localization.L Title() {
      return system.localization.L.Wnd.Title.Config.Main;
    }

    protected override XObj WindowContent () {
      return X.VDiv(U.Parent, null, null, 12, 12, 0, 0, 0, Anchor.Middle)[
        Area.Light()[
          X.HDiv(U.Parent, null, null, 0,0,0,0, 0)[
            Txt.Accent(system.localization.L.Wnd.Config.Name),
            WinBlock.Spacer(12),
            Txt.AccentLeft(state.GameState.Name.Map(system.localization.L.Fixed)),
            Btn.AlwaysGreen(system.localization.L.Btn.Change, MWindow.ChangeName, 152)
          ]
        ],
        
        WinBlock.Spacer(12),
        
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
          Area.Light()[
            X.HDiv(U.Parent, null, null, 0,0,0,0, 12)[
              Btn.AlwaysGreen(system.localization.L.Btn.Language, MWindow.Language, U.Parent),
              X.Img(system.storage.LocalStorage.Language.Map(v => {
                // Maps the stored language code to a flag image key; only ru, en and es are
                // handled, and any other stored value throws InvalidOperationException when the
                // mapping runs.
                switch (v) {
                  case "ru":
                    return "ui.settings.lang.ru";
                  case "en":
                    return "ui.settings.lang.en";
                  case "es":
                    return "ui.settings.lang.es";
                  default:
                    throw new System.InvalidOperationException("Unknown language " + v);
                }
              }))
            ]
          ],
          Area.Light()[
            X.HDiv(U.Parent, null, null, 0,0,0,0, 12)[
              X.HDiv(U.Parent, null, null, 0,0,0,0, 12)[
                Btn.AlwaysGreen(system.localization.L.Btn.Facebook, 
                  () => {
                    // Starts the Facebook login; its result is not handled in this window.
                    system.fb.FacebookInternal.Login();
                  }, 
                  U.Parent
                ),
                X.Img("ui.settings.facebook")
              ]
            ]
          ]
        ],
        
        WinBlock.Spacer(12),
        
        Btn.AlwaysGreen(system.localization.L.Btn.Support, () => {}, 224),
        
        WinBlock.Spacer(4),

        X.HDiv(U.Parent, null, null, 0,0,0,0, 4)[
          Txt.Accent(system.localization.L.Wnd.Config.Id),
          Txt.Accent(system.localization.L.Fixed(system.storage.LocalStorage.UserId))
        ],
        WinBlock.Spacer(4),
        Txt.Accent(system.localization.L.Wnd.Config.Useragreement),
        WinBlock.Spacer(4),
        Txt.Accent(system.localization.L.Wnd.Config.Privacypolicy),
        WinBlock.Spacer(4),
        Txt.Accent(system.localization.L.Wnd.Config.Infolink)
      ];
    }
  }
}
