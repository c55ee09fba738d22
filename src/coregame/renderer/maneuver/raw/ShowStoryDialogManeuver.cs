/*
 * Shows a story dialogue row: a framed portrait beside a speech bubble holding localized text and
 * a continue marker. The row is built and added to the canvas on activation. Pressing the bubble
 * sets a flag, and the next tick sees it, destroys the row and finishes the maneuver, so chained
 * steps wait until then.
 */
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace coregame.renderer.maneuver.raw {
    public class ShowStoryDialogManeuver : Maneuver {
        private readonly XObj _cvs;
        private readonly string _textKey;
        private readonly string _npcAssetKey;

        /// <summary>
        /// Picks which side the portrait sits on.
        /// </summary>
        private bool _left;
        private bool _skip;
        private XObj _dialogue;

        public ShowStoryDialogManeuver(XObj cvs, string textKey, string npcAssetKey, bool left) {
            _cvs = cvs;
            // _textKey goes to L.OfKey, so it must be a localization key rather than display text.
            _textKey = textKey;
            _npcAssetKey = npcAssetKey;
            _left = left;
        }

        /// <summary>
        /// Passed as the bubble's button callback.
        /// </summary>
        private void SkipHandler() { _skip = true; }

        protected override void Init() {
            XObj el;
            // With _left the portrait comes first and the bubble second. Otherwise the order is
            // reversed, and the bubble and its inner column get -1 where this layout passes 1.
            if (_left) {
                el = X.HDivFixed(
                        U.Parent, 
                        U.Content,
                        null,
                        12, 12, 0, 0, 12,
                        Anchor.MiddleBottom,
                        0, 180,
                        1600,
                        Anchor.Middle
                    )[new XObj[] {
                        X.Img("ui.frame.metal",null,1)[new XObj[] { X.Img(_npcAssetKey,null,1) }],
                        X.BtnSliced("ui.area.bubble", SkipHandler, null, null, U.Parent, U.Content, 0,0,0,0, Anchor.Middle, 1,1,1)[new XObj[] {
                           X.VDiv(U.Parent, null,null, 24,12,12,12,12, Anchor.Middle, 1,1)[new XObj[] {
                               Txt.AccentMultiline(global::system.localization.L.OfKey(_textKey), U.Default, U.Parent),
                               X.Img("ui.marker.continue",null,1)
                           }]
                        }]
                    }];
            } else {
                el = X.HDivFixed(
                        U.Parent, 
                        U.Content,
                        null,
                        12, 12, 0, 0, 12,
                        Anchor.MiddleBottom,
                        0, 180,
                        1600,
                        Anchor.Middle
                    )[new XObj[] {
                        X.BtnSliced("ui.area.bubble", SkipHandler, null, null, U.Parent, U.Content, 0,0,0,0, Anchor.Middle, -1,1,1)[new XObj[] {
                           X.VDiv(U.Parent, null,null, 24,12,12,12,12, Anchor.Middle, -1,1)[new XObj[] {
                               Txt.AccentMultiline(global::system.localization.L.OfKey(_textKey), U.Default, U.Parent),
                               X.Img("ui.marker.continue",null,1)
                           }]
                        }],
                        X.Img("ui.frame.metal",null,1)[new XObj[] { X.Img(_npcAssetKey,null,1) }]
                    }];
            }
            // Kept so that Execute can destroy the row later.
            _dialogue = el;
            _cvs.Add(el);
            base.Init();
        }

        protected override bool Execute() {
            // Without a press, nothing chained after this starts.
            if (_skip) _dialogue.Destroy();
            return _skip;
        }
    }
}
