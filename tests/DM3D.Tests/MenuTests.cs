/*
 * Drives the level-select, cups, shop and older 3D menu scripts through small hand-built scenes
 * and simulated taps, then checks which panels they activate, what they store and what they
 * display. Each test either calls BuildMainMenu or passes its own builder to Load. Load registers
 * the builder as a scene, loads it and steps two frames, so the scripts have started before any
 * tap. The constructor and Dispose reset StandIn and the static menu flags, so state kept in
 * statics does not carry from one test to the next. Store purchases answer unpaid unless
 * AppStore.PayNext names the item first.
 */
using System;
using UnityEngine;
using Xunit;

// An AMFont whose shown text can be read back from its mesh (one quad a symbol, line breaks dropped).
public class FontProbe : AMFont
{
	/// <summary>
	/// The UV scale is set to one so that the UVs this font writes are in the form
	/// ScriptTest.Glyphs matches against AMChar's table.
	/// </summary>
	public FontProbe() => _mulUV = new Vector2(1, 1);

	/// <summary>
	/// Reads back one symbol for every four UVs, which is one quad per glyph. A null or empty UV
	/// array gives an empty string.
	/// </summary>
	public string Shown() => ScriptTest.Glyphs(_uv);
}

public class MenuTests : IDisposable
{
	/// <summary>
	/// These fields are assigned inside BuildMainMenu's builder, so they only hold objects after it
	/// has run. The shop test also reassigns waitMenu.
	/// </summary>
	LevelSelectMenu menu;
	AMMenu locMenu, levelMenu, cupsMenu, waitMenu;
	LevelSelectSlider slider;
	FontProbe waitText, hint;

	public MenuTests()
	{
		// ScriptTest points prefs at a temp file for each test, whereas these tests clear
		// PrefsFile before the reset.
		StandIn.PrefsFile = null;
		StandIn.Reset();
		// The flags are static and outlive scene loads, so they are cleared here to keep one
		// test's value out of the next.
		LevelSelectMenu.openLevels = LevelSelectMenu.openCups = ShopMenu.openUpgrade = false;
		// Progress has to exist before the tests call PlayerProgressDM3D's static methods or build
		// a menu that reads it.
		PlayerProgressDM3D.AddPlayerProgressDM3D();
	}

	public void Dispose()
	{
		StandIn.Reset();
		// CONST.NO_WOOD_BURN is static, so it is set back to true after every test.
		CONST.NO_WOOD_BURN = true;
	}

	// ---- fixture: the few objects each menu script looks up, built as a scene so Awake sees them

	static void Load(Action build)
	{
		// The builder runs when the scene loads, and the two steps that follow let the added
		// scripts start before the test uses them.
		StandIn.RegisterScene("menu_test", build);
		Application.LoadLevel("menu_test");
		Run(2);
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) StandIn.Step();
	}

	static void Tap(float x, float y)
	{
		var p = new Vector2(x, y);
		// The touch begins and ends at the same point on separate frames. A third frame with no
		// touches follows, so the next Tap starts from an empty input.
		StandIn.SetTouches(StandIn.MakeTouch(0, p, Vector2.zero, TouchPhase.Began));
		StandIn.Step();
		StandIn.SetTouches(StandIn.MakeTouch(0, p, Vector2.zero, TouchPhase.Ended));
		StandIn.Step();
		StandIn.SetTouches();
		StandIn.Step();
	}

	static GameObject Go(string name, UnityEngine.Object parent) => SceneKit.Go(name, parent);

	static T Add<T>(string name, UnityEngine.Object parent) where T : Component => Go(name, parent).AddComponent<T>();

	/// <summary>
	/// With the MiddleCenter default the element's centre sits where the tests tap as (480, 320).
	/// </summary>
	static T Centred<T>(T e, float w, float h, ANCHOR anchor = ANCHOR.MiddleCenter) where T : AMInputElementGuiBase
	{
		e.anchor = anchor;
		e.size = new Vector2(w, h);
		return e;
	}

	static AMFont[] Fonts(int n, UnityEngine.Object parent)
	{
		var fonts = new AMFont[n];
		for (int i = 0; i < n; i++) fonts[i] = Add<AMFont>("font" + i, parent);
		return fonts;
	}

	static GameObject[] Gos(int n, UnityEngine.Object parent)
	{
		var list = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			list[i] = Go("go" + i, parent);
			list[i].AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		}
		return list;
	}

	void BuildMainMenu()
	{
		Load(() =>
		{
			var root = Go("LevelSelectMenu", null);
			root.AddComponent<Camera>();
			root.AddComponent<AudioSource>();
			menu = root.AddComponent<LevelSelectMenu>();
			menu.additionCameras = new Camera[0];
			// locMenu is both startMenu and locationSelectMenu, so it is the panel that is active
			// after load.
			menu.startMenu = menu.locationSelectMenu = locMenu = Add<AMMenu>("locations", menu);
			menu.levelSelectMenu = levelMenu = Add<AMMenu>("levels", menu);
			menu.cupsMenu = cupsMenu = Add<AMMenu>("cups", menu);
			menu.loading = Add<AMMenu>("loading", menu);
			waitMenu = Add<AMMenu>("wait", menu);
			var other = Go("other", menu);
			menu.textToLocalize = Fonts(4, other);
			menu.platformGO = new GameObject[11]; // no upgrade button: LOCATION_UNLOCK buys through the store
			menu.turnOff = Gos(2, other);
			menu.setupButtons = new[] { Go("setup0", other).transform, Go("setup1", other).transform };
			menu.setupBack = Add<AMInputElementGuiTexture1x3>("setupBack", menu);
			menu.setupBack.textureRect = new Rect[3];
			// The wait text and camomile sit under waitMenu, which is the panel the unlock button
			// opens while a purchase answer is pending.
			menu.waitText = waitText = Add<FontProbe>("waitText", waitMenu);
			menu.camomile = Go("camomile", waitMenu);

			// Anchored LowerCenter at 200x100, this button is reached by a tap at (480, 50), clear
			// of the slider's centre.
			var unlock = Centred(Add<LevelSelectButton>("unlock", Add<AMInputElementBase>("unlockParent", locMenu)), 200, 100, ANCHOR.LowerCenter);
			unlock.action = LEVEL_SELECT_ACTION.LOCATION_UNLOCK;
			unlock.activeMenu = waitMenu;
			// The slider is 960x400 and centred. A tap 300 px right or left of centre moves it by
			// one location, and a tap at the centre enters the location it shows.
			menu.slider = slider = Centred(Add<LevelSelectSlider>("slider", locMenu), 960, 400);
			slider.unlockButton = unlock;
			slider.locations = Gos(3, other);
			slider.points = Gos(3, other);
			slider.starProgress = Fonts(3, other);
			slider.levelProgress = Fonts(3, other);
			slider.lockProgress = new AMFont[2];
			// There are two lock displays for three locations, because location 0 starts unlocked
			// (see ProgressTests.LocationLockStates).
			for (int i = 0; i < 2; i++) slider.lockProgress[i] = Add<AMFont>("text", Go("stars", Add<AMInputElementGuiTexture1x1>("lock" + i, other)));

			var cups = Centred(Add<LevelSelectSliderCups>("cupsSlider", cupsMenu), 960, 400);
			cups.locations = Gos(3, other);
			cups.cupBacks = Gos(3, other);
			cups.points = Gos(3, other);
			cups.cupMaterials = new[] { new Material(), new Material(), new Material() };
			cups.fxs = new ParticleEmitter[0];
			// The hint font's parent is hintBack, and the cups test reads whether the hint is
			// shown through hint.transform.parent.
			var hintBack = Add<AMInputElementGuiTexture3X1>("hint", cups);
			hintBack.textureRect = new Rect[3];
			cups.hintText = hint = Add<FontProbe>("hintText", hintBack);
		});
	}

	/// <summary>
	/// Newlines are dropped to match FontProbe.Shown, which cannot show line breaks.
	/// </summary>
	static string Text(TEXT_ID id) => Localization.GetText(id).Replace("\n", "");

	// ---- the location slider (LevelSelectSlider) and LevelSelectButton

	[Fact]
	public void SliderCentreSendsTheLocationsAction()
	{
		// The saved current location 2 gets replaced: the slider starts at its stored index, 0 by
		// default, and the centre tap enters that location.
		PlayerProgressDM3D.SetCurrentLocation(2);
		BuildMainMenu();
		Assert.True(locMenu.gameObject.active);
		Tap(480, 320);
		Assert.Equal(0, PlayerProgressDM3D.GetCurrentLocation());
		Assert.True(levelMenu.gameObject.active);
		Assert.False(locMenu.gameObject.active);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void SliderArrowsMoveIt()
	{
		BuildMainMenu();
		// Tapping right of centre moves the slider to location 1. The 30 frames let the move
		// finish before the index is read, and the index is also saved under dm3d_location_slider.
		Tap(480 + 300, 320);
		Run(30);
		Assert.Equal(1, slider.GetCurrentLocatin());
		Assert.Equal(1, AM_Code.GetInt("dm3d_location_slider", 0));
		Tap(480 - 300, 320);
		Run(30);
		Assert.Equal(0, slider.GetCurrentLocatin());
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void LockedLocationCentreDoesNothingUntilUnlocked()
	{
		// The slider starts on location 1, which is locked on fresh progress, so the centre tap
		// leaves location 2 and locMenu as they were.
		AM_Code.SetInt("dm3d_location_slider", 1);
		PlayerProgressDM3D.SetCurrentLocation(2);
		BuildMainMenu();
		Tap(480, 320);
		Assert.Equal(2, PlayerProgressDM3D.GetCurrentLocation());
		Assert.True(locMenu.gameObject.active);

		// After the unlock the scene is built again, and the same centre tap now enters location
		// 1.
		PlayerProgressDM3D.UnlockLocation(1);
		BuildMainMenu();
		Tap(480, 320);
		Assert.Equal(1, PlayerProgressDM3D.GetCurrentLocation());
		Assert.True(levelMenu.gameObject.active);
		Assert.Empty(StandIn.Exceptions);
	}

	[Fact]
	public void UnlockWithTheStoreUnpaidFailsAndUnlocksNothing()
	{
		AM_Code.SetInt("dm3d_location_slider", 1);
		BuildMainMenu();
		// This tap hits the unlock button. No PayNext was given, so the store will answer unpaid.
		Tap(480, 320 - 270);
		Assert.True(waitMenu.gameObject.active);
		// The store answers on a later frame, so the fail text is only checked after stepping.
		Run(3);
		Assert.Equal(Text(TEXT_ID.PURCHASE_FAIL), waitText.Shown());
		Assert.False(menu.camomile.active);
		Assert.False(PlayerProgressDM3D.IsLocationUnlock(1));
		// MustLocationUnlock also stays false, so a failed purchase does not even mark the
		// location as bought.
		Assert.False(PlayerProgressDM3D.MustLocationUnlock(1));
		// After 35 more frames the wait panel has closed, the location panel is back, and the
		// slider is still on 1.
		Run(35);
		Assert.True(locMenu.gameObject.active);
		Assert.Equal(1, slider.GetCurrentLocatin());
		Assert.Empty(StandIn.Exceptions);
	}

	// ---- the cups slider (LevelSelectSliderCups)

	[Fact]
	public void CupsHintFollowsTheCupAchievements()
	{
		BuildMainMenu();
		// The cups panel is opened directly, and the hint stays hidden until the first tap on the
		// cups slider.
		menu.ActivateMenu(cupsMenu);
		Assert.False(hint.transform.parent.gameObject.active);
		Tap(480, 320);
		Assert.True(hint.transform.parent.gameObject.active);
		Assert.Equal(Text(TEXT_ID.CUP_NO_ALPENVILLE), hint.Shown());
		// Each achievement changes the hint from the next tap on: with none the hint gives the NO
		// text, then SilverSnowman gives SILVER and GoldSnowman gives GOLD for Alpenville.
		PlayerProgress.UnlockAchievement((int)ACHIEVEMENT.SilverSnowman);
		Tap(480, 320);
		Assert.Equal(Text(TEXT_ID.CUP_SILVER_ALPENVILLE), hint.Shown());
		PlayerProgress.UnlockAchievement((int)ACHIEVEMENT.GoldSnowman);
		Tap(480, 320);
		Assert.Equal(Text(TEXT_ID.CUP_GOLD_ALPENVILLE), hint.Shown());
		Assert.Empty(StandIn.Exceptions);
	}

	// ---- the Shop's NEED button (NeedButton)

	[Fact]
	public void NeedButtonBuysCoinsThroughTheStore()
	{
		ShopMenu shop = null;
		AMMenu needMenu = null, coinsMenu = null;
		Load(() =>
		{
			var root = Go("ShopMenu", null);
			root.AddComponent<Camera>();
			root.AddComponent<AudioSource>();
			shop = root.AddComponent<ShopMenu>();
			shop.additionCameras = new Camera[0];
			// needMenu is the start panel, so the NEED_1 button, centred at (480, 320), can be
			// tapped straight after load.
			shop.startMenu = needMenu = Add<AMMenu>("need", shop);
			coinsMenu = Add<AMMenu>("coins", shop);
			waitMenu = Add<AMMenu>("wait", shop);
			// coinsMenu is the only back target, and the test expects it to be active once the
			// wait after a purchase ends.
			shop.backMenuList = new[] { coinsMenu };
			var need = Centred(Add<NeedButton>("need1", needMenu), 300, 100);
			need.textureRect = new Rect[3];
			need.action = SHOP_BUTTON_ACTION.NEED_1;
			need.activeMenu = waitMenu;
			var other = Go("other", shop);
			// The lists this test does not use are empty arrays, and the three count texts share
			// one font, which is enough for ShopMenu to start with no exceptions.
			shop.bombText = shop.coinText = shop.upgradeText = new AMFont[0];
			shop.tabBack = new AMInputElementGuiTexture3X1[0];
			shop.coinScreenButtons = new ShopButton[0];
			shop.upgradeTexts = Fonts(6, other);
			shop.upgradeButtonText = Fonts(1, other);
			shop.needText = shop.superBombCount = shop.demolitionCoinCount = Add<AMFont>("text", other);
			shop.waitText = waitText = Add<FontProbe>("waitText", waitMenu);
			shop.camomile = Go("camomile", waitMenu);
		});
		// The first tap is unpaid: the wait text shows PURCHASE_FAIL and no coins are added.
		Tap(480, 320);
		Assert.True(waitMenu.gameObject.active);
		Run(2);
		Assert.Equal(Text(TEXT_ID.PURCHASE_FAIL), waitText.Shown());
		Assert.Equal(0, DM3D_Purchase.demolitionCoinCount);
		Run(35);
		Assert.True(coinsMenu.gameObject.active);

		shop.ActivateMenu(needMenu);
		// PayNext is set before the tap so that the store's next answer, for bcoins1, is paid. The
		// same button then credits 500 coins.
		AppStore.PayNext("bcoins1");
		Tap(480, 320);
		Run(2);
		Assert.Equal(Text(TEXT_ID.PURCHASE_OK), waitText.Shown());
		Assert.Equal(500, DM3D_Purchase.demolitionCoinCount);
		Assert.Empty(StandIn.Exceptions);
	}

	// ---- the earlier 3D menu's level view (LevelSelect.SelectLevel)

	[Fact]
	public void SelectLevelLocksEveryLevelWhoseFormerIsNotPassed()
	{
		// marks[i] is the button_locked child of LEVEL_0i, so its active state is the lock shown
		// on that level.
		GameObject[] marks = new GameObject[4];
		GameObject locations = null, levels = null;
		Load(() =>
		{
			var select = Go("LevelSelect", null).AddComponent<LevelSelect>();
			select.locationText = Add<TextMesh>("title", select);
			select.locations = locations = Go("locations", select);
			select.levels = levels = Go("levels", select);
			select.fbLike = Go("like", select);
			select.loding = Go("loading", select);
			select._web = Go("web", select);
			for (int i = 0; i < marks.Length; i++) marks[i] = Go("button_locked", Go("LEVEL_0" + i, levels));
		});
		PlayerProgressDM3D.SetCurrentLocation(0);
		PlayerProgressDM3D.SetCurrentLevel(0);
		// In location 0, level 0 is won with one star and level 2 is ended with SKIP. The other
		// levels have no result.
		PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.ONE, 100, 0f, new int[2], new int[3], new int[3]));
		PlayerProgressDM3D.SetCurrentLevel(2);
		PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.SKIP, 0, 0f, new int[2], new int[3], new int[3]));

		LevelSelect.SetLocation(0);
		LevelSelect.SelectLevel();
		Assert.True(levels.active);
		Assert.False(locations.active);
		// Level 0 has no former level and stays open. Level 1 follows passed level 0, so it is
		// open. Level 2 follows level 1, which has no result, so it is locked. Level 3 follows
		// level 2, which was skipped, and it stays open.
		Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(marks, m => m.active));

		LevelSelect.SetLocation(1);
		LevelSelect.SelectLevel();
		// Location 1 has no results, so only level 0 is open and levels 1 to 3 are locked.
		Assert.Equal(new[] { false, true, true, true }, Array.ConvertAll(marks, m => m.active));
		Assert.Empty(StandIn.Exceptions);
	}

	// ---- the earlier 3D menu's cups (MainMenu.SetCups)

	[Fact]
	public void CupsShowForLocationsWithPassedLevelsByTheirStars()
	{
		GameObject[] cups = null;
		Material[] materials = { new Material(), new Material(), new Material() };
		Load(() =>
		{
			var main = Go("MainMenu", null).AddComponent<MainMenu>();
			main.cam = Add<Camera>("cam", main);
			main.rule = main.congratulation = Go("rule", main);
			main.glowMat = main.exitMat = new Material();
			main.iPhoneInclude = new[] { Go("iPhone", main) };
			main.score = Add<TextMesh>("score", main);
			main.sound = main.music = Add<MeshFilter>("sound", main);
			main.soundMeshes = main.musicMeshes = new Mesh[2];
			main.playerName = Add<TextMesh>("name", main);
			main.playerName.gameObject.AddComponent<MeshRenderer>();
			main.cupMaterial = materials;
			main.cups = cups = Gos(2, main);
			var help = Go("help", null).AddComponent<HelpAnim>();
			help.materialsToAnim = new Material[0];
			help.textMeshes = new TextMesh[0];
		});
		// No level of location 0 is passed yet, so its cup renderer starts disabled.
		Assert.False(cups[0].renderer.enabled);
		ProgressTests.Win(0, 0, STAR_COUNT.TWO, 100);
		// One two-star win shows cup 0 with materials[0]. Cup 1 stays hidden because location 1
		// has no passed level.
		MainMenu.SetCups();
		Assert.True(cups[0].renderer.enabled);
		Assert.Same(materials[0], cups[0].renderer.sharedMaterial);
		Assert.False(cups[1].renderer.enabled);
		// Three-star wins on levels 0 to 14, which raises level 0 from two stars, move cup 0 to
		// materials[1].
		for (int i = 0; i < 15; i++)
		{
			ProgressTests.Win(0, i, STAR_COUNT.THREE, 100);
		}
		MainMenu.SetCups();
		Assert.Same(materials[1], cups[0].renderer.sharedMaterial);
		Assert.Empty(StandIn.Exceptions);
	}
}
