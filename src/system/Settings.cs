using System;

namespace system
{
	public static class Settings
	{
		public static class Rpc
		{
			// Base url of the game server, e.g. http://localhost:8080 (environment variable GAME_SERVER).
			public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER");

			/// <summary>
			/// If GAME_SERVER is unset, ServerUrl is null and these become bare paths.
			/// </summary>
			public static string Url => ServerUrl + "/rpc";

			public static string CurrentTimeUrl => ServerUrl + "/time";
		}
	}
}
