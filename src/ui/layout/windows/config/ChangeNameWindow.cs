/*
 * Lets the player edit their name with the touch keyboard and pay a configured cost to save it on
 * the server. Building the content records the current name, opens the keyboard and subscribes
 * KeyboardTick to Ticker, which writes valid finished input into the shared GameState.Name. Save
 * is enabled only while the player can afford the first cost item and the name differs from the
 * recorded one. OnClose unsubscribes and restores the recorded name, discarding unsaved edits.
 */
using api;
using library.root;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.scene;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;

#pragma warning disable 1591
namespace ui.layout.windows.config {
  public class ChangeNameWindow : SimplePopupBase {
    private TouchScreenKeyboard _keyboard;
    /// <summary>
    /// Holds the name from when the window opened or was last saved; the Save condition compares
    /// against it and OnClose restores it.
    /// </summary>
    private string _originalName = string.Empty;
    
    public ChangeNameWindow() : base(true) {}

    protected override XObj ContentPane() {
      _originalName = state.GameState.Name.Get();
      _keyboard = TouchScreenKeyboard.Open(state.GameState.Name.Get());
      Ticker.OnTick += KeyboardTick;
      // Only the first entry of ChangeNameCost is checked and charged here.
      CostItem costItem = state.GameState.LibSettings.ChangeNameCost[0];

      return X.VDiv(U.Parent, null, null, 12, 12, 12, 12)[
        Txt.Accent(system.localization.L.Wnd.Config.Entername),
        WinBlock.Spacer(8),
        Btn.ClickableLightArea(state.GameState.Name.Map(system.localization.L.Fixed), U.Parent, 36, () => {
          _keyboard = TouchScreenKeyboard.Open(state.GameState.Name.Get());
        }),
        WinBlock.Spacer(12),
        Btn.GreenWithCost(
          system.localization.L.Btn.Save,
          AFunc<bool>.Of(
            state.GameState.Name, 
            state.GameState.OfTypeId(costItem.TypeId).NumValue,
            (name, resource) => resource >= costItem.Amount && name != _originalName
          ), 
          () => {
            MOverlay.Spinner();
            R.ChangeName(state.GameState.Name.Get(),
            delegate (global::utils.SimpleJSON.JSONNode response) {
              MOverlay.Unspinner();
              // Records the saved name so the restore in OnClose keeps it rather than reverting.
              _originalName = state.GameState.Name.Get();
              MWindow.Pop();
              MWindow.Notify(system.localization.L.Notify.Name.Title, system.localization.L.Notify.Name.Changed);
            },
            delegate (RpcError error) {
              MOverlay.Unspinner();
              MWindow.RpcError(error);
            });
          }, 
          () => {
            // Only a type 2 cost larger than the current balance opens the no-rubies window; any
            // other case is just logged.
            if (costItem.TypeId == 2 && costItem.Amount > state.GameState.OfTypeId(costItem.TypeId).NumValue.Get()) {
              MWindow.NoRubies();

            } else {
              Debug.Log("Unknown resource");
            }
          },
          state.GameState.OfTypeId(costItem.TypeId),
          costItem.Amount,
          260
        )
      ];
    }

    protected override void OnClose() {
      Ticker.OnTick -= KeyboardTick;
      state.GameState.Name.Set(_originalName);
    }

    private void KeyboardTick () {
      if (_keyboard != null && _keyboard.status == TouchScreenKeyboard.Status.Done) {
        if (NameAreAllowed(_keyboard.text)) {
          state.GameState.Name.Set(_keyboard.text);
        } else {
          MWindow.Notify(system.localization.L.Notify.Name.Title, system.localization.L.Notify.Name.Error);
        }
        Debug.Log("Input text: " + _keyboard.text);
        // Clearing the field stops later ticks from handling the same finished input again until
        // the keyboard is reopened.
        _keyboard = null;
      }
    }

    private static bool NameAreAllowed(string text) {
      library.settings.nameValidate.NameValidate validate = state.GameState.LibSettings.NameValidate;

      Debug.Log("validateCharacters: " + validate.AllowedCharacters);

      // Builds a negated character class, so any character outside AllowedCharacters, compared
      // case-insensitively, rejects the name; e.g. with "a-z", "Bob" passes but "Bob1" fails.
      System.Text.RegularExpressions.Regex regexItem = new System.Text.RegularExpressions.Regex("[^" + validate.AllowedCharacters + "]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
      if (regexItem.IsMatch(text)) {
        return false;
      }

      // Both length bounds are inclusive.
      if (text.Length > validate.MaxLength || text.Length < validate.MinLength) {
        return false;
      }

      return true;
    }

    protected override system.localization.L Title() {
      return system.localization.L.Wnd.Title.Config.Name;
    }

    protected override U Width() {
      return 480;
    }

    protected override U Height() {
      return 244;
    }

  }
}
