/*
 * Offers three flag buttons for choosing the interface language, and sizes the popup to its
 * content.
 */
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 1591
namespace ui.layout.windows.config {
  public class LanguageWindow : SimplePopupBase {
    public LanguageWindow() : base(true) {}
    
    protected override XObj ContentPane() {
      // The third flag also selects en, so two buttons lead to the same language.
      return X.Div(null, null, null, 12, 12, 12, 12, Anchor.Middle)[
        Area.Light(350)[
          X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
            X.Btn(
              "ui.settings.lang.ru",
              () => PickLanguage("ru")
            ),
            X.Btn(
              "ui.settings.lang.en",
              () => PickLanguage("en")
            ),
            X.Btn(
              "ui.settings.lang.us",
              () => PickLanguage("en")
            )
          ]
        ]
      ];
    }

    protected override system.localization.L Title() {
      return system.localization.L.Wnd.Title.Config.Lang;
    }
    
    protected override U Width() => U.Content;

    protected override U Height() => U.Content;

    private void PickLanguage(string newLanguage) {
      // Picking the language already in use does nothing. Otherwise the choice is stored first,
      // because SetLanguage takes no argument.
      if (system.storage.LocalStorage.Language.Get() != newLanguage) {
        system.storage.LocalStorage.Language.Set(newLanguage);
        system.localization.L.SetLanguage();
        // Rebuilds the village, header and footer in the new language, then reopens Config and
        // Language so the player returns to where they were.
        MMain.Village();
        MHeader.Default();
        MFooter.Navigation(NavigationKind.InVillage);
        MWindow.Config();
        MWindow.Language();
      }
    }
  }
}
