// Stand-in for Google Play Games (GooglePlayGames): PlayGamesPlatform.Instance.GetServerAuthCode(). Nobody is signed
// in (see Social.localUser), so there is no auth code: null.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public string GetServerAuthCode()
		{
			return null;
		}
	}
}
