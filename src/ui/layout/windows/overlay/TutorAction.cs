/*
 * Runs one tutorial step. An empty tag shows a centered NPC dialogue, and clicking it finishes the
 * step. Otherwise the tagged button is raised to z 100002 and its click is intercepted. An arrow
 * is placed toward it, and a dialogue is added if text exists. Complete removes whatever was
 * created, restores the button's z and calls Runner.Ready.
 */
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using system.localization;
using tutor.runner;
using tutor.tag;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using U = ui.x.support.U;
using X = ui.x.X;

namespace ui.layout.windows.overlay {
	public class TutorAction {
		private readonly TutorialItemActionsMetagame _action;
		
		private XBtn _btn;
		private int _oldZ;
		
		private XObj _dialogue;
		private XObj _arrow;

		public TutorAction(TutorialItemActionsMetagame action) {
			_action = action;
		}

		public void Execute() {
			var tag = _action.Tag;
			var text = _action.TextKey;

			if (tag.Length == 0) {
				MakeDialogue(_action.NpcAssetKey, _action.TextKey, 0, true);
			} else {
				_btn = TagStorage.Find(tag);
				_oldZ = _btn.Z.Get();
				// 100002 puts the button level with the arrow and above the dialogue (100001) and
				// the overlay backdrop (100000). The old value is kept for Complete.
				_btn.Z.Set(100002);
				_btn.Intercept(Complete);
				var x = _btn.ScreenX;
				var y = _btn.ScreenY;
				
				// A button at y 200 gets an unrotated arrow at 50 and a dialogue at -100. At y
				// -100, the arrow goes to 50 rotated 180 and the dialogue to 200.
				MakeArrow(x, y > 0 ? y - 150 : y + 150, y <= 0);
			
				if (text.Length > 0) {
					MakeDialogue(_action.NpcAssetKey, _action.TextKey, y > 0 ? y - 300 : y + 300, false);
				}
			}
		}

		private void MakeDialogue(string npcKey, string textKey, double y, bool complete) {
			_dialogue = X.HDivFixed(U.Parent, U.Content, null, 12, 12, 0, 0, 12, Anchor.Middle, 0, y, 100001, Anchor.Middle)[
				X.Img("ui.frame.metal")[
					X.Img(npcKey)
				],
				X.BtnSliced("ui.area.bubble", () => {
					// In a tagged step this click only closes the dialogue, and the step still
					// completes through the intercepted button.
					if (complete) Complete();
					else _dialogue.Destroy();
				}, null, null, U.Parent, U.Content)[
					X.VDiv(U.Parent, null, null, 24, 12, 12, 12, 12, Anchor.Middle)[
						Txt.AccentMultiline(L.OfKey(textKey), U.Default, U.Parent),
						X.Img("ui.marker.continue")
					]
				]
			];
			UiRoot.Add(_dialogue);
		}

		private void MakeArrow(double x, double y, bool rotate) {
			_arrow = X.ImgFixed("ui.tutor.arrow", null, null, null, 0, 0, 0, 0, Anchor.Middle, Anchor.Middle, x, y, 1, 1, rotate ? 180 : 0, 100002);
			UiRoot.Add(_arrow);
		}

		/// <summary>
		/// The null checks cover the untagged path, where no arrow or button exists, and a tagged
		/// step without text, where no dialogue exists.
		/// </summary>
		private void Complete() {
			if (_dialogue != null) {
				_dialogue.Destroy();
			}

			if (_arrow != null) {
				_arrow.Destroy();
			}

			if (_btn != null) {
				_btn.Z.Set(_oldZ);
			}
			
			Runner.Ready();
		}
	}
}
