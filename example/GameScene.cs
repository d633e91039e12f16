// The 02_game scene built in code: the level with its prefabs and level files, the in-game menu, the cameras, the height plane, with only the objects and fields the scripts look up or bind.
using System;
using System.IO;
using UnityEngine;
using static SceneKit;

public static class GameScene
{
	/// <summary>
	/// Level() indexes this by location from 0 up to CONST.LOCATION_COUNT, so that constant must
	/// not exceed these three names. Entry i becomes the file Levels/&lt;name&gt;.txt under
	/// Application.dataPath, for example Levels/funland.txt for location 1.
	/// </summary>
	static readonly string[] LevelFiles = { "alpenville", "funland", "dream_island" };

	/// <summary>
	/// Creates a root object and adds each given component type in the order passed. With no types
	/// it stays a bare object. GameScene passes each result to StandIn.MakePrefab.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Go(name);
		foreach (Type t in components)
		{
			go.AddComponent(t);
		}
		return go;
	}

	/// <summary>
	/// Builds a button of type T through Gui, centred (x, y) from parent and 100x80 unless w and h
	/// are given. It then stores the action and the menu. With menu left null, activeMenu is null.
	/// </summary>
	static T Igb<T>(string name, Component parent, IN_GAME_BUTTON_ACTION action, float x, float y, AMMenu menu = null, float w = 100, float h = 80) where T : InGameButton
	{
		T b = Gui<T>(name, parent, x, y, w, h);
		b.action = action;
		b.activeMenu = menu;
		return b;
	}

	/// <summary>
	/// The object is named after the enum member, so PAUSE gives an object called "PAUSE". The
	/// button is always a plain InGameButton at the default 100x80 size.
	/// </summary>
	static InGameButton Igb(IN_GAME_BUTTON_ACTION action, Component parent, float x, float y, AMMenu menu = null)
	{
		return Igb<InGameButton>(action.ToString(), parent, action, x, y, menu);
	}

	/// <summary>
	/// The Animation gets a single 0.5 s clip named after the object itself. For example, "star_0"
	/// gets a default clip called "star_0".
	/// </summary>
	static GameObject Animated(string name, Component parent)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<MeshRenderer>();
		Anim(go, 0.5f, name);
		return go;
	}

	/// <summary>
	/// Both the camera and the LevelGame are created before Hud, because Hud takes them as
	/// arguments. It binds the camera as the menu's default element and the zoom's main camera, and
	/// links the menu and the level both ways.
	/// </summary>
	public static void Build()
	{
		Camera main = Add<Camera>("Main Camera", null, 0, 1, -5);
		main.gameObject.tag = "MainCamera";
		InGameCamera camera = main.gameObject.AddComponent<InGameCamera>();

		LevelGame level = Add<LevelGame>("LevelGame");
		Level(level);

		// The plane sits one unit below the origin. Its two height materials go in the order red,
		// then green.
		MeshRenderer plane = Add<MeshRenderer>("height_plane", null, 0, -1);
		plane.gameObject.AddComponent<HeightPlaneClass>().heightMaterials = Of(Mat("height_red"), Mat("height_green"));
		level.heightPlanes = new HeightPlaneShow[2];
		// Two show planes are made. Their type is HEIGHT_PLANE_TYPE.GREEN + i, so i = 0 gives
		// GREEN and i = 1 gives the enum member right after GREEN.
		for (int i = 0; i < 2; i++)
		{
			level.heightPlanes[i] = Add<HeightPlaneShow>("height_plane_show_" + i);
			level.heightPlanes[i].gameObject.AddComponent<MeshRenderer>().sharedMaterial = Mat("height_show");
			level.heightPlanes[i].type = HEIGHT_PLANE_TYPE.GREEN + i;
			level.heightPlanes[i].color = Color.green;
		}

		Prefabs prefabs = Add<Prefabs>("Prefabs");
		// The wood fire is built in the scene first. Its fire and smoke emitters are children of
		// that object and are bound to FireClass before the object goes to MakePrefab.
		prefabs.burnPrefab = StandIn.MakePrefab(Prefab("burn", typeof(MeshRenderer)));
		FireClass fire = Add<FireClass>("wood_fire");
		fire.fire = Add<ParticleEmitter>("fire", fire).gameObject;
		fire.smoke = Add<ParticleEmitter>("smoke", fire).gameObject;
		prefabs.woodFirePrefab = StandIn.MakePrefab(fire.gameObject);

		Add<FPS>("fps");
		// The touch texture is a blank 16x16 texture.
		Add<TestTouches>("touches").touchTexture = Tex("touch", 16, 16);
		Add<Cursor>("cursor");

		Hud(level, camera);
	}

	/// <summary>
	/// Each location's text file is read once, and that one TextAsset fills every slot of the
	/// location's level list, so all levels of a location share the same text. all.list must
	/// already hold at least CONST.LOCATION_COUNT entries. AllLevels comes through On, so a list
	/// left null becomes an empty array and the indexed assignment throws. Array.Fill throws if
	/// LocationLevels leaves its list null.
	/// </summary>
	static void Level(LevelGame level)
	{
		AllLevels all = Add<AllLevels>("AllLevels");
		for (int location = 0; location < CONST.LOCATION_COUNT; location++)
		{
			// File.ReadAllText throws if the file is missing. Location 0 reads
			// <dataPath>/Levels/alpenville.txt.
			TextAsset text = new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, "Levels", LevelFiles[location] + ".txt")));
			all.list[location] = new LocationLevels();
			Array.Fill(all.list[location].list, text);
		}
		level.allLevels = all;

		level.bombPrefabs = new BombClass[3];
		level.bombFxPrefabs = new GameObject[4];
		// A single loop of four fills all four effect prefabs. The i < 3 guard limits bomb prefabs
		// to indices 0 to 2.
		for (int i = 0; i < 4; i++)
		{
			level.bombFxPrefabs[i] = StandIn.MakePrefab(Prefab("bomb_fx_" + i, typeof(ParticleEmitter)));
			if (i < 3)
			{
				BombClass bomb = Add<BombClass>("bomb_" + i);
				// The bomb type is the enum value with the same number, so bomb_0 is BOMB_TYPE
				// value 0.
				bomb.type = (BOMB_TYPE)i;
				bomb.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.08f, 0.16f, 0.08f);
				bomb.gameObject.AddComponent<MeshRenderer>();
				// BombClass is read back from the object MakePrefab returns, not from the scene
				// object built above.
				level.bombPrefabs[i] = StandIn.MakePrefab(bomb.gameObject).GetComponent<BombClass>();
			}
		}
		// Index 0 holds the UFO bomb and index 1 the laser bomb, both built by SuperBomb.
		level.aeroBomb = Of<SuperBomb>(SuperBomb<UFOBomb>("ufo_bomb"), SuperBomb<LaserBomb>("laser_bomb"));

		ZoneClass zone = Add<ZoneClass>("zone");
		zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// The circle child carries the renderer and both helper scripts. The zone root keeps only
		// the trigger collider.
		zone.circleRenderer = Add<MeshRenderer>("circle", zone);
		zone.circleRenderer.gameObject.AddComponent<LookAtRotate>();
		zone.circleRenderer.gameObject.AddComponent<ToZero>();
		level.zoneObjectPrefab = StandIn.MakePrefab(zone.gameObject);
		level.zoneMaterials = Of(Mat("zone_red"), Mat("zone_green"));

		GameObject pile = Prefab("pile", typeof(BoxCollider), typeof(MeshRenderer));
		level.pilePrefab = StandIn.MakePrefab(pile);
		GameObject strut = Prefab("strut", typeof(MeshFilter), typeof(MeshRenderer));
		// Eight vertices lie at the corners of a unit cube centred on the origin. Bit 0 of i gives
		// x, bit 1 gives y and bit 2 gives z, each minus 0.5. For example, i = 5 (binary 101)
		// gives (0.5, -0.5, 0.5). The mesh is given vertices only.
		strut.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, i => new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)) };
		level.triangleEndPrefab = StandIn.MakePrefab(strut);

		AllObjects objects = Add<AllObjects>("AllObjects");
		GameObject firework = Prefab("firework", typeof(MeshRenderer), typeof(AudioSource), typeof(EventClass));
		firework.audio.clip = Clip("firework", 2f);
		GameObject sparks = Add<ParticleEmitter>("sparks", firework).gameObject;
		// The sparks emitter is disabled when built. The first event item names it for
		// PARTICLE_EMIT, and the second hides the rocket with time 0.5.
		sparks.particleEmitter.enabled = false;
		GameObject rocket = Add<MeshRenderer>("rocket", firework).gameObject;
		firework.GetComponent<EventClass>().list = Of(
			new EventItem { type = MyEventType.PARTICLE_EMIT, objects = Of(sparks) },
			new EventItem { type = MyEventType.OBJS_HIDE, time = 0.5f, objects = Of(rocket) });
		objects.zoneObjectPrefabs = Of(StandIn.MakePrefab(firework), StandIn.MakePrefab(Prefab("house", typeof(MeshRenderer))));
		objects.decorPrefabs = Of(StandIn.MakePrefab(Prefab("decor_tree", typeof(MeshRenderer))));
		// The AllObjects object becomes a prefab only after both its prefab arrays are filled.
		level.allObjectsPrefab = StandIn.MakePrefab(objects.gameObject).GetComponent<AllObjects>();

		DeepMineClass mine = Add<DeepMineClass>("deep_mine");
		mine.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		mine.gameObject.AddComponent<MeshRenderer>();
		level.deepMine = StandIn.MakePrefab(mine.gameObject);

		// Six sets, one per suffix in kinds, each ordered wood, steel, concrete, strut. For
		// example, sets[4][1] is "steel_d_transparent". The assignments below map index 0 to 5
		// onto plain, D, H, transparent, D transparent and H transparent.
		Material[][] sets = new Material[6][];
		string[] kinds = { "", "_d", "_h", "_transparent", "_d_transparent", "_h_transparent" };
		for (int i = 0; i < sets.Length; i++)
		{
			sets[i] = Of(Mat("wood" + kinds[i]), Mat("steel" + kinds[i]), Mat("concrete" + kinds[i]), Mat("strut" + kinds[i]));
		}
		level.beamMaterials = sets[0];
		level.beamDMaterials = sets[1];
		level.beamHMaterials = sets[2];
		level.beamTransparentMaterials = sets[3];
		level.beamDTransparentMaterials = sets[4];
		level.beamHTransparentMaterials = sets[5];
		// Three physic materials, while each beam material set above has four entries.
		level.beamPhysicMaterials = Of(new PhysicMaterial(), new PhysicMaterial(), new PhysicMaterial());
	}

	// A superbomb prefab: flight animation, sound, white flash, sparks, what it leaves and what it hides.
	static T SuperBomb<T>(string name) where T : SuperBomb
	{
		T bomb = Add<T>(name);
		// The fall clip lasts CONST.aeroBombFallTime.
		Anim(bomb.gameObject, CONST.aeroBombFallTime, "fall");
		bomb.gameObject.AddComponent<AudioSource>().clip = Clip(name, 3f);
		ParticleEmitter fx = StandIn.MakePrefab(Prefab(name + "_fx", typeof(ParticleEmitter))).particleEmitter;
		// The white flash is a GUITexture child of the bomb. It is stored in the field named
		// "cam".
		GUITexture flash = Add<GUITexture>("flash", bomb);
		GameObject[] after = Of(StandIn.MakePrefab(Prefab(name + "_after", typeof(MeshRenderer))));
		GameObject[] toDestroy = Of(Add<MeshRenderer>("body", bomb).gameObject);
		Material[] mats = Of(Mat(name + "_glow"));
		// Fields are set by name through reflection. T must expose public instance fields fx, cam,
		// after, toDestroy and mats with assignable types; inherited public fields are found too.
		// A missing or non-public field makes GetField return null, and SetValue then throws
		// NullReferenceException. A wrong field type throws ArgumentException.
		foreach ((string field, object value) in new (string, object)[] { ("fx", fx), ("cam", flash), ("after", after), ("toDestroy", toDestroy), ("mats", mats) })
		{
			typeof(T).GetField(field).SetValue(bomb, value);
		}
		// The bomb is turned into a prefab last, after every field is set, and the component is
		// read from the returned object.
		return StandIn.MakePrefab(bomb.gameObject).GetComponent<T>();
	}

	static void Hud(LevelGame level, InGameCamera camera)
	{
		InGameMenu m = Manager<InGameMenu>("InGameMenu");
		m.level = level;
		level.menu = m;
		m.defaultElement = camera;
		m.additionCameras = new Camera[0];
		// The first source is the click source Manager already added. The second is a new source
		// on the same object.
		m.audios = Of(m.GetComponent<AudioSource>(), m.gameObject.AddComponent<AudioSource>());
		// Four win clips, win_0 to win_3, each one second long.
		m.winSound = Clips("win", 4, 1f);
		AMMenu start = Menu("StartMenu", m), pause = Menu("PauseMenu", m), win = Menu("WinMenu", m), lose = Menu("LoseMenu", m);
		AMMenu view = Menu("ViewMenu", m), cups = Menu("CupsMenu", m), loading = Menu("LoadingMenu", m);
		m.startMenu = start;
		m.winMenu = win;
		m.loseMenu = lose;
		m.viewMenu = view;
		m.cupsMenu = cups;
		m.loadingMenu = loading;

		InGameZoom zoom = Gui<InGameZoom>("zoom", m, 300, -120, 240, 240);
		// The zoom has its own child camera. mainCamera is the Camera on the object that carries
		// the InGameCamera.
		zoom.zoomCamera = Add<Camera>("zoom_camera", zoom);
		zoom.mainCamera = camera.GetComponent<Camera>();
		m.zoom = zoom;

		// the game screen: pause (the back key too), bombs, explode, superbomb, tasks, tutorial
		Igb(IN_GAME_BUTTON_ACTION.PAUSE, start, 420, -270, pause).ESC = true;
		m.bombButton = new BombButton[3];
		m.bombButtonHL = new GameObject[3];
		// x = -420 + 120 * i puts the three bomb buttons at -420, -300 and -180 along y = 260.
		// BOMB_1 + i and HINT_BOMB_1 + i rely on those enum members being consecutive. Each hint
		// button sits at its bomb button's position, but on the pause menu. bombButtonHL[i] is the
		// highlight child of bomb button i.
		for (int i = 0; i < 3; i++)
		{
			BombButton b = Igb<BombButton>("BOMB_" + (i + 1), start, IN_GAME_BUTTON_ACTION.BOMB_1 + i, -420 + 120 * i, 260, null, 100, 100);
			b.bombType = (BOMB_TYPE)i;
			b.zoom = zoom;
			b.icon = Gui<AMInputElementGuiTexture1x1>("icon", b, 0, 0, 60, 60);
			b.conntText = Font("count", b, 30, 30, "0");
			m.bombButtonHL[i] = Add<MeshRenderer>("hl", b).gameObject;
			b.hintButton = Igb(IN_GAME_BUTTON_ACTION.HINT_BOMB_1 + i, pause, -420 + 120 * i, 260);
			m.bombButton[i] = b;
		}
		Igb(IN_GAME_BUTTON_ACTION.REMOVE_ALL_BOMBS, start, 180, 260);
		InGameButtonEx boom = Igb<InGameButtonEx>("EXPLODE", start, IN_GAME_BUTTON_ACTION.EXPLODE, 400, 240, null, 140, 140);
		// This 8x8 rect sits 8 pixels right of the (0, 0, 8, 8) rect that Gui gives textureRect
		// when the type has that field.
		boom.disableTextureRect = new Rect(8, 0, 8, 8);
		m.boomButton = boom;
		// The super button sits under an extra plain group "super" rather than directly under the
		// start menu.
		InGameButton superButton = Igb(IN_GAME_BUTTON_ACTION.SUPER, Add<AMInputElementBase>("super", start), 300, -270);
		m.superBombCount = Of(Font("super_count", superButton, 30, 30, "000"));

		// One panel shows a single task and the other shows two. In the first-condition arrays,
		// index 0 belongs to the one-task panel and index 1 to the two-task panel. The
		// second-condition arrays hold only the two-task panel.
		ConditionsMenu c = m.gameObject.AddComponent<ConditionsMenu>();
		m.conditions = c;
		AMInputElementBase one = Add<AMInputElementBase>("one_condition", start), two = Add<AMInputElementBase>("two_condition", start);
		c.oneCondition = Of(one.gameObject);
		c.twoCondition = Of(two.gameObject);
		InGameButton first1 = Task(one, IN_GAME_BUTTON_ACTION.FIRST_TASK, -150, out var icon1, out var success1, out var check1);
		InGameButton first2 = Task(two, IN_GAME_BUTTON_ACTION.FIRST_TASK, -150, out var icon2, out var success2, out var check2);
		InGameButton second = Task(two, IN_GAME_BUTTON_ACTION.SECOND_TASK, -60, out var icon3, out var success3, out var check3);
		c.firstConditionIcon = Of(icon1, icon2);
		c.firstConditionSucces = Of(success1, success2);
		c.firstConditionCheck = Of(check1, check2);
		c.secondConditionIcon = Of(icon3);
		c.secondConditionSucces = Of(success3);
		c.secondConditionCheck = Of(check3);
		c.greenValue = Of(Font("green_value", one, -360, -150, "1"), Font("green_value", two, -360, -150, "1"));
		// Order matters for index lookups: first1, first2, second, TASKS_HIDE, TASKS_SHOW. Both of
		// the last two carry the SHOW_TASK action.
		m.taskButton = Of<AMButton>(first1, first2, second, Igb<InGameButton>("TASKS_HIDE", start, IN_GAME_BUTTON_ACTION.SHOW_TASK, -410, 20),
			Igb<InGameButton>("TASKS_SHOW", start, IN_GAME_BUTTON_ACTION.SHOW_TASK, -460, -150, null, 40, 80));
		m.taskText = Font("task_text", Gui<AMInputElementGuiTexture3X1>("task_text_back", start, 0, -200, 300, 80), 0, 0, "");
		// The two condition buttons carry action NONE and sit on the pause menu at the task
		// buttons' positions (-410, -150) and (-410, -60).
		c.firstConditionButton = Of(Igb<InGameButton>("CONDITION_1", pause, IN_GAME_BUTTON_ACTION.NONE, -410, -150));
		c.secondConditionButton = Of(Igb<InGameButton>("CONDITION_2", pause, IN_GAME_BUTTON_ACTION.NONE, -410, -60));

		AMFont tutorialText = Font("tutorial_text", start, 0, -260, "");
		// Tutorial lives on its own text object. Its click targets are, in order, the first bomb
		// button, explode, first1, second and super.
		Tutorial tutorial = tutorialText.gameObject.AddComponent<Tutorial>();
		tutorial.text = tutorialText;
		tutorial.click = Add<MeshRenderer>("click", start).gameObject;
		tutorial.clickTarget = Of<AMInputElementGuiBase>(m.bombButton[0], boom, first1, second, superButton);
		m.tutorial = tutorial;

		// pause: the hint overlay with its texts, resume, restart, menu, shop
		PauseHint hint = pause.gameObject.AddComponent<PauseHint>();
		hint.text = Font("hint_text", pause, 0, -100, "");
		hint.text.gameObject.AddComponent<FadeIn>();
		m.pauseHint = hint;
		// z = 1 places the backdrop behind the pause elements at z 0.
		MeshRenderer back = Add<MeshRenderer>("pause_back", pause, 0, 0, 1);
		back.sharedMaterial = Mat("pause_back");
		back.gameObject.AddComponent<RenderToTexture>();
		AMInputElementGuiTexture1x1Localized title = Gui<AMInputElementGuiTexture1x1Localized>("pause_title", pause, 0, -250, 300, 60);
		// Seven 300x60 rects stacked down the texture, where rect i starts at y = 60 * i, so i = 3
		// covers y 180 to 240. They replace the nine 8x8 rects Gui assigned.
		title.textureRect = Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6 }, i => new Rect(0, 60 * i, 300, 60));
		// These hint buttons sit on the pause menu at the start-screen positions of the super
		// button (300, -270) and the explode button (400, 240).
		Igb(IN_GAME_BUTTON_ACTION.HINT_SUPER, pause, 300, -270);
		Igb(IN_GAME_BUTTON_ACTION.HINT_EXPLODE, pause, 400, 240);
		Igb(IN_GAME_BUTTON_ACTION.RESUME, pause, 0, 100, start).ESC = true;
		Igb(IN_GAME_BUTTON_ACTION.RESTART, pause, -200, 100, start);
		Igb(IN_GAME_BUTTON_ACTION.MAIN_MENU, pause, 200, 100);

		// level end: win (stars, medals, record), loss and its view, cups
		m.stars = new GameObject[3];
		m.starsFX = new GameObject[3];
		// Each of the three stars gets its own animated object and particle child on the win menu.
		for (int i = 0; i < 3; i++)
		{
			m.stars[i] = Animated("star_" + i, win);
			m.starsFX[i] = Add<ParticleEmitter>("star_fx_" + i, win).gameObject;
		}
		m.medals = Of(Animated("medal_0", win), Animated("medal_1", win));
		m.highScore = Animated("high_score", win);
		m.points = Font("points", win, 0, -150, "");
		// Index 0 is the win menu's record text and index 1 the lose menu's.
		m.record = Of(Font("record", win, 0, -100, ""), Font("record", lose, 0, -100, ""));
		Igb(IN_GAME_BUTTON_ACTION.NEXT_LEVEL, win, 200, 200);
		Igb(IN_GAME_BUTTON_ACTION.RESTART, win, 0, 200, start);
		Igb(IN_GAME_BUTTON_ACTION.MAIN_MENU, win, -200, 200);
		Igb(IN_GAME_BUTTON_ACTION.RESTART, lose, 0, 200, start);
		Igb(IN_GAME_BUTTON_ACTION.MAIN_MENU, lose, -200, 200);
		m.skipButton = Igb<SkipButton>("SKIP_LEVEL", lose, IN_GAME_BUTTON_ACTION.SKIP_LEVEL, 200, 200);
		// VIEW on the lose menu and VIEW_BACK on the view menu share position (400, -270) and
		// switch between those two menus.
		Igb(IN_GAME_BUTTON_ACTION.VIEW, lose, 400, -270, view);
		Igb(IN_GAME_BUTTON_ACTION.VIEW_BACK, view, 400, -270, lose);
		// Shop button objects in order: pause, win, lose.
		m.shopButton = Of(Igb(IN_GAME_BUTTON_ACTION.SHOP, pause, 400, 100).gameObject, Igb(IN_GAME_BUTTON_ACTION.SHOP, win, 400, 260).gameObject,
			Igb(IN_GAME_BUTTON_ACTION.SHOP, lose, 400, 260).gameObject);
		m.cupText = Of(Font("cup_title", cups, 0, -200, ""), Font("cup_text", cups, 0, -100, ""));
		m.cupIcon = Gui<AMInputElementGuiMultiTexture1x1>("cup_icon", cups, 0, 50, 200, 200);
		Igb(IN_GAME_BUTTON_ACTION.CUPS_YES, cups, -150, 230);
		Igb(IN_GAME_BUTTON_ACTION.CUPS_NO, cups, 150, 230);

		// The loadText component is added with AddComponent directly. Unlike On, this leaves its
		// null public arrays null.
		GameObject text = Go("loading_text", loading, 0.5f, 0.5f);
		text.AddComponent<GUIText>();
		text.AddComponent<loadText>();
	}

	// A task button of the conditions panel with its condition icon, result colour and check mark.
	static InGameButton Task(Component panel, IN_GAME_BUTTON_ACTION action, float y, out AMInputElementGuiMultiTexture1x1 icon,
		out AMInputElementGuiTexture1x1 success, out AMInputElementGuiMultiTexture1x1 check)
	{
		// Every task button is 120x80 at x = -410. Because the name comes from the action, both
		// FIRST_TASK buttons are named "FIRST_TASK". The success image covers the whole button,
		// the icon sits left of centre and the check mark sits right of centre.
		InGameButton b = Igb<InGameButton>(action.ToString(), panel, action, -410, y, null, 120, 80);
		icon = Gui<AMInputElementGuiMultiTexture1x1>("icon", b, -20, 0, 60, 60);
		success = Gui<AMInputElementGuiTexture1x1>("success", b, 0, 0, 120, 80);
		check = Gui<AMInputElementGuiMultiTexture1x1>("check", b, 40, 0, 40, 40);
		return b;
	}
}
