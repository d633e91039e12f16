/*
 * Checks PlayerProgressDM3D's level results, stars, scores, achievements, location locks and skip
 * counts, DM3D_Purchase's coins, bombs and store answers, and the Flurry and Mobclix adapters.
 * Every test runs on the fresh progress the constructor creates. Win sets the current location and
 * level and then ends the level with the given stars and points; MenuTests reuses it. Store
 * answers arrive only on a later StandIn.Step and are unpaid unless AppStore.PayNext named the
 * item.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	public ProgressTests()
	{
		StandIn.PrefsFile = null;
		StandIn.Reset();
		PlayerProgressDM3D.AddPlayerProgressDM3D();
	}

	/// <summary>
	/// The location and level have to be set before EndLevel, because EndLevel records its result
	/// for the current pair.
	/// </summary>
	internal static void Win(int location, int level, STAR_COUNT stars, int points)
	{
		PlayerProgressDM3D.SetCurrentLocation(location);
		PlayerProgressDM3D.SetCurrentLevel(level);
		PlayerProgressDM3D.EndLevel(new LevelStatistic(stars, points, 2f, new int[2], new int[3], new int[3]));
	}

	[Fact]
	public void WonLevelIsStoredAndMerged()
	{
		// Results on one level merge by keeping the best of each. After 2 stars/5000, 1/3000 and
		// 3/4000 the level holds 3 stars and 5000 points, and it still counts as one level.
		Win(0, 3, STAR_COUNT.TWO, 5000);
		Win(0, 3, STAR_COUNT.ONE, 3000);
		Assert.Equal(5000, PlayerProgressDM3D.GetHighScore());
		Assert.Equal(2, PlayerProgressDM3D.GetLocationStars(0));
		Win(0, 3, STAR_COUNT.THREE, 4000);
		Assert.Equal(5000, PlayerProgressDM3D.GetHighScore());
		Assert.Equal(3, PlayerProgressDM3D.GetAllStars());
		Assert.Equal(1, PlayerProgressDM3D.GetLocationLevels(0));
		Assert.Equal(5000, PlayerProgress.GetTotalScore());

		// Only the prefix of the saved entry is checked. The entry sits under the player key
		// prefix plus bl_levels_ and a three-digit level number.
		Assert.StartsWith("4 5000 ", (string)StandIn.Prefs[PlayerProgress.GetKeyPefix() + "bl_levels_003"]);
	}

	[Fact]
	public void CupsUnlockAtSilverAndGold()
	{
		// One-star wins on every level but the last, followed by a SKIP on the last level, are not
		// enough for CheerfulCarousel. A real win of the last level unlocks it.
		for (int i = 0; i < CONST.LEVEL_COUNT - 1; i++)
		{
			Win(1, i, STAR_COUNT.ONE, 100);
		}
		Assert.False(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel));
		Win(1, CONST.LEVEL_COUNT - 1, STAR_COUNT.SKIP, 0);
		Assert.False(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel));
		Win(1, CONST.LEVEL_COUNT - 1, STAR_COUNT.THREE, 100);
		Assert.True(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel));
		Assert.False(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel));
		Assert.False(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman));
		// Three stars on every level of location 1 unlock GoldWheel, while SilverSnowman and
		// GoldPalm stay locked.
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			Win(1, i, STAR_COUNT.THREE, 100);
		}
		Assert.True(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel));
		Assert.False(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldPalm));
	}

	[Fact]
	public void LocationLockStates()
	{
		Assert.True(PlayerProgressDM3D.IsLocationUnlock(0));
		Assert.False(PlayerProgressDM3D.IsLocationUnlock(1));
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(1));
		// Buying FUNLAND only marks location 1 as needing an unlock, and location 2 is not
		// affected. UnlockLocation then unlocks it and clears that mark.
		DM3D_Purchase.ItemWasPurchase(DM3D_ITEM.FUNLAND);
		Assert.False(PlayerProgressDM3D.IsLocationUnlock(1));
		Assert.True(PlayerProgressDM3D.MustLocationUnlock(1));
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(2));
		PlayerProgressDM3D.UnlockLocation(1);
		Assert.True(PlayerProgressDM3D.IsLocationUnlock(1));
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(1));
	}

	[Fact]
	public void SkipCountAfterLoss()
	{
		PlayerProgressDM3D.SetCurrentLevel(4);
		Assert.Equal(0, PlayerProgressDM3D.GetSkipCount());
		// A loss on level 4 gives one skip, and moving to level 5 brings the count back to 0.
		PlayerProgressDM3D.LoseLevel(1);
		Assert.Equal(1, PlayerProgressDM3D.GetSkipCount());
		PlayerProgressDM3D.SetCurrentLevel(5);
		Assert.Equal(0, PlayerProgressDM3D.GetSkipCount());
	}

	[Fact]
	public void SuperBombsForCoins()
	{
		Assert.False(DM3D_Purchase.UseAerobomb());
		Assert.False(DM3D_Purchase.PurchaseSuperBomb(0));
		Assert.Equal(0, DM3D_Purchase.superBombCount);
		// BCOINS1 gives 500 coins. Superbomb 1 is refused at that balance, while superbomb 0 costs
		// 300 and leaves 200.
		DM3D_Purchase.ItemWasPurchase(DM3D_ITEM.BCOINS1);
		Assert.False(DM3D_Purchase.PurchaseSuperBomb(1));
		Assert.Equal(500, DM3D_Purchase.demolitionCoinCount);
		Assert.True(DM3D_Purchase.PurchaseSuperBomb(0));
		Assert.Equal(200, DM3D_Purchase.demolitionCoinCount);
		Assert.Equal(1, DM3D_Purchase.superBombCount);
		Assert.True(DM3D_Purchase.UseAerobomb());
		Assert.False(DM3D_Purchase.UseAerobomb());
	}

	[Fact]
	public void StoreAnswersUnpaidUnlessTheTestPays()
	{
		var answers = new List<bool>();
		AM_Purchase.DeferredResultDelegate credit = ok =>
		{
			answers.Add(ok);
			if (ok)
			{
				DM3D_Purchase.ItemWasPurchase(DM3D_ITEM.BCOINS2);
			}
		};
		Assert.Equal(AM_BUY_ERROR.NO_ERROR, DM3D_Purchase.BuyItem(DM3D_ITEM.BCOINS2, credit));
		// While a BuyItem is pending, Restore is refused and adds no answer. The first answer only
		// arrives on the next Step.
		Assert.Equal(AM_BUY_ERROR.NOT_PREVIOUS_COMPLETE, DM3D_Purchase.Restore(credit));
		Assert.Empty(answers);
		StandIn.Step();
		Assert.Equal(new[] { false }, answers);
		Assert.Equal(0, DM3D_Purchase.demolitionCoinCount);
		Assert.Equal(AM_BUY_ERROR.NO_ERROR, DM3D_Purchase.Restore(credit));
		StandIn.Step();
		Assert.False(DM3D_Purchase.WasUpgrade());

		AppStore.PayNext("bcoins2");
		DM3D_Purchase.BuyItem(DM3D_ITEM.BCOINS2, credit);
		StandIn.Step();
		Assert.Equal(new[] { false, false, true }, answers);
		// The paid answer credits BCOINS2 once, which takes the balance from 0 to 1800.
		Assert.Equal(1800, DM3D_Purchase.demolitionCoinCount);
	}

	[Fact]
	public void FlurryOnceOnlyEventIsLoggedOnce()
	{
		int before = FlurryAgent.Instance.Events.Count;
		// An event logged with true is recorded once per run, while a plain event is recorded
		// every time it is logged.
		Flurry.LogEvent("First_win", true);
		Flurry.LogEvent("First_win", true);
		Flurry.LogEvent("Shop_visit_main");
		Flurry.LogEvent("Shop_visit_main");
		Assert.Equal(new[] { "First_win", "Shop_visit_main", "Shop_visit_main" }, FlurryAgent.Instance.Events.GetRange(before, 3));
		Assert.Equal(before + 3, FlurryAgent.Instance.Events.Count);
	}

	[Fact]
	public void MobclixBannerStates()
	{
		new GameObject("MobclixAdapter").AddComponent<MobclixAdapter>();
		// One Step lets the adapter start before its static Show and Hide are used.
		StandIn.Step();
		int created = MobclixAndroid.Creations;
		MobclixAdapter.Show(BANNER_POSITION.LEFT);
		Assert.True(MobclixAndroid.HasBanner && !MobclixAndroid.Hidden);
		Assert.Equal(0f, MobclixAndroid.X);
		MobclixAdapter.Hide();
		Assert.True(MobclixAndroid.Hidden);
		MobclixAdapter.Show(BANNER_POSITION.LEFT);
		Assert.False(MobclixAndroid.Hidden);
		// Showing at the same position after Hide only unhides the banner and creates nothing new.
		// A new position creates another banner, and RIGHT places it at Screen.width - 320.
		Assert.Equal(created + 1, MobclixAndroid.Creations);
		MobclixAdapter.Show(BANNER_POSITION.RIGHT);
		Assert.Equal(created + 2, MobclixAndroid.Creations);
		Assert.Equal(Screen.width - 320f, MobclixAndroid.X);
		// Hide(true) removes the banner instead of hiding it.
		MobclixAdapter.Hide(true);
		Assert.False(MobclixAndroid.HasBanner);
		Assert.Empty(StandIn.Exceptions);
	}
}
