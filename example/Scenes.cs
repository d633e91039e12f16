// The example's scenes built in code: splash, loader, main menu, Shop and the environments, with only the objects and fields the scripts look up or bind.
using System;
using UnityEngine;
using static SceneKit;

public static class Scenes
{
	/// <summary>
	/// GUITexture and GUIText objects are placed by their transform position in 0-to-1 viewport
	/// coordinates. The logo's pixel inset centres a 256x128 rect on (0.5, 0.3). AndroidLoader is
	/// added last, on the object that already holds a GUITexture, and gets three splash textures:
	/// two nulls, then a blank 1024x768 one.
	/// </summary>
	public static void Splash()
	{
		GameObject loader = Go("AndroidLoader", null, 0.5f, 0.5f);
		loader.AddComponent<GUITexture>();
		GameObject logo = Go("logo", null, 0.5f, 0.3f);
		logo.AddComponent<GUITexture>().pixelInset = new Rect(-128, -64, 256, 128);
		GameObject dirt = Go("dirt");
		dirt.AddComponent<GUITexture>();
		GameObject text = Go("text", null, 0.5f, 0.1f);
		text.AddComponent<GUIText>().text = "Demolition Master 3D";
		AndroidLoader a = On<AndroidLoader>(loader);
		a.logo = logo;
		a.dirt = dirt;
		a.text = text;
		a._splashTextures = new Texture[] { null, null, Tex("splash_last", 1024, 768) };
		a.sceneName = "00_loader";
	}

	public static void Loader()
	{
		// The sound object is filled with clips before being passed to MakePrefab. Counts: four
		// explosion clips, four set-bomb clips, four menu clips and fifteen 3 s noise clips.
		// SoundMusic gets an AudioSource added after the component and keeps music clips in the
		// order menu, location, lose, win.
		Add<__Loader>("__Loader");
		GameObject music = Go("SoundMusic");
		Sound prefab = Add<Sound>("Sound");
		prefab.gameObject.AddComponent<AudioSource>();
		prefab.explosionClip = Clips("explosion", 4, 2f);
		prefab.setBombClip = Clips("set_bomb", 4, 0.3f);
		prefab.menuClip = Clips("menu", 4, 0.3f);
		prefab.noiseClip = Clips("noise", 15, 3f);
		StandIn.MakePrefab(prefab.gameObject);
		SoundMusic sm = On<SoundMusic>(music);
		sm._audio = music.AddComponent<AudioSource>();
		sm.soundPrefab = prefab;
		sm.locationMusic = Of(Clip("music_menu", 60f), Clip("music_location", 90f), Clip("music_lose", 5f), Clip("music_win", 5f));
		Add<Flurry>("Flurry");
		Add<MobclixAdapter>("MobclixAdapter");
		Add<TapjoyManager>("TapjoyManager");
		Add<RotateScreen2>("RotateScreen");
	}

	/// <summary>
	/// Button adds the "text" label child and sets activeMenu by reflection. The action is set
	/// afterwards.
	/// </summary>
	static LevelSelectButton Lsb(string name, UnityEngine.Object parent, LEVEL_SELECT_ACTION action, float x, float y, AMMenu menu = null, float w = 120, float h = 80)
	{
		LevelSelectButton b = Button<LevelSelectButton>(name, parent, x, y, w, h, menu);
		b.action = action;
		return b;
	}

	public static void MainMenu()
	{
		// This perspective camera at (0, 1, -10) is separate from the orthographic camera that
		// Manager puts on the menu object.
		Camera cam3d = Add<Camera>("MenuCamera", null, 0, 1, -10);
		cam3d.gameObject.tag = "MainCamera";
		LevelSelectMenu m = Manager<LevelSelectMenu>("LevelSelectMenu");
		AMMenu main = Menu("MainMenu", m), locations = Menu("LocationMenu", m), levels = Menu("LevelMenu", m);
		AMMenu cups = Menu("CupsMenu", m), wait = Menu("WaitMenu", m), loading = Menu("LoadingMenu", m);
		m.startMenu = main;
		m.locationSelectMenu = locations;
		m.levelSelectMenu = levels;
		m.cupsMenu = cups;
		m.loading = loading;
		m.cam = cam3d;

		m.startBtn = Lsb("START", main, LEVEL_SELECT_ACTION.SELECT_LOCATION, 0, 40, locations, 300, 90);
		LevelSelectButton upgrade = Lsb("UPGRADE", main, LEVEL_SELECT_ACTION.UPGRADE, 0, 150, null, 300, 80);
		LevelSelectButton exit = Lsb("EXIT", main, LEVEL_SELECT_ACTION.EXIT, 400, -260);
		exit.ESC = true;
		LevelSelectButton shop = Lsb("SHOP", main, LEVEL_SELECT_ACTION.SHOP, -200, 260);
		Lsb("CUPS", main, LEVEL_SELECT_ACTION.CUPS, 200, 260, cups);
		LevelSelectButton openFeint = Lsb("OPEN_FEINT", main, LEVEL_SELECT_ACTION.OPEN_FEINT, -400, -260, null, 100, 100);
		// Four localised labels. Slot 3 stays null here and is filled once the unlock button
		// exists.
		m.textToLocalize = Of(Label(m.startBtn), Label(upgrade), Label(exit), null);

		m.setupBack = Gui<AMInputElementGuiTexture1x3>("setup_back", main, -400, 150, 110, 300);
		Lsb("SETUP", main, LEVEL_SELECT_ACTION.SETUP, -400, 260, null, 100, 100);
		LevelSelectButton sound = Lsb("SOUND", main, LEVEL_SELECT_ACTION.SOUND, -400, 150, null, 100, 100);
		LevelSelectButton music = Lsb("MUSIC", main, LEVEL_SELECT_ACTION.MUSIC, -400, 50, null, 100, 100);
		m.setupButtons = Of(sound.transform, music.transform);
		// The "off" markers follow the order of setupButtons: sound, then music.
		m.turnOff = Of(Add<MeshRenderer>("off", sound).gameObject, Add<MeshRenderer>("off", music).gameObject);

		m.socialBack = Gui<AMInputElementGuiTexture1x3>("social_back", main, 400, 150, 110, 300);
		LevelSelectButton social = Lsb("SOCIAL", main, LEVEL_SELECT_ACTION.SOCIAL, 400, 260, null, 100, 100);
		LevelSelectButton gcl = Lsb("GAME_CENTER_L", main, LEVEL_SELECT_ACTION.GAME_CENTER_L, 400, 150, null, 100, 100);
		LevelSelectButton gca = Lsb("GAME_CENTER_A", main, LEVEL_SELECT_ACTION.GAME_CENTER_A, 400, 50, null, 100, 100);
		m.socialButtons = Of(gcl.transform, gca.transform);
		sound.enabled = music.enabled = gcl.enabled = gca.enabled = false;

		GameObject frame = Go("upgrade_frame", main);
		frame.AddComponent<MeshRenderer>();
		// Eleven entries. Index 7 is "upgrade_mark" under the frame, which is why only that entry
		// gets a MeshRenderer afterwards.
		m.platformGO = Of(upgrade.gameObject, Go("upgrade_sale", main), exit.gameObject, Go("market_links", main), gcl.gameObject, gca.gameObject,
			openFeint.gameObject, Go("upgrade_mark", frame), social.gameObject, Go("free_label", main), shop.gameObject);
		m.platformGO[7].AddComponent<MeshRenderer>();

		LevelSelectSlider slider = Gui<LevelSelectSlider>("slider", locations, 0, -30, 960, 380);
		m.slider = slider;
		slider.gameObject.AddComponent<AudioSource>().clip = Clip("unlock", 1f);
		slider.fx = slider.gameObject.AddComponent<ParticleEmitter>();
		slider.mat = Mat("location_open");
		slider.locations = new GameObject[5];
		slider.points = new GameObject[5];
		string[] names = { "Alpenville", "Funland", "DreamIsland", "Rate", "Gift" };
		// Location i sits at (4i, 0, 5), so Gift (i = 4) is at x = 16. Point i sits at 0.3 * (i -
		// 2), giving -0.6 to 0.6 with i = 2 at the centre.
		for (int i = 0; i < 5; i++)
		{
			slider.locations[i] = Go("location_" + names[i], slider, 4 * i, 0, 5);
			slider.points[i] = Go("point_" + i, slider, 0.3f * (i - 2), -2.2f);
		}
		slider.starProgress = new AMFont[3];
		slider.levelProgress = new AMFont[3];
		slider.lockProgress = new AMFont[2];
		for (int i = 0; i < 3; i++)
		{
			slider.starProgress[i] = Font("stars_" + i, slider, -60, 120, "00");
			slider.levelProgress[i] = Font("levels_" + i, slider, 60, 120, "00");
			// Only locations 1 and 2 get a lock, stored at index i - 1, so location 0 has none.
			if (i > 0)
			{
				AMInputElementGuiTexture1x1 lockImage = Gui<AMInputElementGuiTexture1x1>("lock_" + i, slider, 0, 0, 342, 300);
				AMInputElementBase label = Add<AMInputElementBase>("lock_label_" + i, lockImage);
				slider.lockProgress[i - 1] = Font("lock_text_" + i, label, 0, 60, "00/00");
			}
		}
		AMInputElementBase unlockGroup = Add<AMInputElementBase>("unlock", locations);
		slider.unlockButton = Lsb("LOCATION_UNLOCK", unlockGroup, LEVEL_SELECT_ACTION.LOCATION_UNLOCK, 0, 250, wait, 240, 70);
		m.textToLocalize[3] = Label(slider.unlockButton);
		Lsb("MAIN_MENU", locations, LEVEL_SELECT_ACTION.MAIN_MENU, -400, -260, main).ESC = true;

		for (int i = 0; i < 20; i++)
		{
			// Twenty buttons in 5 columns and 4 rows, using i % 5 and integer i / 5. For example,
			// i = 7 (LEVEL_08) lands at (0, -60). LEVEL_01 + i relies on consecutive enum members.
			Lsb("LEVEL_" + (i + 1).ToString("00"), levels, LEVEL_SELECT_ACTION.LEVEL_01 + i, -320 + 160 * (i % 5), -180 + 120 * (i / 5), null, 120, 100);
		}
		Lsb("BACK", levels, LEVEL_SELECT_ACTION.SELECT_LOCATION, -400, -260, locations).ESC = true;

		LevelSelectSliderCups cupSlider = Gui<LevelSelectSliderCups>("cups_slider", cups, 0, -30, 960, 380);
		cupSlider.locations = new GameObject[3];
		cupSlider.cupBacks = new GameObject[3];
		cupSlider.points = new GameObject[3];
		// The three cup stands are spaced like the location slider. Their points at 0.3 * (i - 1)
		// give -0.3, 0 and 0.3.
		for (int i = 0; i < 3; i++)
		{
			cupSlider.locations[i] = Go("cup_" + names[i], cupSlider, 4 * i, 0, 5);
			cupSlider.locations[i].AddComponent<MeshRenderer>().sharedMaterials = Of(Mat("stand"), Mat("cup"));
			cupSlider.cupBacks[i] = Go("cup_back_" + i, cupSlider.locations[i]);
			cupSlider.points[i] = Go("cup_point_" + i, cupSlider, 0.3f * (i - 1), -2.2f);
		}
		cupSlider.cupMaterials = Of(Mat("cup_none"), Mat("cup_silver"), Mat("cup_gold"));
		cupSlider.fxs = Of(cupSlider.gameObject.AddComponent<ParticleEmitter>());
		cupSlider.hintText = Font("hint_text", Gui<AMInputElementGuiTexture3X1>("hint", cups, 0, 230, 400, 120), 0, 0, "");
		Lsb("MAIN_MENU", cups, LEVEL_SELECT_ACTION.MAIN_MENU, -400, -260, main).ESC = true;

		m.waitText = Font("wait_text", wait, 0, 0, "");
		m.camomile = Go("camomile", wait);
		LoadingText(loading);
	}

	static void LoadingText(AMMenu menu)
	{
		// The text sits at local (0.5, 0.5) under the menu. On turns loadText's null public arrays
		// into empty ones.
		GameObject text = Go("loading_text", menu, 0.5f, 0.5f);
		text.AddComponent<GUIText>();
		On<loadText>(text);
	}

	static T Shb<T>(string name, UnityEngine.Object parent, SHOP_BUTTON_ACTION action, float x, float y, AMMenu menu = null, float w = 120, float h = 80) where T : AMInputElementGuiBase
	{
		T b = Button<T>(name, parent, x, y, w, h, menu);
		// T must declare a public field named "action". Otherwise GetField returns null and
		// SetValue throws NullReferenceException.
		typeof(T).GetField("action").SetValue(b, action);
		return b;
	}

	public static void Shop()
	{
		ShopMenu m = Manager<ShopMenu>("ShopMenu");
		AMMenu bombs = Menu("BombsMenu", m), coins = Menu("CoinsMenu", m), need = Menu("NeedMenu", m);
		AMMenu upgrade = Menu("UpgradeMenu", m), wait = Menu("WaitMenu", m), loading = Menu("LoadingMenu", m);
		m.startMenu = bombs;
		m.loading = loading;
		m.upgradeMenu = upgrade;
		// Three entries: bombs, then coins twice.
		m.backMenuList = Of(bombs, coins, coins);
		AMMenu[] tabs = { bombs, coins };
		m.tabBack = new AMInputElementGuiTexture3X1[2];
		m.bombText = new AMFont[2];
		m.coinText = new AMFont[2];
		m.upgradeText = new AMFont[2];
		m.coinScreenButtons = new ShopButton[2];
		m.coinScreenMenus = Of(coins, coins);
		// Each of the two tabs, bombs and coins, gets its own copy of the strip: back, BOMBS,
		// COINS, UPGRADE and RESUME. Per-tab arrays use index 0 for bombs and 1 for coins.
		// UPGRADE's menu is the tab it sits on.
		for (int i = 0; i < 2; i++)
		{
			m.tabBack[i] = Gui<AMInputElementGuiTexture3X1>("tab_back", tabs[i], 0, -260, 768, 80);
			m.bombText[i] = Label(Shb<ShopButton>("BOMBS", tabs[i], SHOP_BUTTON_ACTION.BOMBS, -256, -260, bombs, 250, 80));
			m.coinScreenButtons[i] = Shb<ShopButton>("COINS", tabs[i], SHOP_BUTTON_ACTION.COINS, 0, -260, coins, 250, 80);
			m.coinText[i] = Label(m.coinScreenButtons[i]);
			m.upgradeText[i] = Label(Shb<ShopButton>("UPGRADE", tabs[i], SHOP_BUTTON_ACTION.UPGRADE, 256, -260, tabs[i], 250, 80));
			Shb<ShopButton>("RESUME", tabs[i], SHOP_BUTTON_ACTION.RESUME, -400, 260).ESC = true;
		}
		m.superBombCount = Font("superbomb_count", m, 200, 260, "000");
		m.demolitionCoinCount = Font("coin_count", m, 380, 260, "00000");
		for (int i = 0; i < 4; i++)
		{
			// Bomb buttons at x -300, -100, 100 and 300 open the need menu. The need buttons at
			// the same x positions open the wait menu.
			Shb<ShopBigButton>("BOMB_" + (i + 1), bombs, SHOP_BUTTON_ACTION.BOMB_1 + i, -300 + 200 * i, 0, need, 180, 240);
			Shb<NeedButton>("NEED_" + (i + 1), need, SHOP_BUTTON_ACTION.NEED_1 + i, -300 + 200 * i, 60, wait, 180, 100);
		}
		for (int i = 0; i < 6; i++)
		{
			// i % 5 and i / 5 put the first five buttons at y = -60, from x = -320 to 320. The
			// sixth falls to (-320, 140), on the row where COIN_FREE sits at (160, 140).
			Shb<ShopBigButton>("COIN_" + (i + 1), coins, SHOP_BUTTON_ACTION.COIN_1 + i, -320 + 160 * (i % 5), -60 + 200 * (i / 5), wait, 140, 180);
		}
		Shb<ShopBigButton>("COIN_FREE", coins, SHOP_BUTTON_ACTION.COIN_FREE, 160, 140, null, 140, 180);
		m.needText = Font("need_text", need, 0, -100, "");
		Shb<ShopButton>("CLOSE_NEED", need, SHOP_BUTTON_ACTION.CLOSE_NEED, 400, -200, bombs, 80, 80).ESC = true;
		m.upgradeTexts = new AMFont[6];
		for (int i = 0; i < 6; i++)
		{
			m.upgradeTexts[i] = Font("upgrade_line_" + i, upgrade, 0, -200 + 50 * i, "");
		}
		m.upgradeButtonText = Of(Label(Shb<ShopButton>("UPGRADE_YES", upgrade, SHOP_BUTTON_ACTION.UPGRADE_YES, -200, 200, wait, 250, 90)));
		Shb<ShopButton>("UPGRADE_NO", upgrade, SHOP_BUTTON_ACTION.UPGRADE_NO, 400, -260).ESC = true;
		Shb<ShopButton>("UPGRADE_RESTORE", upgrade, SHOP_BUTTON_ACTION.UPGRADE_RESTORE, 200, 200, wait, 250, 90);
		m.waitText = Font("wait_text", wait, 0, 0, "");
		m.camomile = Go("camomile", wait);
		LoadingText(loading);
	}

	public static void Environment()
	{
		GameObject env = Go("environment");
		env.tag = "environment";
		On<AM_Environment>(env).fogColor = Color.gray;
		// A 200x1x200 box centred at y = -0.5, so its top face lies at y = 0, just above the water
		// at -0.1.
		BoxCollider ground = Add<BoxCollider>("ground", env, 0, -0.5f);
		ground.size = new Vector3(200, 1, 200);
		GameObject water = Go("water", env, 0, -0.1f, 30);
		water.AddComponent<MeshRenderer>().sharedMaterial = Mat("water");
		On<animated_textureUV>(water);
		GameObject house = Go("house", env, 20, 0, 20);
		house.AddComponent<MeshRenderer>().sharedMaterial = Mat("house");
		On<StuffClass>(house);
		GameObject tree = Go("tree", env, -20, 0, 20);
		tree.AddComponent<MeshRenderer>().sharedMaterial = Mat("tree");
		On<StuffPivotClass>(tree);
		Add<TestPhysics>("physics", env).gameObject.AddComponent<Rigidbody>();
		FakeBoom boom = Add<FakeBoom>("fake_boom", env, -30, 0, 30);
		boom.canBoom = true;
		Anim(boom.gameObject, 2f, "boom");
		boom.fx = boom.gameObject.AddComponent<ParticleEmitter>();
		// The destroy target is a separate object under the environment at the boom's position,
		// not a child of the boom.
		boom.toDestroy = Of(Go("fake_boom_target", env, -30, 0, 30));
	}
}
