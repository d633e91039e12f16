/*
 * Stores this game's progress through PlayerProgress: one total-score leaderboard, one achievement
 * per ACHIEVEMENT value, and a "levels" blob holding one LevelStatistic per location and level.
 * Plain PlayerPrefs keys under the dm3d_ prefix hold the current location and level, the loss
 * counts and the location locks. The current location and level choose the entry that EndLevel,
 * LoseLevel, GetSkipCount and GetHighScore work on, so they must be set before those calls. Reads
 * of statistics and achievements first initialise the tables if Init has not run.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProgressDM3D : PlayerProgress
{
	[System.NonSerialized]
	public static GAME_VERSION version = GAME_VERSION.AndroidMarket;

	[System.NonSerialized]
	public static string _PREFIX = "dm3d_";

	[System.NonSerialized]
	public static string DEFAULT_NAME = "Player";

	[System.NonSerialized]
	public static int HALF_MAX_SCORE = 200000;

	[System.NonSerialized]
	public static int MAX_SCORE = 600000;

	[System.NonSerialized]
	public static string RATE_LINK = "https://market.android.com/details?id=YOUR_APP_ID";

	[System.NonSerialized]
	public static string GIFT_LINK = "mailto:?subject=Demolition%20Master%203D&body=https://market.android.com/details?id=YOUR_APP_ID";

	public static void AddPlayerProgressDM3D()
	{
		// Adds a new object only when no progress instance exists yet.
		if (!_this)
		{
			new GameObject("PlayerProgressDM3D").AddComponent(typeof(PlayerProgressDM3D));
		}
	}

	public override void Init()
	{
		InitProgress();
	}

	private static void InitProgress()
	{
		Achievement[] achievements = new Achievement[(int)ACHIEVEMENT.TOTAL];
		for (int i = 0; i < achievements.Length; i++)
		{
			// Each achievement's id is its index in ACHIEVEMENT, so the index and the id always
			// agree.
			achievements[i] = new Achievement(((ACHIEVEMENT)i).ToString(), string.Empty, (long)i);
		}
		PlayerProgress.Init(_PREFIX, new Leaderboard[] { new Leaderboard("Total score", 0L) }, achievements, new Blob[] { new Blob("levels", CONST.LOCATION_COUNT * CONST.LEVEL_COUNT) });
	}

	private static void Ready()
	{
		// Lazy setup for calls made before Init has run: an empty blob table means nothing has
		// been initialised.
		if (_blobs.Length == 0)
		{
			InitProgress();
		}
	}

	public static int GetCurrentLocation()
	{
		return AM_Code.GetInt(_PREFIX + "location", 0);
	}

	public static void SetCurrentLocation(int location)
	{
		AM_Code.SetInt(_PREFIX + "location", location);
	}

	public static int GetCurrentLevel()
	{
		return AM_Code.GetInt(_PREFIX + "level", 0);
	}

	public static void SetCurrentLevel(int level)
	{
		AM_Code.SetInt(_PREFIX + "level", level);
	}

	private static int GetCurrentIndex()
	{
		// Flat blob index: location 1, level 3 gives LEVEL_COUNT + 3.
		return (GetCurrentLocation() * CONST.LEVEL_COUNT) + GetCurrentLevel();
	}

	private static LevelStatistic GetLevelStatistic(int index)
	{
		Ready();
		return new LevelStatistic(GetBlobValue(0, index));
	}

	private static int GetStars(LevelStatistic statistic)
	{
		// Stored star counts are one higher than the stars shown: starCount 1 gives 0 stars, 2
		// gives 1, and anything from 4 up gives 3. A level counts as passed from 1 star.
		return Mathf.Clamp((int)statistic.starCount - 1, 0, 3);
	}

	public static void EndLevel(LevelStatistic levelStatistic)
	{
		// Merges the new result into the stored one with LevelStatistic.Update and saves it. It
		// then re-sums the points of every level as the leaderboard score and unlocks, per
		// location, the silver achievement when every level is passed and the gold one when every
		// level has 3 stars.
		int index = GetCurrentIndex();
		LevelStatistic statistic = GetLevelStatistic(index);
		statistic.Update(levelStatistic);
		SetBlobValue(0, index, statistic.ToString());
		long total = 0L;
		for (int i = 0; i < CONST.LOCATION_COUNT * CONST.LEVEL_COUNT; i++)
		{
			total += GetLevelStatistic(i).points;
		}
		NewHighScore(0, total);
		for (int location = 0; location < CONST.LOCATION_COUNT; location++)
		{
			if (GetLocationLevels(location) == CONST.LEVEL_COUNT)
			{
				UnlockAchievement((int)ACHIEVEMENT.SilverSnowman + location);
			}
			if (GetLocationStars(location) == CONST.LEVEL_COUNT * 3)
			{
				UnlockAchievement((int)ACHIEVEMENT.GoldSnowman + location);
			}
		}
	}

	public static void LoseLevel(int redActivatedCount)
	{
		// Adds one to the current level's loss count, the same key that GetSkipCount reads.
		AM_Code.SetInt(_PREFIX + "lose_" + GetCurrentIndex(), GetSkipCount() + 1);
	}

	public static int GetSkipCount()
	{
		return AM_Code.GetInt(_PREFIX + "lose_" + GetCurrentIndex(), 0);
	}

	public static int GetHighScore()
	{
		return GetLevelStatistic(GetCurrentIndex()).points;
	}

	public static bool IsAchievementUnlock(ACHIEVEMENT achievement)
	{
		Ready();
		return IsUnlockAchievement((int)achievement);
	}

	public static int GetLocationStars(int location)
	{
		int result = 0;
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			result += GetStars(GetLevelStatistic((location * CONST.LEVEL_COUNT) + i));
		}
		return result;
	}

	public static int GetLocationLevels(int location)
	{
		int result = 0;
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			if (GetStars(GetLevelStatistic((location * CONST.LEVEL_COUNT) + i)) > 0)
			{
				result++;
			}
		}
		return result;
	}

	public static int GetAllStars()
	{
		int result = 0;
		for (int i = 0; i < CONST.LOCATION_COUNT; i++)
		{
			result += GetLocationStars(i);
		}
		return result;
	}

	public static bool IsLastLevelPass()
	{
		return GetStars(GetLevelStatistic((CONST.LOCATION_COUNT * CONST.LEVEL_COUNT) - 1)) > 0;
	}

	public static bool IsLocationUnlock(int location)
	{
		// Lock values: 0 is locked, 1 is unlocked, and -1 is bought but not yet unlocked. Location
		// 0 is always open.
		return location == 0 || AM_Code.GetInt(_PREFIX + "location_lock_" + location, 0) == 1;
	}

	public static bool MustLocationUnlock(int location)
	{
		return location != 0 && AM_Code.GetInt(_PREFIX + "location_lock_" + location, 0) == -1;
	}

	public static void UnlockLocation(int location)
	{
		AM_Code.SetInt(_PREFIX + "location_lock_" + location, 1);
	}

	public static string GetPlayerName()
	{
		// The name is kept directly in PlayerPrefs under the same prefix; "Player" is returned
		// until one is set.
		return PlayerPrefs.GetString(_PREFIX + "player_name", DEFAULT_NAME);
	}

	public static void SetPlayerName(string value)
	{
		PlayerPrefs.SetString(_PREFIX + "player_name", value);
	}

	public static void RateApp()
	{
		AlwaysFullScreen.OpenURL(RATE_LINK);
	}

	public static void GiftApp()
	{
		AlwaysFullScreen.OpenURL(GIFT_LINK);
	}

	public static void GC_OpenLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public static void GC_OpenAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public static void OF_OpenDashboard()
	{
		OpenFeint.LaunchDashboard();
	}
}
