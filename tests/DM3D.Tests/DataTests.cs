/*
 * Covers the level text format, localized texts, blob merging, per-level statistics and saved
 * progress, each checked through public calls and the values they give back. Level texts are
 * parsed through TestLevel, whose getters expose the sections LevelBase keeps in its own fields,
 * and several tests write a level back out and parse it again. The constructor resets StandIn
 * before every test, and the tests that change shared statics (the language, the Localization
 * cache, PlayerProgress) set them up themselves; the localization test also restores them.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Only adds read-only views of LevelBase's parsed arrays and camera, so assertions can see what
/// FromString produced.
/// </summary>
public class TestLevel : LevelBase
{
	public CameraStartPosition Camera => cameraStartPosition;
	public BeamParameter[] Beams => beamParameters;
	public ZoneParameter[] Zones => zoneParameters;
	public PileParameter[] Piles => pileParameters;
	public DecorParameter[] Decors => decorParameters;
	public ZoneObjectParameter[] ZoneObjects => zoneObjectParameters;
}

public class DataTests
{
	/// <summary>
	/// A v3 level with every section once; the trailing "// beam_NN" text on beam and zone lines
	/// has to come back word for word when the level is written out.
	/// </summary>
	const string Level3 = "[VERSION]\nv.3.0\n[BOMBS]\n2 1 0 1\n[HEIGHT]\n1.5\n[CAMERA]\n10 20 7.5 2\n" +
		"[BEAMS]\n2 0.2 1 0 0.5 0 0 0 90 0 // beam_00\n1.5 0.1 0 1 2 0 0 45 0 1 // beam_01\n" +
		"[ZONES_COUNT]\n1\n[ZONES]\n0 1 0 1 1 1 30 1 // zone_00\n[PILES]\n0 0 1 0 0 0 0.3\n" +
		"[DECOR]\n2 1 0 1 1 1 1 0 90 0\n[ZONE_OBJ]\n0 1 0 0.5 0.5 0.5 0 1 0\n[POINTS]\n100 200\n";

	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test and no test
	/// sees state left by another.
	/// </summary>
	public DataTests()
	{
		StandIn.Reset();
		StandIn.PrefsFile = null;
	}

	/// <summary>
	/// FromString needs a live component, so the level is added to a new GameObject before the text
	/// is parsed.
	/// </summary>
	static TestLevel Read(string text)
	{
		TestLevel level = new GameObject("level").AddComponent<TestLevel>();
		level.FromString(text);
		return level;
	}

	[Fact]
	public void V3LevelReadsEverySection()
	{
		TestLevel level = Read(Level3);
		// "[BOMBS] 2 1 0 1" gives green 2, red 1, yellow 0, and the final 1 sets destroyAll.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { level.bombCountParameter.greenCount, level.bombCountParameter.redCount, level.bombCountParameter.yellowCount });
		Assert.True(level.bombCountParameter.destroyAll);
		Assert.Equal(1.5f, level.heightParameter);
		Assert.Equal(7.5f, level.Camera.distance);
		Assert.Equal(2, level.Beams.Length);
		// The third beam field is the type: 1 here gives STEEL, while in the v2 test below the old
		// code 4 comes out as UNBREAKABLE.
		Assert.Equal(BEAM_TYPE.STEEL, level.Beams[0].type);
		Assert.Equal(new Vector3(0, 0, 90), level.Beams[0].rotation);
		// The last beam field set to 1 marks the beam as having struts.
		Assert.True(level.Beams[1].isStrut);
		Assert.Equal(1, level.requiredGreenZoneCount);
		Assert.Equal(30f, level.Zones[0].angle);
		Assert.Equal(1, level.Zones[0].type);
		Assert.Equal(0.3f, level.Piles[0].width);
		Assert.Equal(2, level.Decors[0].id);
		Assert.Equal(1, level.ZoneObjects[0].id);
		Assert.Equal(new[] { 100, 200 }, level.starPoints);
	}

	[Fact]
	public void V2LevelIsConverted()
	{
		// A v2 file uses lowercase headers, holds no camera, and stores zone types as 3 and 1,
		// which are expected to become 1 and 0.
		string v2 = "v.2.0\nparameters\n2.5 1\ncamera\n0 0 5 1\nbeams\n2 0.2 4 0 0.5 0 0 0 90 0\n" +
			"zones\n0 1 0 1 1 1 0 3\n0 2 0 1 1 1 0 1\ntriangles\npiles\n0 0 1 0 0 0 0.3";
		TestLevel level = Read(v2);
		Assert.Equal(2.5f, level.heightParameter);
		Assert.Equal(BEAM_TYPE.UNBREAKABLE, level.Beams[0].type);
		Assert.Equal(new[] { 1, 0 }, new[] { level.Zones[0].type, level.Zones[1].type });
		Assert.Single(level.Piles);
		Assert.Null(level.Camera);
		// Writing a camera-less level and reading it back still yields no camera, so no default
		// camera section is written.
		Assert.Null(Read(level.ToString()).Camera);
	}

	[Fact]
	public void WrittenLevelReadsBackTheSame()
	{
		string written = Read(Level3).ToString();
		// Written text reread and written again must match exactly, so a second round trip changes
		// nothing.
		Assert.Equal(written, Read(written).ToString());
		Assert.Contains("1.5 0.1 0 1 2 0 0 45 0 1 // beam_01", written);
		Assert.Contains("[POINTS]\n100 200\n", written);
	}

	[Fact]
	public void LocalizationUsesSystemLanguageAndParameters()
	{
		// Reads the private static cache, and setting it back to DEFAULT makes the next GetText
		// choose the language from StandIn.Language again.
		FieldInfo value = typeof(Localization).GetField("_value", BindingFlags.NonPublic | BindingFlags.Static);
		try
		{
			StandIn.Language = SystemLanguage.German;
			value.SetValue(null, LOCALIZATION.DEFAULT);
			Assert.Equal("Rekord : 42", Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new[] { "42" }));
			StandIn.Language = SystemLanguage.Japanese;
			value.SetValue(null, LOCALIZATION.DEFAULT);
			// Japanese has no translation here, so the English text comes back, with "[1]" left in
			// place when no parameters are given.
			Assert.Equal("Record : [1]", Localization.GetText(TEXT_ID.END_LEVEL_RECORD));
		}
		finally
		{
			// Restores English and clears the cache so later tests get English texts.
			StandIn.Language = SystemLanguage.English;
			value.SetValue(null, LOCALIZATION.DEFAULT);
		}
	}

	[Fact]
	public void BlobsKeepTheLarger()
	{
		PlayerProgress.Init("t_", new Leaderboard[0], new Achievement[0], new Blob[0]);
		Blob plain = new Blob("p", 1);
		// A plain Blob keeps the last value written, so "a" replaces "b".
		plain.SetValue(0, "b");
		plain.SetValue(0, "a");
		Assert.Equal("a", plain.GetValue(0));
		BlobInt ints = new BlobInt("i", 1);
		// BlobInt compares as numbers: 12 beats 7, although "7" would sort after "12" as a string.
		ints.SetValue(0, "12");
		ints.SetValue(0, "7");
		Assert.Equal("12", ints.GetValue(0));
		BlobString strings = new BlobString("s", 1);
		// BlobString keeps the larger digit at each position: "1020" and "0301" merge to 1,3,2,1,
		// giving "1321".
		strings.SetValue(0, "1020");
		strings.SetValue(0, "0301");
		Assert.Equal("1321", strings.GetValue(0));
		BlobInt loaded = new BlobInt("i", 1);
		// A new BlobInt with the same name "i" loads the stored "12", so values are kept by blob
		// name.
		loaded.Load();
		Assert.Equal("12", loaded.GetValue(0));
	}

	[Fact]
	public void LevelStatisticReadsUpdatesAndWrites()
	{
		// A leading 3 reads as two stars, and text that cannot be parsed gives LOCKED.
		LevelStatistic stored = new LevelStatistic("3 500 2.5 4 1 2 1 0 1 0 0");
		Assert.Equal(STAR_COUNT.TWO, stored.starCount);
		Assert.Equal(STAR_COUNT.LOCKED, new LevelStatistic("broken").starCount);
		// A SKIP result does not count as better, even with a higher score, so Update returns
		// false and nothing changes.
		Assert.False(stored.Update(new LevelStatistic(STAR_COUNT.SKIP, 900, 1f, new[] { 9, 9 }, new[] { 9, 9, 9 }, new[] { 9, 9, 9 })));
		Assert.Equal("3 500 2.5 4 1 2 1 0 1 0 0", stored.ToString());
		Assert.True(stored.Update(new LevelStatistic(STAR_COUNT.THREE, 600, 1.5f, new[] { 1, 5 }, new[] { 3, 0, 0 }, new[] { 0, 0, 2 })));
		// The three-star result replaces star count, score and height, and the trailing arrays
		// merge by element maximum: {4,1} with {1,5} gives {4,5}, {2,1,0} with {3,0,0} gives
		// {3,1,0}, {1,0,0} with {0,0,2} gives {1,0,2}.
		Assert.Equal("4 600 1.5 4 5 3 1 0 1 0 2", stored.ToString());
	}

	[Fact]
	public void ProgressIsKeptInPlayerPrefs()
	{
		// Factories build fresh objects for each Init, so the second Init acts like a restart that
		// must reload everything from prefs.
		System.Func<Leaderboard[]> boards = () => new[] { new Leaderboard("total", 7) };
		System.Func<Achievement[]> achievements = () => new[] { new Achievement("a", "b", 3), new Achievement("c", "d", 4) };
		System.Func<Blob[]> blobs = () => new Blob[] { new BlobInt("n", 2) };
		PlayerProgress.Init("k_", boards(), achievements(), blobs());
		PlayerProgress.NewHighScore(0, 300);
		// The lower score does not replace 300, as the total read after the restart shows.
		PlayerProgress.NewHighScore(0, 200);
		Assert.True(PlayerProgress.UnlockAchievement(1));
		Assert.False(PlayerProgress.UnlockAchievement(1));
		PlayerProgress.SetBlobValueInt(0, 1, 5);
		PlayerProgress.Init("k_", boards(), achievements(), blobs());
		Assert.Equal(300, PlayerProgress.GetTotalScore());
		Assert.True(PlayerProgress.IsUnlockAchievement(1));
		Assert.False(PlayerProgress.IsUnlockAchievement(0));
		// An achievement index past the two defined ones reads as not unlocked.
		Assert.False(PlayerProgress.IsUnlockAchievement(5));
		Assert.Equal(5, PlayerProgress.GetBlobValueInt(0, 1));
	}
}
