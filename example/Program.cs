// The host example: builds the scenes in code, starts at the splash and runs a script of waits, touches and keys (README: the host example).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		// Rejects no arguments, a script path that is itself --prefs, and a --prefs with nothing
		// after it: for "a.txt --prefs", prefs is 1, which equals Length - 1. Because args[0]
		// cannot be --prefs past this check, prefs > 0 below means the flag was given, and -1
		// means the default file.
		int prefs = Array.IndexOf(args, "--prefs");
		if (args.Length == 0 || args[0] == "--prefs" || prefs == args.Length - 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- SCRIPT [--prefs FILE]");
			// Exit code 2 marks a usage error; a run that got started returns 0.
			return 2;
		}
		Runner.Start(prefs > 0 ? args[prefs + 1] : "PlayerPrefs.txt", MachineLanguage());
		Runner.Run(File.ReadAllLines(args[0]));
		return 0;
	}

	// The machine's UI language, as Unity reports the device's: the SystemLanguage of the same English name, else English.
	static SystemLanguage MachineLanguage()
	{
		// Goes from the UI culture to its two-letter code and then to that neutral culture's
		// English name. For example fr-FR gives fr, then French, which Enum.TryParse matches to
		// SystemLanguage.French; a name that matches no member falls back to English.
		string name = CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName;
		return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.English;
	}
}

public static class Runner
{
	/// <summary>
	/// Wait lines are converted at this rate, and it also sets StandIn.FrameTime, so one Step is
	/// one thirtieth of a second of game time.
	/// </summary>
	public const int FramesPerSecond = 30;

	/// <summary>
	/// Name and builder pairs that Start registers with StandIn, so Application.LoadLevel can build
	/// each scene by its name.
	/// </summary>
	public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>
	{
		("00_splash", global::Scenes.Splash),
		("00_loader", global::Scenes.Loader),
		("01_main_env", global::Scenes.MainMenu),
		("Shop", global::Scenes.Shop),
		("02_game", GameScene.Build),
	};

	// A fresh engine on the example's scenes, PlayerPrefs in prefsFile, the splash loaded.
	public static void Start(string prefsFile, SystemLanguage language = SystemLanguage.English)
	{
		// With the invariant culture, float.Parse of script numbers and the prefs listing read and
		// write "1.5" the same way on every machine.
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Reset comes first so that settings, scenes and prefs from an earlier Start do not carry
		// over into this run.
		StandIn.Reset();
		StandIn.PrefsFile = prefsFile;
		StandIn.Language = language;
		StandIn.FrameTime = 1f / FramesPerSecond;
		Screen.width = 960;
		Screen.height = 640;
		Application.dataPath = Path.Combine(Root(), "src", "Assets");
		foreach (var scene in Scenes)
		{
			StandIn.RegisterScene(scene.name, scene.build);
		}
		// Each comma-separated id registers two environment scene names: the id "123" gives
		// environment_12 and environment_103. An id shorter than three characters throws.
		foreach (string id in CONST.environmentID.SelectMany(ids => ids.Split(',')))
		{
			StandIn.RegisterScene("environment_" + id[0] + id[1], global::Scenes.Environment);
			StandIn.RegisterScene("environment_" + id[0] + "0" + id[2], global::Scenes.Environment);
		}
		// The single Step after loading runs the splash's first frame before any script line is
		// read.
		Application.LoadLevel("00_splash");
		StandIn.Step();
	}

	static string Root([CallerFilePath] string source = "")
	{
		// Tries the working directory, then the build output folder, then the folder this source
		// was compiled from, climbing the parents of each to the first folder that holds DM3D.sln.
		// If none is found it falls back to the working directory.
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(source) })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "DM3D.sln")))
				{
					return d.FullName;
				}
			}
		}
		return Directory.GetCurrentDirectory();
	}

	/// <summary>
	/// Each non-blank line that does not start with # is echoed after "&gt; " and then run. Parse
	/// errors are printed and the script goes on; the run stops after any line that made the game
	/// quit.
	/// </summary>
	public static void Run(IEnumerable<string> lines, TextWriter output = null)
	{
		output = output ?? Console.Out;
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			output.WriteLine("> " + line);
			// A null separator array splits on any whitespace, so "tap  10   20" gives three
			// words.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Do(w, output);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				// Other exception types are not caught here, so they end the whole run.
				output.WriteLine("cannot do '" + line + "': " + e.Message);
			}
			if (StandIn.QuitCalled)
			{
				break;
			}
		}
	}

	static void Do(string[] w, TextWriter output)
	{
		switch (w[0])
		{
			case "wait":
				// Seconds are converted to rounded frames: "wait 0.5" gives 15 frames and "wait
				// 0.02" gives 1.
				Frames((int)Math.Round(float.Parse(w[1]) * FramesPerSecond));
				break;
			case "tap":
				Tap(new Vector2(float.Parse(w[1]), float.Parse(w[2])));
				break;
			case "press":
				Tap(Where(w[1]));
				break;
			case "drag":
				// Both ends are Where specs; without a fourth word the drag takes 10 moved frames.
				Drag(Where(w[1]), Where(w[2]), w.Length > 3 ? int.Parse(w[3]) : 10);
				break;
			case "key":
				// The key name is matched case-insensitively, and one frame is stepped so that the
				// game sees the key.
				StandIn.KeyDown(Enum.Parse<KeyCode>(w[1], true));
				Frames(1);
				break;
			case "pause":
			case "resume":
				// Pause and resume only toggle the state; no frame is stepped.
				StandIn.Pause(w[0] == "pause");
				break;
			case "prefs":
				// Ordinal sorting keeps the listing in the same order on every run.
				foreach (var pair in StandIn.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
				{
					output.WriteLine(pair.Key + " = " + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
				}
				break;
			default:
				output.WriteLine("unknown line: " + string.Join(" ", w));
				break;
		}
	}

	public static void Frames(int count)
	{
		// Stops early once the game quits, so a long wait cannot step a game that has finished.
		for (int i = 0; i < count && !StandIn.QuitCalled; i++)
		{
			StandIn.Step();
		}
	}

	static void Touch(Vector2 at, Vector2 delta, TouchPhase phase)
	{
		// Finger 0 is held for exactly one frame in the given phase.
		StandIn.SetTouches(StandIn.MakeTouch(0, at, delta, phase));
		Frames(1);
	}

	static void Tap(Vector2 at)
	{
		// Began and Ended take one frame each. Clearing the touches afterwards keeps later frames
		// from seeing a finger.
		Touch(at, Vector2.zero, TouchPhase.Began);
		Touch(at, Vector2.zero, TouchPhase.Ended);
		StandIn.SetTouches();
	}

	static void Drag(Vector2 from, Vector2 to, int steps)
	{
		Touch(from, Vector2.zero, TouchPhase.Began);
		Vector2 last = from;
		for (int i = 1; i <= steps; i++)
		{
			// For steps 10 from (0,0) to (100,0), the finger moves to 10, 20 and so on up to 100,
			// with a delta of 10 each time. With steps 0 or less there are no moves, only Began
			// and Ended.
			Vector2 at = from + (to - from) * ((float)i / steps);
			Touch(at, at - last, TouchPhase.Moved);
			last = at;
		}
		Touch(to, Vector2.zero, TouchPhase.Ended);
		StandIn.SetTouches();
	}

	// X,Y in screen pixels, or a running object's name (or path): a GUI element's centre, else where Camera.main sees it.
	public static Vector2 Where(string spec)
	{
		string[] xy = spec.Split(',');
		// Only a plain "X,Y" pair is taken as pixels; anything else is looked up as an object name
		// or path.
		if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
		{
			return new Vector2(x, y);
		}
		GameObject go = GameObject.Find(spec);
		if (go == null)
		{
			throw new ArgumentException("no object named " + spec);
		}
		AMInputElementGuiBase gui = go.GetComponent<AMInputElementGuiBase>();
		if (gui != null)
		{
			Vector2 d = AMInputManager.dimentions;
			// GUI centres are measured from the screen middle with y pointing down. This converts
			// one to pixels with the origin at the lower left: with dimentions (960,640), a centre
			// of (0,0) and multiplier 1, the result is (480,320).
			return new Vector2(gui.center.x + d.x * 0.5f, d.y * 0.5f - gui.center.y) * AMInputManager.multiplier;
		}
		if (Camera.main == null)
		{
			throw new ArgumentException("no main camera to see " + spec);
		}
		// Uses the collider's bounds centre when the object has a collider, otherwise its
		// transform position. The screen depth is dropped.
		Vector3 p = Camera.main.WorldToScreenPoint(go.collider != null ? go.collider.bounds.center : go.transform.position);
		return new Vector2(p.x, p.y);
	}
}
