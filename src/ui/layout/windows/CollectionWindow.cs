/*
 * Builds a tabbed window for one collection, with an Info tab and an Upgrade tab that both begin
 * with the same header showing its image, level and description. The Info tab lists the current
 * bonuses and has a button that switches to the Upgrade tab, which is enabled only while the
 * collection is below its maximum level. The Upgrade tab lists the next-level bonuses and the
 * required items other than gold, each with its held and needed amounts. The next-level cost is
 * split by the gold type id: gold becomes the price on the upgrade button and every other entry
 * becomes a requirement slot. The upgrade is sent through RpcLock, and its callback marks the
 * Upgrade tab and returns to Info once the level reaches the maximum.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.assetkey;
using state.items;
using state.reject;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using system.localization;
using UnityEngine.Events;
using utils.lang;

namespace ui.layout.windows {

  public class CollectionWindow : TabbedWindow {

    private readonly SCollection _collection;

    public CollectionWindow(SCollection collection, int activeTab = 0) : base(true) {
      _collection = collection;
      // A value of zero leaves the tab that the base class selects.
      if(activeTab != 0) TabIndex = activeTab;
    }

    protected override double TabWidth() => 248;

    protected override int Width() => 552;
    protected override int Height() => 842;

    protected override L Title() => _collection.Name();

    /// <summary>
    /// The order of AddTab calls sets the tab indexes, so Tabs[1] and TabIndex = 1 elsewhere refer
    /// to the Upgrade tab added second. The max marker is set here for a collection already at
    /// maximum and by the upgrade callback when it reaches maximum.
    /// </summary>
    protected override void MakeTabs() {
      AddTab(L.Tab.Info, true, InfoTab());
      AddTab(L.Tab.Upgrade, _collection.LevelInfo.IsMaxLevel.Not(), UpgradeTab());
      if(_collection.LevelInfo.IsMaxLevel.Get()) Tabs[1].MaxMarker.Set(true);
    }

    private XObj InfoTab() {
      return X.VDiv(U.Parent, U.Content, null, 12, 12, 12, 12)
          ._(GeneralCollectionInfo())
          ._(CurrentBonuses())
          ._(X.Div(U.Parent, 166)
              ._(Txt.NormalMultilineCenter(_collection.LevelInfo.IsMaxLevel.Map(max => max ? L.Wnd.Collection.Maxlevel : L.Wnd.Collection.Do.Upgrade(_collection.Name().Translation)))))
          ._(WinBlock.Spacer(12))
          ._(Btn.Green(L.Btn.Improve, _collection.LevelInfo.IsMaxLevel.Not(), () => {
            // Selects the Upgrade tab by its index.
            TabIndex = 1;
          }, 160, tag: "col_tab_upgrade"))
      ;
    }

    private XObj UpgradeTab() {
      // Picks the needed amount of the first gold entry, or 0 through FirstOrDefault when there is
      // none; for a cost of gold 500 plus three of one item, goldCost is 500 and rejectsCost holds
      // only the item entry.
      Prop<int> goldCost = _collection.LevelInfo.NextLevelCost.Map<int, List<RejectEntry>>(cost =>
          cost.Filter<RejectEntry>(el => el.Item.TypeId == PermanentId.IdGold).Select(el => el.Needed.GetSingleValue()).FirstOrDefault());

      // Keeps every non-gold entry in order; these become the requirement slots, and pressing a
      // slot opens the missing-item window for that entry.
      Prop<List<RejectEntry>> rejectsCost =
          _collection.LevelInfo.NextLevelCost.Map<List<RejectEntry>, List<RejectEntry>>(cost =>
              cost.FilterNot<RejectEntry>(el => el.Item.TypeId == PermanentId.IdGold).ToList());

      return X.VDiv(U.Parent, U.Content, null, 12, 12, 12, 12)
        ._(GeneralCollectionInfo())
        ._(BonusesAfterUpgrade())
        ._(X.VDiv(U.Parent, 166, null, 0, 0, 8, 0, 12)
          ._(Txt.Accent(L.Wnd.Collection.Upgrade.Requires))
          ._(X.ImgSliced("ui.area.light", null, U.Parent, 118, alignment: Anchor.Middle)
              ._(X.HDiv(U.Content, null, null, 0, 0, 0, 0, 32)
                  ._(rejectsCost.Repeat(costEntry => X.VDiv(64)
                      ._(X.Btn("ui.frame.small2", () => MWindow.MissingForCollection(costEntry, true))
                          ._(X.Img(costEntry.Item.AssetKey(AssetSize.Small))))
                      ._(X.HDiv(U.Content)
                          ._(Txt.Accent(costEntry.Item.ValueFormatted))
                          ._(Txt.Accent(L.Fixed("/")))
                          ._(Txt.Accent((L) costEntry.Needed.GetSingleValue()))))))))
        ._(WinBlock.Spacer(12))
        ._(Btn.GreenWithCost(L.Btn.Improve, _collection.LevelInfo.IsNextLevelRejected.Not(), () => {
          // The collection's NumValue holds its level, so when an upgrade makes it equal to
          // MaxLevel the Upgrade tab gets its max marker and the view switches to Info. The button
          // is enabled only while the next level is not rejected, and its second callback opens
          // the missing-item window for the next level's main reject.
          RpcLock.CollectionUpgrade(_collection, () => {
            if(_collection.NumValue.Get() == _collection.MaxLevel) {
              Tabs[1].MaxMarker.Set(true);
              TabIndex = 0;
            }
          });
        }, () => MWindow.MissingForCollection(_collection.LevelInfo.NextLevelMainReject.Get()), GameState.OfTypeId(PermanentId.IdGold), goldCost, 260, tag: "col_btn_upgrade"))
      ;
    }

    /// <summary>
    /// The description is ellipsized in place, and pressing it opens a tooltip with the full text.
    /// </summary>
    private XObj GeneralCollectionInfo() {
      return X.HDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12)
          ._(X.Img("ui.frame.metal")._(X.Img(_collection.AssetKeyNormal)))
          ._(X.VDiv(U.Parent, U.Parent)
              ._(X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)
                  ._(Txt.Accent(L.Wnd.Level.Full))
                  ._(ResInfo.Of("res.level.tiny", _collection.NumValue))
                  ._(WinBlock.FillSpacer()))
              ._(X.BtnSliced("ui.shade.white00", () => MWindow.Tooltip(_collection.Description()), null, null, U.Parent, U.Parent)
                  ._(Txt.NormalMultilineEllipsis(_collection.Description()))))
      ;
    }

    private XObj CurrentBonuses() {
      return X.VDiv(U.Parent, null, null, 0, 0, 8, 0, 12)
          ._(Txt.Accent(L.Wnd.Collection.Bonuses.Current))
          ._(BonusListLight(_collection.CurLevelBonuses, false))
      ;
    }

    private XObj BonusesAfterUpgrade() {
      return X.VDiv(U.Parent, null, null, 0, 0, 8, 0, 12)
          ._(Txt.Accent(L.Wnd.Collection.Bonuses.Next))
          ._(BonusListLight(_collection.NextLevelBonuses, true))
      ;
    }

    /// <summary>
    /// Reads the list once, when the tab is built, to choose between a "no bonuses" placeholder and
    /// a scrolling list of rows. Each row shows a small framed icon with a tooltip, the bonus name
    /// and its value. asExtra selects the "extra value" wording, which is used for the next-level
    /// bonuses, and otherwise the plain value wording.
    /// </summary>
    private static XObj BonusListLight(Prop<List<Pair<SBonus, double>>> bonuses, bool asExtra) {
      if(bonuses.Get().Count == 0) {
        return Area.Light(null, 240)
            ._(X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 12, Anchor.MiddleTop)
                ._(Txt.Accent(L.Wnd.Collection.Bonuses.No)));
      }
      return Area.Light(null, 240)
          ._(X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
            ._(X.VDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12, Anchor.MiddleTop)
                ._(bonuses.Repeat(bonus => {
                  var el = bonus;
                  // The bonus type id is passed to the value formatter with the amount held in
                  // Second.
                  var type = bonus.First.TypeId;
                  return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)
                      ._(Frame.SmallWithTooltip(el.First))
                      ._(Txt.AccentLeft(el.First.Name()))
                      ._(Txt.Accent(asExtra ? L.Item.Bonus.Extravalue(type, el.Second) : L.Item.Bonus.Value(type, el.Second)));
                  }
                ))
    ));
    }

  }
}
