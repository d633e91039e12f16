/*
 * Runs the game from its splash scene through Runner with a temporary prefs file and scripted
 * waits, taps, presses and keys. The tests check scenes, panels, shown text, prefs, store answers,
 * sound, ads and Flurry events. Play starts a fresh run in a chosen system language and returns
 * that run's output, and ScriptTest's More continues the same run. ToMenu taps through the splash
 * and loader to the main menu. Several tests play again, some after StandIn.Reset, to check what
 * the prefs file keeps across runs.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The menus, shop, sound, ads and texts, each test run from the splash on the example's scenes and script runner.
public class StartTests : ScriptTest
{
	public StartTests()
	{
		// FlurryAgent.Instance outlives runs, so its events are cleared here, letting tests
		// compare whole event lists.
		FlurryAgent.Instance.Events.Clear();
	}

	string Play(string script, SystemLanguage language = SystemLanguage.English)
	{
		// The output is sliced from the log's current length so that lines from earlier runs are
		// excluded.
		int start = log.ToString().Length;
		Runner.Start(prefs, language);
		More(script);
		return log.ToString().Substring(start);
	}

	[Fact]
	public void SplashFromStreamingAssetsTapSkipsThenLoaderOpensTheMainMenu()
	{
		Play("wait 0.5");
		Assert.Equal(4, Get<GUITexture>("AndroidLoader").texture.width);
		string output = More("wait 0.1\ntap 480 320\nwait 1\ntap 480 320\nwait 2.5");
		Assert.DoesNotContain("Couldn't open", output);
		// The loader scene has to be loaded before the main environment.
		Assert.True(output.IndexOf("Loading level 00_loader") < output.IndexOf("Loading level 01_main_env"));
		Assert.Equal("01_main_env", StandIn.SceneName);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(PlayerProgressDM3D)));
		// These objects carry on from the loader into the main menu, while AndroidLoader does not.
		foreach (string kept in new[] { "SoundMusic", "Flurry", "MobclixAdapter", "TapjoyManager", "RotateScreen" })
		{
			Assert.NotNull(Go(kept));
		}
		Assert.Null(Go("AndroidLoader"));
		Assert.True(Go("MainMenu").active);
		Assert.Equal("Play", Shown("START/text"));
		// Comments and blank lines are skipped, and an unknown command is reported rather than
		// run.
		Assert.Contains("unknown line: jump 3", More("# a comment\n\njump 3"));
	}

	[Fact]
	public void MainMenuSliderLevelsTogglesPanelsExitCupsRateGiftAndSocial()
	{
		string output = Play(ToMenu);
		// A second AMInputManager is added to check that the menu's manager stays GetInstance.
		new GameObject("second").AddComponent<AMInputManager>();
		output += More("wait 0.1\npress SETUP\nwait 0.5\npress SOUND\npress MUSIC\npress OPEN_FEINT");
		Assert.Same(Get<LevelSelectMenu>("LevelSelectMenu"), AMInputManager.GetInstance);
		// Toggling SOUND and MUSIC stores 0 under their prefs keys, where the default is 1.
		Assert.Equal(0, PlayerPrefs.GetInt("am_d3d_sound", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("am_d3d_music", 1));
		Assert.True(Go("SOUND/off").GetComponent<Renderer>().enabled);
		Assert.Contains("OpenFeint: dashboard", output);
		Assert.Contains("am_d3d_music = 0", More("prefs"));
		output = More("press CUPS\nwait 0.5\npress cups_slider");
		Assert.Contains("Flurry Cup_visit", output);
		Assert.Equal(Flat(TEXT_ID.CUP_NO_ALPENVILLE), Shown("hint_text"));
		// Two Escapes from the cups panel quit the game, and the press after that is not run once
		// quit is called.
		output = More("key Escape\nkey Escape\npress START");
		Assert.True(StandIn.QuitCalled);
		Assert.DoesNotContain("> press START", output);
		// Dragging 300 px to the left moves the slider to location 1 and saves that index.
		Play(ToMenu + "press START\ndrag 700,350 400,350\nwait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("dm3d_location_slider"));
		More("tap 800 350\nwait 1\ntap 800 350\nwait 1\npress slider\ntap 800 350\nwait 1\npress slider");
		// The entries past the locations each open a link when pressed: the rate link first, then
		// the gift link, in that order.
		Assert.Equal(new[] { PlayerProgressDM3D.RATE_LINK, PlayerProgressDM3D.GIFT_LINK }, StandIn.OpenedUrls.ToArray());
		// Four steps left bring the slider back to location 0. LEVEL_07 then sets level index 6
		// and loads 02_game.
		output = More("tap 160 350\nwait 1\ntap 160 350\nwait 1\ntap 160 350\nwait 1\ntap 160 350\nwait 1\npress slider\nwait 0.5\npress LEVEL_07\nwait 0.1");
		Assert.Contains("LOCATION_ALPENVILLE", output);
		Assert.Equal(0, PlayerProgressDM3D.GetCurrentLocation());
		Assert.Equal(6, PlayerProgressDM3D.GetCurrentLevel());
		Assert.Contains("02_game", output);
	}

	[Fact]
	public void LockedLocationUnlocksOnlyWhenTheStorePays()
	{
		// The unlock path goes from the main menu to the location slider, one step right to the
		// locked location, its unlock button, and then the confirmation.
		string unlock = ToMenu + "press START\nwait 0.5\ntap 800 350\nwait 1.5\npress LOCATION_UNLOCK\nwait 0.5\npress UPGRADE_YES\nwait 0.2";
		string output = Play(unlock);
		Assert.Contains("Flurry Upgrade_location_click", output);
		// With no PayNext, the store answers game_upgrade unpaid, and after the wait the location
		// is still locked.
		Assert.Contains("AppStore: game_upgrade unpaid", output);
		Assert.Equal(Flat(TEXT_ID.PURCHASE_FAIL), Shown("wait_text"));
		More("wait 2");
		Assert.Equal("01_main_env", StandIn.SceneName);
		Assert.False(PlayerProgressDM3D.IsLocationUnlock(1));
		More("press START\nwait 0.5\npress slider\nwait 0.2");
		Assert.DoesNotContain("LOCATION_FUNLAND", log.ToString());

		// With a paid answer the wait text shows PURCHASE_OK, the location panel comes back, and a
		// second later location 1 is unlocked.
		AppStore.PayNext("game_upgrade");
		More("key Escape\npress START\nwait 0.5\npress LOCATION_UNLOCK\nwait 0.5\npress UPGRADE_YES\nwait 0.2");
		Assert.Equal(Flat(TEXT_ID.PURCHASE_OK), Shown("wait_text"));
		More("wait 2");
		Assert.True(Go("LocationMenu").active);
		More("wait 1");
		Assert.True(PlayerProgressDM3D.IsLocationUnlock(1));
		// Go uses GameObject.Find, which returns null for inactive objects as well, so this only
		// shows that lock_1 is not active.
		Assert.Null(Go("lock_1"));
		Assert.Contains("LOCATION_FUNLAND", More("press slider\nwait 0.2"));
		More("press BACK\npress MAIN_MENU\npress START");
		Assert.Contains("LOCATION_DREAMISLAND", More("wait 1\npress slider\nwait 0.2"));
		More("press BACK\nwait 0.5");
		Assert.Contains("LOCATION_FUNLAND", More("press slider\nwait 0.2"));
		output = Play(ToMenu + "press SHOP\nwait 0.5");
		Assert.Contains("Flurry Shop_visit_main", output);
		Assert.Equal("Shop", StandIn.SceneName);
		Assert.Null(Go("UPGRADE"));
	}

	[Fact]
	public void ShopBombsCoinsUpgradeRestoreFreeCoinsAndResume()
	{
		Play(ToMenu + "press SHOP\nwait 0.5\npress BOMB_1\nwait 0.1");
		Assert.True(Go("NeedMenu").active);
		// A bomb the player cannot afford opens NeedMenu. Paying bcoins1 there credits 500 coins
		// and buys the bomb, leaving 200, which is shown as 00200.
		Assert.Equal(Flat(TEXT_ID.PURCHASE_NEED_COINS), Shown("need_text"));
		AppStore.PayNext("bcoins1");
		Assert.Contains("Flurry Buy_500с_popup", More("press NEED_1\nwait 0.2"));
		Assert.Equal(Flat(TEXT_ID.PURCHASE_OK), Shown("wait_text"));
		Assert.Equal("001", Shown("superbomb_count"));
		Assert.Equal("00200", Shown("coin_count"));
		More("wait 1.5\npress COINS\npress COIN_2\nwait 0.2");
		Assert.Equal(Flat(TEXT_ID.PURCHASE_FAIL), Shown("wait_text"));
		// Restore with no paid answer fails in the same way as the unpaid COIN_2.
		Assert.Contains("AppStore: game_upgrade unpaid", More("wait 1.5\npress UPGRADE\npress UPGRADE_RESTORE\nwait 0.2"));
		Assert.Equal(Flat(TEXT_ID.PURCHASE_FAIL), Shown("wait_text"));
		More("wait 1.5\npress COIN_FREE\nwait 0.5");
		Assert.True(Go("CoinsMenu").active);
		Assert.False(DM3D_Purchase.WasUpgrade());
		Assert.Equal(200, DM3D_Purchase.demolitionCoinCount);
		Assert.Contains("Tapjoy: showOffers", log.ToString());
		// Coins earned through Tapjoy are added after a pause and resume: 200 + 150 = 350.
		TapjoyConnect.Earn(150);
		More("pause\nresume\nwait 0.2");
		Assert.Equal(350, DM3D_Purchase.demolitionCoinCount);
		More("press RESUME\nwait 0.5");
		Assert.Equal("01_main_env", StandIn.SceneName);
		// With returnToGame set, RESUME loads 02_game instead of going back to the main menu.
		ShopMenu.returnToGame = true;
		Assert.Contains("02_game", More("press SHOP\nwait 0.5\npress RESUME\nwait 0.1"));
	}

	[Fact]
	public void MenusShowStarsLevelsAndCupsKeptAcrossRuns()
	{
		Play(ToMenu);
		PlayerProgressDM3D.SetCurrentLocation(0);
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			PlayerProgressDM3D.SetCurrentLevel(i);
			// Location 0 gets two stars on level 0 and three stars on every other level, so the
			// menu later shows 2 + 3 × 19 = 59 stars and 20 levels.
			PlayerProgressDM3D.EndLevel(new LevelStatistic(i < 1 ? STAR_COUNT.TWO : STAR_COUNT.THREE, 1000 + i, 0, new int[2], new int[3], new int[3]));
		}
		// Reset followed by Play shows that the results were written to the prefs file and read
		// back in a new run.
		StandIn.Reset();
		Play(ToMenu + "press START\nwait 0.5");
		Assert.Equal("59", Shown("stars_0"));
		Assert.Equal("20", Shown("levels_0"));
		Assert.Equal("00", Shown("levels_1"));
		More("press MAIN_MENU\npress CUPS\nwait 0.5\npress cups_slider");
		// The silver cup shows while level 0 has only two stars. After that level is raised to
		// three, the next run shows gold.
		Assert.Equal("cup_silver", Get<Renderer>("cup_Alpenville").sharedMaterials[1].name);
		Assert.Equal(Flat(TEXT_ID.CUP_SILVER_ALPENVILLE), Shown("hint_text"));
		PlayerProgressDM3D.SetCurrentLevel(0);
		PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.THREE, 900, 0, new int[2], new int[3], new int[3]));
		// The lower score of 900 does not replace level 0's 1000.
		Assert.Equal(1000, PlayerProgressDM3D.GetHighScore());
		StandIn.Reset();
		Play(ToMenu + "press CUPS\nwait 0.5");
		Assert.Equal("cup_gold", Get<Renderer>("cup_Alpenville").sharedMaterials[1].name);
		Assert.True(Go("cup_back_0").active);
		Assert.Null(Go("cup_back_1"));
	}

	[Fact]
	public void MenuMusicToggledAndKeptEffectsOnlyWithSound()
	{
		Play(ToMenu);
		AudioSource music = Get<SoundMusic>("SoundMusic")._audio;
		Assert.Equal("music_menu", music.clip.name);
		Assert.True(music.isPlaying);
		More("press SETUP\nwait 0.5\npress MUSIC\npause\nresume");
		// Music that is turned off stays off through pause and resume. With sound off, the menu's
		// own AudioSource does not play on CUPS.
		Assert.False(music.isPlaying);
		More("press SOUND\nwait 0.3\npress CUPS");
		Assert.False(Get<AudioSource>("LevelSelectMenu").isPlaying);
		// The next run reads the saved settings, so the music starts silent until both toggles are
		// turned back on.
		Play(ToMenu);
		music = Get<SoundMusic>("SoundMusic")._audio;
		Assert.False(music.isPlaying);
		More("press SETUP\nwait 0.5\npress MUSIC\npress SOUND\npress CUPS");
		Assert.True(music.isPlaying);
		Assert.True(Get<AudioSource>("LevelSelectMenu").isPlaying);
		SoundMusic.PlayLocationMusic(0);
		Assert.Equal("music_location", music.clip.name);
		More("wait 2.5");
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(Sound)));
		SoundMusic.PlayLevelEnd(true);
		Assert.Equal("music_win", music.clip.name);
		SoundMusic.PlayLevelEnd(false);
		Assert.Equal("music_lose", music.clip.name);
	}

	[Fact]
	public void BannerHiddenOnMenusShownUnlessUpgradedFlurryEventsAndSessions()
	{
		// Pause and resume end one Flurry session and start another, and the banner is hidden on
		// the upgrade menu.
		string output = Play(ToMenu + "press UPGRADE\nwait 0.5\npause\nresume");
		Assert.True(Go("UpgradeMenu").active);
		Assert.Contains("FlurryAgent: start session", output);
		Assert.Contains("Flurry Upgrade_menu_click", output);
		Assert.Contains("HIDE_BANNER True", output);
		Assert.Equal(new[] { "Upgrade_menu_click" }, FlurryAgent.Instance.Events.ToArray());
		Assert.Contains("FlurryAgent: end session", output);
		MobclixAdapter.Show(BANNER_POSITION.MIDDLE);
		Assert.True(MobclixAndroid.HasBanner);
		MobclixAdapter.Hide();
		Assert.True(MobclixAndroid.Hidden);
		AppStore.PayNext("game_upgrade");
		More("press UPGRADE_YES\nwait 0.2");
		// Once the upgrade is paid, Show creates no banner, and the adapter object is gone a frame
		// later.
		MobclixAdapter.Show(BANNER_POSITION.LEFT);
		Assert.False(MobclixAndroid.HasBanner);
		More("wait 0.1");
		Assert.Null(Go("MobclixAdapter"));
		Flurry.LogEvent("First_start", true);
		Play("wait 0.1");
		Flurry.LogEvent("First_start", true);
		// The once-only flag keeps First_start to a single entry, even across a new Play.
		Assert.Single(FlurryAgent.Instance.Events, "First_start");
	}

	[Fact]
	public void TextsInTheSystemLanguageWithParameters()
	{
		// German as the system language gives German shop text, and the same language fills the
		// parameter into END_LEVEL_RECORD.
		Play(ToMenu + "press SHOP\nwait 0.5", SystemLanguage.German);
		Assert.Equal("Bomben", Shown("BOMBS/text"));
		Assert.Equal("Rekord : 1200", Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new[] { "1200" }));
		// The cached language is cleared so that the next run reads the new system language.
		LanguageUnread();
		Play(ToMenu, SystemLanguage.Russian);
		Assert.Equal("Играть", Shown("START/text"));
		LanguageUnread();
		CultureInfo machine = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
		File.WriteAllText(prefs + ".txt", ToMenu);
		// Program.Main runs the script file with the given prefs. The language then comes from the
		// fr-FR UI culture, which gives French text.
		Program.Main(new[] { prefs + ".txt", "--prefs", prefs });
		// The culture is restored before the assertion, so a failing check does not leave fr-FR
		// set.
		CultureInfo.CurrentUICulture = machine;
		File.Delete(prefs + ".txt");
		Assert.Equal("Jouer", Shown("START/text"));
	}
}
