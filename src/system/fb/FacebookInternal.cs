/*
 * Logs in to Facebook with the public_profile permission only. A cancel or error shows a notice
 * and stops; otherwise the access token is sent to the server to attach the account, with the
 * spinner covering the call and a notice giving the outcome.
 */
using System.Collections.Generic;
using api;
using Facebook.Unity;
using system.localization;
using ui.managers;

namespace system.fb
{
	public static class FacebookInternal
	{
		public static void Login()
		{
			FB.LogInWithReadPermissions(new List<string> {"public_profile"}, result =>
			{
				if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
				{
					MWindow.Notify(L.Btn.Facebook, L.OfTextUntranslated(result.Cancelled ? "Login cancelled" : result.Error));
					return;
				}

				MOverlay.Spinner();
				R.AttachFacebookAccount(result.AccessToken.TokenString, attached =>
				{
					MOverlay.Unspinner();
					MWindow.Notify(L.Btn.Facebook, L.OfTextUntranslated(attached ? "Account attached" : "Account not attached"));
				}, error =>
				{
					MOverlay.Unspinner();
					MWindow.RpcError(error);
				});
			});
		}
	}
}
