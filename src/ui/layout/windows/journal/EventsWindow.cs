/*
 * Builds the journal window, which has two tabs: a list of journal entries and a mission rating
 * table. The Journal tab binds to JournalManager.JournalEvents and draws one card per entry,
 * showing the entries in reverse order. The Ratings tab keeps its own reactive state in AVar
 * locals and a captured int. The updateRating closure shares this state with every button. It
 * clears the table, asks api.R.GetTop for rows, and fills in the rows, the player's place and the
 * inTop flag when the reply arrives.
 */
using System.Collections.Generic;
using System.Linq;
using library.root;
using library.root.rootJournal;
using library.root.rootJournal.rootJournalComments;
using state;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using utils.lang;
using XHDiv = ui.x.raw.XHDiv;
using XImg = ui.x.raw.XImg;
using XObj = ui.x.raw.XObj;
using XVDiv = ui.x.raw.XVDiv;

namespace ui.layout.windows.journal
{
    
    /// <summary>
    /// Tabbed window with a fixed size of 704 by 810. MakeTabs registers the two tabs in order.
    /// </summary>
    public class EventsWindow : TabbedWindow
    {
    
        public EventsWindow() : base(true)
        {
        }
    
        protected override double TabWidth()
        {
            return 196;
        }

        protected override int Width()
        {
            return 704;
        }

        protected override int Height()
        {
            return 810;
        }

        protected override L Title()
        {
            return L.Wnd.Title.Journal;
        }

        /// <summary>
        /// Journal is added first, so it is the first tab and Ratings is the second. Both tab
        /// bodies are built right away here, including the first rating request.
        /// </summary>
        protected override void MakeTabs()
        {
            AddTab(L.Tab.Journal, true, Journal());
            AddTab(L.Tab.Ratings, true, Ratings());
        }

        /// <summary>
        /// A padded scroll box holds a vertical list. Repeat builds one JournalEntry per item in a
        /// mapped copy of the journal list, so the list follows changes to JournalEvents.
        /// </summary>
        private XObj Journal()
        {
            return X.Div(U.Parent, U.Parent, null, 12, 12, 12, 12, Anchor.Middle, 1, null)[
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, 1, 1, null)[
                        JournalManager.JournalEvents
                            .Map<List<Pair<string, JournalItem>>, List<Pair<string, JournalItem>>>(l =>
                            {
                                // Reverse is called on the IEnumerable, not on List.Reverse, so it
                                // yields a new list and the source list keeps its order. A stored
                                // list [a, b, c] is shown as c, b, a.
                                return l.AsEnumerable().Reverse().ToList();
                            }).Repeat(JournalEntry)]]];
        }

        /// <summary>
        /// A header row holds the icon, the localized title and info.First as fixed text. Below it
        /// come the description and the comments, indented by 76. The comment key uses ix + 1, so
        /// comment numbering starts at 1: the second comment in Comments asks for key 2.
        /// </summary>
        private XObj JournalEntry(Pair<string, JournalItem> info)
        {
            return Area.Light(null, null, null)[
                X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, 1, 1, null)[
                    X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.Middle, 1, null)[
                        Frame.Small(info.Second.IconAssetKey),
                        Txt.AccentLeft(L.Journal.Title(info.Second.JournalId)),
                        Txt.Accent(L.Fixed(info.First))],
                    Txt.NormalMultiline(L.Journal.Desc(info.Second.JournalId), U.Parent, U.Default),
                    X.VDiv(U.Parent, null, null, 76, 0, 0, 0, 12, Anchor.Middle, 1, 1, 1, null)[
                        info.Second.Comments.Select((c, ix) => 
                            X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 4, Anchor.MiddleTop, 1, null)[
                                Frame.Small(c.IconAssetKey),
                                X.ImgSliced("ui.area.bubble", null, U.Parent, U.Content, 24, 12, 12, 12, Anchor.Middle, 1, null)[
                                    Txt.Comment(L.Journal.Comment(info.Second.JournalId, (ix + 1)))]]).ToArray()]]];
        }
        
        /// <summary>
        /// Builds the rating tab. periodIndex picks week, last week or all time. ratingData holds
        /// (place, name, score) rows. myPlace is a plain local captured by the lambdas, so the
        /// request callback and the find-me button read and write the same variable.
        /// </summary>
        private static XObj Ratings()
        {
            AVar<int> periodIndex = new AVar<int>(0);
            AVar<int> typeIndex = new AVar<int>(0);
            AVar<List<Triplet<int, string, int>>> ratingData = new AVar<List<Triplet<int, string, int>>>(null);
            // The list starts empty rather than null, so Repeat has a list to walk before the
            // first reply.
            ratingData.Set(new List<Triplet<int, string, int>>());
            
            // inTop starts false and is bound to the container of the find-me button. It only
            // becomes true after a reply with a place other than -1.
            AVar<bool> inTop = new AVar<bool>(false);
    
            int myPlace = 0;

            // Rebuilds the table for the current periodIndex. Callers must set periodIndex before
            // calling this, because the value is read here and not passed in.
            UnityAction updateRating = () =>
            {
                // Clears the old rows first, so stale rows from another period are not shown while
                // the request runs.
                ratingData.Set(new List<Triplet<int, string, int>>());
                int p = periodIndex.Get();
                int t = typeIndex.Get();

                inTop.Set(false);
                MOverlay.Spinner();
                // Maps the period to request arguments. 0 gives ("week", false), 1 gives ("week",
                // true) and 2 gives ("all", false). The third argument is true only for index 1.
                api.R.GetTop("mission", p < 2 ? "week" : "all", p == 1, (resp) =>
                {
                    // The spinner is removed in both callbacks, so a failed request does not leave
                    // the overlay on screen.
                    MOverlay.Unspinner();
                    ratingData.Set(resp.TopRows);
                    myPlace = resp.MyPlace;
                    // A MyPlace of -1 means the player is not in the returned top, and the find-me
                    // button stays off.
                    inTop.Set(myPlace != -1);
                }, (error) =>
                {
                    MOverlay.Unspinner();
                    MWindow.RpcError(error);
                });
                
            };
    
            // The first load runs while the tab is being built, before any button exists.
            updateRating();
            
            // Each row is 32 high and shows the place, the name and the score. The background
            // image is passed data.First % 2 == 0, so it is on for places 2, 4, 6 and so on,
            // giving alternating stripes.
            XObj scroll = X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                X.VDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 0, Anchor.Middle, 1, 1, 1, null)
                [
                    ratingData.Repeat(data => X.HDiv(U.Parent, 32, null, 12, 12, 0, 0, 0, Anchor.Middle, 1, null)
                    [
                        Txt.NormalLeft((L)data.First, 84),
                        Txt.NormalLeft(L.Fixed(data.Second), U.Parent),
                        Txt.NormalRight((L)data.Third, 120),
                        X.ImgFixed("ui.rating.back", data.First % 2 == 0, U.Parent, U.Parent, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, 0, 0, 1, 1, 0, 1)
                    ])
                ]
            ];
            
            // The tab is a column of four parts: the period buttons, the header labels, the table
            // with a 180-wide left pad holding the type menu, and the find-me row.
            return X.VDiv(U.Parent, 658, null, 12, 12, 14, 12, 0, Anchor.Middle, 1, 1, 1, null)[
                X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 4, Anchor.Middle, 1, null)[
                    X.Btn("ui.rating.period", () => { 
                            // Sets the period before reloading, because updateRating reads
                            // periodIndex. Each greenlight image is bound to a Map of periodIndex,
                            // so only the matching button is marked.
                            periodIndex.Set(0);
                            updateRating();
                        }, null, null, 0, 36, 0, 0, Anchor.Middle, 1, "[Btn]", false)
                        [Txt.Tab(L.Wnd.Rating.Week),
                        X.ImgFixed("ui.rating.greenlight", periodIndex.Map(v => v == 0), null, null, 0, 0, 0, 0, Anchor.RightMiddle, Anchor.Middle, 10, 0, 1, 1, 0, 1, null)],
                    X.Btn("ui.rating.period", () => { 
                            periodIndex.Set(1);
                            updateRating();
                        }, null, null, 0, 36, 0, 0, Anchor.Middle, 1, "[Btn]", false)
                        [Txt.Tab(L.Wnd.Rating.Lastweek),
                        X.ImgFixed("ui.rating.greenlight", periodIndex.Map(v => v == 1), null, null, 0, 0, 0, 0, Anchor.RightMiddle, Anchor.Middle, 10, 0, 1, 1, 0, 1, null)],
                    X.Btn("ui.rating.period", () => { 
                            periodIndex.Set(2);
                            updateRating();
                        }, null, null, 0, 36, 0, 0, Anchor.Middle, 1, "[Btn]", false)
                        [Txt.Tab(L.Wnd.Rating.Alltime),
                        X.ImgFixed("ui.rating.greenlight", periodIndex.Map(v => v == 2), null, null, 0, 0, 0, 0, Anchor.RightMiddle, Anchor.Middle, 10, 0, 1, 1, 0, 1, null)]                
                ],
                WinBlock.Spacer(8),
                X.HDiv(U.Parent, null, null, 12, 12, 0, 0, 12, Anchor.Middle, 1, null)[
                        X.Div(156, null, null, 0, 0, 0, 0, Anchor.Middle, 1, null)[
                            Txt.AccentLeft(L.Wnd.Rating.Filter)   ],
                        X.Div(136, null, null, 0, 0, 0, 0, Anchor.Middle, 1, null)[
                            Txt.AccentLeft(L.Wnd.Rating.Position)   ],
                        Txt.AccentCenter(L.Wnd.Rating.Name),
                        X.Div(150, null, null, 0, 0, 0, 0, Anchor.RightMiddle, 1, null)[
                            Txt.Accent(L.Wnd.Rating.Score)   ]                        
                ],
                WinBlock.Spacer(12),
                X.HDiv(U.Parent, U.Parent, null, 180, 0, 0, 0, 0, Anchor.Middle, 1, null)[                    
                    X.VDivFixed(null, null, null, 0, 0, 0, 0, 18, Anchor.LeftTop, -38, 0, Anchor.Middle, 1, "menu")[
                        X.Btn("ui.rating.menu", updateRating, null, null, 38, 0, 0, 4, Anchor.LeftMiddle, 1, "[Btn]", false)[
                            X.ImgFixed("ui.rating.menuarrow", typeIndex.Map(v => v == 0), null, null, 0, 0, 0, 0, Anchor.LeftMiddle, Anchor.Middle, -2, -2, 1, 1, 0, 1, null),
                            Txt.AhoyNormal(L.Wnd.Rating.By.Mission)
                        ]
                    ],
                    scroll
                ],
                WinBlock.Spacer(12),
                X.HDiv(null, 60, null, 0, 0, 0, 0, 16, Anchor.Middle, 1, null)[
                    X.Div(null, null, inTop, 0, 0, 0, 0, Anchor.Middle, 1, null)[
                        Btn.AlwaysBlue(L.Btn.Rating.Findme, () =>
                        {
                            // Scrolls the table so the player's row is in view. With rows 32 high,
                            // place 10 gives 10*32 - 16 - 232 = 72 as the desired Y.
                            UnityEngine.Debug.Log(myPlace);
                            ((XScroll)scroll.XDelegate).SetDesiredY(myPlace*32 - 16 - 232);
                        }, 200)
                    ]
                    
                ]
                
            ];
        }
    }
}
