/*
 * Shows a non-closable victory popup for a finished mission. It lists each objective with its
 * progress and target, and each reward item with its amount, under an animated victory title. The
 * OK handler closes every window and returns to the map with the header and footer reset. It then
 * marks the mission complete in the tutorial scenarios and opens the level-up window only if the
 * player-level check reports a change. The Share button posts a mission win tagged with this
 * class's name.
 */
using System.Collections.Generic;
using System.Linq;
using static api.R;
using state;
using state.utils;
using system.fb;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
  public class AhoyVictory : Popup {

    private readonly List<Objective> _goals;
    /// <summary>
    /// First is the item type id resolved through GameState.OfTypeId for the frame, and Second is
    /// the amount printed under it.
    /// </summary>
    private readonly List<Pair<int, int>> _rewards;

    /// <summary>
    /// Passed to the tutorial scenarios when OK is pressed, so they can complete this mission.
    /// </summary>
    private readonly int _missionId;

    public AhoyVictory(List<Objective> goals, List<Pair<int, int>> rewards, int missionId) : base(false) {
      _goals = goals;
      _rewards = rewards;
      _missionId = missionId;
    }

    protected override XObj MakeContent() {
      // Each objective becomes a 142-wide left-aligned cell: icon, 8-unit spacer, then progress
      // and count joined by "/", for example 3/5.
      var goals = X.ImgSliced("ui.area.dark", null, U.Parent, U.Content, 12, 12, 12, 12)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
          _goals.Select(
            el => X.HDiv(142, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
              Frame.Small(el.AssetKey),
              WinBlock.Spacer(8),
              Txt.AhoyNormal((L) el.Progress),
              Txt.AhoyNormal(L.Fixed("/")),
              Txt.AhoyNormal((L) el.Count)
            ]
          ).ToArray()
        ]
      ];
      // Each reward frame carries its own looping frame animation; its config gets i * 0.2, so
      // rewards 0, 1 and 4 get 0, 0.2 and 0.8, staggering them across the grid.
      var rewards = X.ImgSliced("ui.area.dark", null, U.Parent, U.Content, 0, 0, 0, 0)[
        X.GridDiv(464, U.Content, 5, 64, 92, 20, 0, 12, 12, 24, 12, Anchor.LeftTop)[
          _rewards.Select(
            (n, i) =>
              X.VDiv(null, null, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1)[
                Frame.SmallWithTooltip(GameState.OfTypeId(n.First))[
                  X.AniFixed("ani.ahoy_frame", new AniConfig(12, AniMode.SingleLoop, i * 0.2), Anchor.Middle, 0, 0, 10)
                ],
                Txt.AhoyNormal((L) n.Second)
              ]
          ).ToArray()
        ]
      ];
      // The 520-wide pane stacks the tasks header, goals, rewards header, rewards and buttons; two
      // fixed overlays add the victory animation with its title at the top and the anchor
      // animation at the bottom.
      return X.Div(520)[
        X.ImgSliced("ui.wnd.reward.pane", null, U.Parent, U.Content, 12, 12, 118, 14)[
          X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[
            X.Img(id: "ui.wnd.reward.tape")[
              Txt.AhoyYellow(L.Wnd.Mission.Tasks)
            ],
            goals,
            X.Img(id: "ui.wnd.reward.tape")[
              Txt.AhoyYellow(L.Wnd.Mission.Rewards)
            ],
            rewards,
            X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
              Btn.AlwaysGreen(
                title: L.Btn.Ok,
                handler: () => {
                  // Clearing the window stack comes before switching to the map, so no popup stays
                  // over the restored map, header and footer.
                  MWindow.PopAll();
                  MMain.StageMap();
                  MHeader.Default();
                  MFooter.Navigation(NavigationKind.InMap);
                  tutor.runner.Scenarios.CompleteMission(_missionId);
                  // Runs after the mission is completed; the level-up window opens only when this
                  // call returns true.
                  if (PlayerLevelsInfo.SetAndCheckPlayerLevel()) {
                    MWindow.PlayerLevelUp();
                  }
                },
                width: 168
              ),
              Btn.AlwaysBlue(
                title: L.Btn.Share,
                handler: () => { Share.Posting.MissionWin(GetType().Name); },
                width: 168
              )
            ]
          ]
        ],
        X.DivFixed(0, 0, null, Anchor.MiddleTop, 0, 60, 0, 0, 0, 0, 4)[
          X.AniFixed("ani.victory", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
          X.DivFixed(
            null,
            null,
            null,
            Anchor.Middle,
            0,
            10
          )[
            Txt.AhoyVictory(L.Wnd.Title.Ahoy.Victory)
          ]
        ],
        X.DivFixed(0, 0, null, Anchor.MiddleBottom, 0, 0, 0, 0, 0, 0, 4)[
          X.AniFixed("ani.anchor", AniConfig.LoopAndWait, Anchor.Middle, 0, 64, 1)
        ]
      ];
    }

  }
}
