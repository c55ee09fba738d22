// Stand-in for Unity's Application, Screen, Debug, UnityException, TouchScreenKeyboard and Social (UnityEngine).
// Application.persistentDataPath is settable (default: the folder UNITY_PERSISTENT_DATA_PATH names, else "game-data"
// under the system temp folder) and made when read;
// Application.version is settable ("1.0"); OpenURL writes the url to the console and keeps it in OpenedUrls.
// Screen is a 720x1280 portrait phone screen; the host may set another size.
// Debug writes to the console (stdout).
// TouchScreenKeyboard: Open gives a visible keyboard, kept as TouchScreenKeyboard.Current; the host types into it
// with TouchScreenKeyboard.Type(text), which sets its text and its status to Done.
// Social.localUser: nobody is signed in.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Application
	{
		static string _persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
			?? Path.Combine(Path.GetTempPath(), "game-data");

		public static readonly List<string> OpenedUrls = new List<string>();

		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static string version { get; set; } = "1.0";

		public static bool isPlaying {
			get { return true; }
		}

		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public enum ScreenOrientation
	{
		Portrait
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;

		public static int height { get; set; } = 1280;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	public class TouchScreenKeyboard
	{
		public enum Status
		{
			Visible,
			Done
		}

		public static TouchScreenKeyboard Current { get; private set; }

		public string text { get; private set; }

		public Status status { get; private set; }

		public static TouchScreenKeyboard Open(string text)
		{
			Current = new TouchScreenKeyboard { text = text, status = Status.Visible };
			return Current;
		}

		public static void Type(string text)
		{
			if (Current != null) {
				Current.text = text;
				Current.status = Status.Done;
			}
		}
	}

	public static class Social
	{
		public static ILocalUser localUser { get; } = new NoUser();

		class NoUser : ILocalUser
		{
			public bool authenticated {
				get { return false; }
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}
