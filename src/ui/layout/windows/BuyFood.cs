/*
 * Builds the food purchase window, which shows the food item's stock against its capacity, a
 * countdown while below capacity, one row per purchase lot from settings and the current ruby
 * balance. Labels that show food or ruby values are built from mapped props, so they follow later
 * value changes without the window being rebuilt. Each lot's button checks the ruby balance when
 * clicked and then sends the purchase through RpcLock or opens the no-rubies window.
 */
using library.settings.foodBuyCost.foodBuyCostLots;
using state.assetkey;
using state.items;
using system.localization;
using ui.layout.windows.basic;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {

  public class BuyFood : UntabbedWindowBase {

    public BuyFood() {}

    protected override int Width() => 552;
    protected override int Height() => 568;

    protected override L Title() => L.Wnd.Title.Food;

    protected override XObj WindowContent() {
      var ruby = state.GameState.OfTypeId(2);
      var food = state.GameState.OfTypeId<SRefillable>(33);

      var list = X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle);
      foreach(FoodBuyLot lot in state.GameState.LibSettings.FoodBuyCost.Lots) {
        // Lots with no cost, or whose first cost entry has a type id other than the one read into
        // ruby, are skipped; only that first entry's amount is used as the price.
        if(lot.Cost.Count == 0 || lot.Cost[0].TypeId != 2) continue;
        var rubyCost = lot.Cost[0].Amount;

        list.Add(Area.Light()
            ._(X.HDiv(U.Parent, U.Content)
                ._(Txt.AccentLeft(L.Wnd.Food.Amount(lot.FoodAmount)))
                ._(Btn.GreenWithCost(L.Btn.Food.Buy, true, () => {
                  // The balance is read when the button is pressed, not when the window is built,
                  // and each closure keeps its own lot and rubyCost from this iteration.
                  if(ruby.NumValue.Get() >= rubyCost) {
                    ui.rpc.RpcLock.BuyFood(lot.FoodAmount);
                  } else {
                    ui.managers.MWindow.NoRubies();
                  }
                }, null, ruby, rubyCost, 240))));
      }

      // The farming row shows only while stock is below capacity and the "full" row only at or
      // above it, so exactly one of them is visible.
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 0, Anchor.Middle, 1, 1)
          ._(X.Div(U.Parent, 56, alignment: Anchor.Middle)
            ._(Txt.AccentMultilineCenter(food.NumValue.Map(v => L.Wnd.Food.Count(v, food.Capacity))))
          )
          ._(WinBlock.Spacer(8))
          ._(X.Img("ui.frame.ability")
            ._(X.Img(food.AssetKey(AssetSize.Normal))))
          ._(WinBlock.Spacer(8))
          ._(X.HDiv(null, null, food.NumValue.Map(v => v < food.Capacity), 0, 0, 0, 0, 0, Anchor.Middle)
            ._(Txt.Accent(L.Wnd.Food.Farming))
            ._(WinBlock.Spacer(12))
            ._(Txt.Accent(food.SecondsToNext.Map(v => L.Fixed(FormatTime(v))))))
          ._(X.Div(null, null, food.NumValue.Map(v => v >= food.Capacity), 0, 0, 0, 0, Anchor.Middle)
            ._(Txt.Accent(L.Wnd.Food.Full)))
          ._(WinBlock.Spacer(8))
          ._(list)
          ._(WinBlock.Spacer(8))
          ._(X.HDiv(U.Content, alignment: Anchor.Middle)
            ._(Txt.Accent(L.Wnd.Food.Resources))
            ._(WinBlock.Spacer(12))._(X.Img("res.gem.tiny"))._(WinBlock.Spacer(4))
            ._(Txt.Accent(ruby.ValueFormatted)))
      ;
    }

    /// <summary>
    /// Splits a seconds count into zero-padded hours, minutes and seconds, for example 3725 gives
    /// 01:02:05; hours are not wrapped, so 90000 gives 25:00:00.
    /// </summary>
    private string FormatTime(int time) {
      var seconds = time % 60;
      var minutes = (time / 60) % 60;
      var hours = time / 3600;
      return $"{hours:00}:{minutes:00}:{seconds:00}";
    }

  }

}
