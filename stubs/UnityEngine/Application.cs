// Stand-in for UnityEngine.Application, Time, Screen, Debug and Resources (Unity engine, not rebuilt): level loading through StandIn's scenes, game time, a fixed screen, log to standard output.
using System;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Belarusian,
		English,
		French,
		German,
		Italian,
		Japanese,
		Portuguese,
		Russian,
		Spanish,
		Ukrainian
	}

	public static class Application
	{
		/// <summary>
		/// This is settable and defaults to the current working directory. Unity's
		/// Application.dataPath is read-only and points at the game's data folder.
		/// </summary>
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

		public static SystemLanguage systemLanguage
		{
			get { return StandIn.Language; }
		}

		public static void LoadLevel(string name)
		{
			StandIn.QueueLoad(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return StandIn.QueueLoad(levelName, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			return StandIn.QueueLoad(levelName, true);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
			StandIn.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			StandIn.QuitCalled = true;
		}
	}

	public static class Time
	{
		internal static double now, fixedNow;
		internal static float frameDelta, step = 0.02f;
		internal static bool inFixed;

		public static float time
		{
			get { return (float)(inFixed ? fixedNow : now); }
		}

		public static float deltaTime
		{
			get { return inFixed ? step : frameDelta; }
		}

		public static float fixedTime
		{
			get { return (float)fixedNow; }
		}

		public static float fixedDeltaTime
		{
			get { return step; }
			set { step = value; }
		}

		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Settable and fixed at 960x640 here, whereas Unity's Screen.width and height are
		/// read-only and report the actual screen.
		/// </summary>
		public static int width { get; set; } = 960;

		public static int height { get; set; } = 640;

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static bool showCursor { get; set; } = true;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}
}
