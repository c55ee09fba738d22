// Stand-in for the Facebook SDK (Facebook.Unity): FB.Init, FB.IsInitialized, FB.LogInWithReadPermissions,
// FB.ShareLink, FB.FeedShare, AccessToken.CurrentAccessToken and the result types. There is no Facebook here:
// Init succeeds at once; every login and every share answers at once as cancelled by the user (Cancelled true,
// Error null, no AccessToken), and there is never a current access token.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }

		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IShareResult : IResult
	{
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken {
			get { return null; }
		}

		public string TokenString { get; private set; }
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			callback?.Invoke(new CancelledResult());
		}

		public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			callback?.Invoke(new CancelledResult());
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			callback?.Invoke(new CancelledResult());
		}

		class CancelledResult : ILoginResult, IShareResult
		{
			public string Error {
				get { return null; }
			}

			public bool Cancelled {
				get { return true; }
			}

			public AccessToken AccessToken {
				get { return null; }
			}
		}
	}
}
