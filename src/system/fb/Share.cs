/*
 * Shares the game's store link on Facebook and records stat events for every attempt: ShareFbShow
 * before opening the dialog, then ShareFbSuccess or ShareFbCancelled from the result callback.
 * CommonShare uses ShareLink; the Posting helpers use FeedShare with a translated window title as
 * link name.
 */
using System;
using Facebook.Unity;
using system.localization;
using system.stat;

namespace system.fb
{
	public static class Share
	{
		private static readonly Uri GameUrl = new Uri("https://play.google.com/store/apps/details?id=com.example.game");

		public static void CommonShare(string fromWindow)
		{
			StatEvents.Social.ShareFbShow(fromWindow);
			FB.ShareLink(GameUrl, callback: result => Report(fromWindow, result));
		}

		/// <summary>
		/// Any error text also counts as cancelled, so success is logged only when the result is
		/// neither cancelled nor carries an error.
		/// </summary>
		private static void Report(string fromWindow, IShareResult result)
		{
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
			{
				StatEvents.Social.ShareFbCancelled(fromWindow);
			}
			else
			{
				StatEvents.Social.ShareFbSuccess(fromWindow);
			}
		}

		public static class Posting
		{
			public static void MissionWin(string fromWindow)
			{
				Post(fromWindow, L.Wnd.Title.Ahoy.Victory);
			}

			public static void CollectionUpgraded(string fromWindow)
			{
				Post(fromWindow, L.Wnd.Title.Congratulation);
			}

			public static void HeroLevel(string fromWindow)
			{
				Post(fromWindow, L.Wnd.Title.Ahoy.Hero.Levelup);
			}

			public static void TeamLevel(string fromWindow)
			{
				Post(fromWindow, L.Wnd.Title.Ahoy.Player.Levelup);
			}

			public static void QuestComplete(string fromWindow)
			{
				Post(fromWindow, L.Wnd.Title.Ahoy.Quest);
			}

			/// <summary>
			/// The title is translated when the share is posted, so it follows the language loaded
			/// at that moment.
			/// </summary>
			private static void Post(string fromWindow, L title)
			{
				StatEvents.Social.ShareFbShow(fromWindow);
				FB.FeedShare(link: GameUrl, linkName: title.Translation, callback: result => Report(fromWindow, result));
			}
		}
	}
}
