using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Runs the example's scenes from the splash with a prefs file of its own, and reads back what they show.
public abstract class ScriptTest : IDisposable
{
	/// <summary>
	/// From the splash: two taps with waits skip the splash and then the loader, ending on the main
	/// menu.
	/// </summary>
	protected const string ToMenu = "wait 0.6\ntap 480 320\nwait 1\ntap 480 320\nwait 2.5\n";
	/// <summary>
	/// Each test has its own prefs file, deleted in Dispose.
	/// </summary>
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected ScriptTest()
	{
		Console.SetOut(log);
		LevelSelectMenu.openLevels = LevelSelectMenu.openCups = ShopMenu.openUpgrade = ShopMenu.returnToGame = false;
		LanguageUnread();
	}

	public void Dispose()
	{
		StandIn.Reset();
		// Scenes can change these statics. Setting them back keeps a later test from starting on a
		// changed world.
		Physics.gravity = new Vector3(0, -9.81f, 0);
		typeof(HeightPlaneClass).GetField("_value", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		Console.SetOut(console);
		File.Delete(prefs);
	}

	// Runs more script lines; returns what they printed.
	protected string More(string script)
	{
		// Only the output of this call is returned, found by the log length before it ran.
		int start = log.ToString().Length;
		Runner.Run(script.Split('\n'), log);
		return log.ToString().Substring(start);
	}

	// Localization reads the system language once a process; each run here is a new start.
	protected static void LanguageUnread()
	{
		typeof(Localization).GetField("_value", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, LOCALIZATION.DEFAULT);
	}

	protected static GameObject Go(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Go(name).GetComponent<T>();
	}

	// The text an AMFont draws, read back from its glyph quads (line breaks dropped).
	protected static string Shown(string name)
	{
		return Glyphs(Get<MeshFilter>(name).sharedMesh.uv);
	}

	public static string Glyphs(Vector2[] uv)
	{
		string s = "";
		// A null mesh UV array reads as an empty string. Each glyph is a quad of four UVs.
		for (int i = 0; uv != null && i < uv.Length; i += 4)
		{
			// Inverse of the glyph mapping at unit scale, read from the quad's second corner:
			// textureRect.x 10 matches uv.x 24.
			s += Array.Find(AMChar._table, c => c.textureRect.x == uv[i + 1].x / 2 - 2 && c.textureRect.y == (1 - uv[i + 1].y) / 2 - 2).symbol;
		}
		return s;
	}

	protected static string Flat(TEXT_ID id)
	{
		return Localization.GetText(id).Replace("\n", "");
	}
}
