/*
 * Builds a window that sells in-battle uses of one skill in packs of 1 or 10, priced from the
 * first entries of the core game's X1 and X10 in-battle cost lists. The window sends no request
 * itself: a successful click passes the pack size to the handler supplied by the caller. It then
 * adds the pack to a local counter and subtracts the price from the ruby value held in state, so
 * the headline, the balance label and the next balance check change at once. The counter starts at
 * zero for each window that is built.
 */
using state.assetkey;
using state.items;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.windows {

  public class BuySkill : UntabbedWindowBase {
    private readonly int _skillTypeId;
    /// <summary>
    /// Receives the number of uses bought, either 1 or 10.
    /// </summary>
    private readonly System.Action<int> _handler;

    public BuySkill(int skillTypeId, System.Action<int> handler) {
      _skillTypeId = skillTypeId;
      _handler = handler;
    }

    protected override int Width() => 552;
    protected override int Height() => 568;

    protected override L Title() => L.Wnd.Title.Inbattle;

    protected override XObj WindowContent() {
      // Counts only what was bought in this window and switches the headline between the "no
      // resources" text at zero and the count text above zero.
      var count = new AVar<int>(0);
      var skill = state.GameState.OfTypeId<SSkill>(_skillTypeId);
      // Expects at least one entry in each cost list and reads only the amount of the first.
      var costx1 = state.GameState.LibSettings.Coregame.InBattleCost.X1[0].Amount;
      var costx10 = state.GameState.LibSettings.Coregame.InBattleCost.X10[0].Amount;
      var ruby = state.GameState.OfTypeId(2);

      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 0, Anchor.Middle, 1, 1)
      ._(X.Div(U.Parent, 56, count.Map(v => v == 0), 0, 0, 0, 0, Anchor.Middle)
          ._(Txt.AccentMultilineCenter(L.Wnd.Inbattle.Nores))
      )
      ._(X.Div(U.Parent, 56, count.Map(v => v > 0), 0, 0, 0, 0, Anchor.Middle)
          ._(Txt.AccentMultilineCenter(count.Map(v => L.Wnd.Inbattle.Count(v))))
      )
      ._(WinBlock.Spacer(8))
      ._(X.Img("ui.frame.ability")
          ._(X.Img(skill.AssetKey(AssetSize.Normal))))
      ._(WinBlock.Spacer(8))
      ._(Txt.Accent(skill.Name()))
      ._(WinBlock.Spacer(8))
      ._(Area.Light()
          ._(X.HDiv(U.Parent, U.Content)
              ._(Txt.AccentLeft(L.Wnd.Inbattle.Count(1)))
              ._(Btn.GreenWithCost(L.Btn.Inbattle.Buy, true, () => {
                  // The balance is deducted locally after the handler runs, so repeated clicks see
                  // the reduced value: with 25 rubies and a price of 10, two clicks succeed (25,
                  // 15, 5) and the third opens the no-rubies window.
                  if(ruby.NumValue.Get() >= costx1) {
                      _handler(1);
                      count.Set(count.Get()+1);
                      ruby.NumValue.Set(ruby.NumValue.Get() - costx1);
                  } else ui.managers.MWindow.NoRubies();
              }, null, ruby, costx1, 220)))
      )
      ._(WinBlock.Spacer(12))
      ._(Area.Light()
          ._(X.HDiv(U.Parent, U.Content)
              ._(Txt.AccentLeft(L.Wnd.Inbattle.Count(10)))
              ._(Btn.GreenWithCost(L.Btn.Inbattle.Buy, true, () => {
                  // Same sequence as the single purchase, with the pack size and price for ten.
                  if(ruby.NumValue.Get() >= costx10) {
                      _handler(10);
                      count.Set(count.Get()+10);
                      ruby.NumValue.Set(ruby.NumValue.Get() - costx10);
                  } else ui.managers.MWindow.NoRubies();
              }, null, ruby, costx10, 220)))
      )
      ._(WinBlock.Spacer(8))
      ._(X.HDiv(U.Content, alignment: Anchor.Middle)
          ._(Txt.Accent(L.Wnd.Inbattle.Resources))
          ._(WinBlock.Spacer(12))._(X.Img("res.gem.tiny"))._(WinBlock.Spacer(4))
          ._(Txt.Accent(ruby.ValueFormatted)))
      ;
    }
  }
}
