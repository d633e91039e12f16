/*
 * Drives the whole game from the splash screen through text scripts, one command per line (press,
 * wait, tap, drag, key), and then checks the scene objects, statics and saved progress. Play
 * builds the menu path for a location and level, optionally wipes the prefs file first, and hands
 * the script to More. Later More calls go on in the same run, so each test builds on the state
 * left by the step before it. Passed writes a prefs file ahead of time and needs Play's kept flag
 * so it is not deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The level side of the game, each test run from the splash on the example's 02_game scene and script runner.
public class GameTests : ScriptTest
{
	// Buys the game upgrade through the store (paid by the test), which opens Funland and Dream Island.
	const string Unlock = "press START\nwait 0.5\ntap 800 350\nwait 1.5\npress LOCATION_UNLOCK\nwait 0.5\npress UPGRADE_YES\nwait 3\n";

	// From the splash (a new game unless kept) through the menus into level (1..20) of a location, then the script.
	string Play(int location, int level, string script = "", bool kept = false)
	{
		// Deleting the prefs file starts a fresh game; kept keeps a file prepared by Passed.
		if (!kept)
		{
			File.Delete(prefs);
		}
		Runner.Start(prefs);
		// Funland and Dream Island need the upgrade, so the next "game_upgrade" purchase is marked
		// paid before the Unlock script presses UPGRADE_YES.
		if (location > 0)
		{
			AppStore.PayNext("game_upgrade");
		}
		// For example, Play(2, 1) runs ToMenu, then Unlock, then goes back to the main menu and
		// presses START again, then presses LEVEL_01 from the slider; level 3 would press
		// LEVEL_03.
		string path = ToMenu + (location == 0 ? "press START\nwait 0.5\n" : Unlock + (location == 2 ? "press MAIN_MENU\npress START\nwait 1\n" : ""));
		return More(path + "press slider\nwait 0.5\npress LEVEL_" + level.ToString("00") + "\nwait 2.5\n" + script);
	}

	// A saved game where the first `count` Alpenville levels were passed with two stars.
	void Passed(int count)
	{
		// Writes keys dm3d__bl_levels_000 up to count-1, each a 3000-point result whose leading 3
		// reads as two stars, as the LevelStatistic test in DataTests shows.
		File.WriteAllText(prefs, string.Concat(Enumerable.Range(0, count).Select(i => "dm3d__bl_levels_" + i.ToString("000") + "\ns3 3000 2 0 0 0 0 0 0 0 0\n")));
	}

	// One frame with these fingers (ids 0, 1, ...) in this phase; none after they end.
	static void Fingers(TouchPhase phase, params Vector2[] at)
	{
		// Each finger's id is its index in the argument list, so two points give ids 0 and 1.
		StandIn.SetTouches(Array.ConvertAll(at, p => StandIn.MakeTouch(Array.IndexOf(at, p), p, Vector2.zero, phase)));
		Runner.Frames(1);
		if (phase == TouchPhase.Ended)
		{
			// After an Ended frame the touch list is emptied, so the next frame has no fingers.
			StandIn.SetTouches();
		}
	}

	static InGameMenu Menu
	{
		get { return (InGameMenu)AMInputManager.GetInstance; }
	}

	static BombClass Bomb(int i)
	{
		// allBombs is an untyped UnityScript Array, so elements must be cast.
		return (BombClass)BombClass.allBombs[i];
	}

	static int[] Counts()
	{
		return new[] { BombClass.GetCount(BOMB_TYPE.NORMAL), BombClass.GetCount(BOMB_TYPE.DOUBLE), BombClass.GetCount(BOMB_TYPE.VACUUM) };
	}

	[Fact]
	public void LevelFileBecomesBeamsStrutsZonesPilesDecorAndMines()
	{
		string output = Play(0, 3);
		// The environment is one of environment_30, _31 or _32, followed by one of
		// environment_30a, b or c, both loaded additively.
		Assert.Matches("Loading level environment_3[012] \\(additive\\)\nLoading level environment_30[abc] \\(additive\\)", output);
		BeamClass post = Get<BeamClass>("Beam_00"), steel = Get<BeamClass>("Beam_01");
		Assert.Equal(2, BeamClass.allBeams.length);
		Assert.True(post.type == BEAM_TYPE.WOOD && steel.type == BEAM_TYPE.STEEL && post.startStrut && post.endStrut && post.rigidbody.isKinematic);
		Assert.Equal(new Vector3(1.1f, 0.25f, 0.5f), steel.transform.position);
		ZoneClass zone = Get<ZoneClass>("zone(Clone)");
		Assert.True(zone.type == ZONE_TYPE.GREEN && zone.collider.isTrigger);
		Assert.Equal("firework(Clone)", ((GameObject)zone.objectsToDestroy[0]).name);
		Assert.Equal(0.01f, Go("circle").transform.position.y, 3);
		Assert.Equal(3, Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)), c => c.name == "pile(Clone)").Length);
		Assert.Equal(new[] { 1, 1, 0 }, Counts());
		Assert.Equal("1", Shown("BOMB_1/count"));
		Assert.False(Get<Renderer>("BOMB_3").enabled);
		Assert.Equal(new[] { CONDITION.GREEN_ZONE, CONDITION.HEIGHT }, new[] { Menu.conditions.firstCondition, Menu.conditions.secondCondition });
		// With two conditions only the two-condition panel exists.
		Assert.True(Go("two_condition").active && Go("one_condition") == null);
		Assert.Equal(IN_GAME_BUTTON_ACTION.CONDITION_HEIGHT, Menu.conditions.secondConditionButton[0].action);
		Assert.Equal(10f, Camera.main.transform.rotation.eulerAngles.x, 1);
		Assert.True(Go("StartMenu").active && !Go("InGameMenu/LoadingMenu"));

		// Dream Island level 1 holds a deep mine and decor, starts with two normal bombs and has
		// the single condition ALL_BOMBS.
		Play(2, 1);
		Assert.True(UnityEngine.Object.FindObjectOfType(typeof(DeepMineClass)) && Go("decor_tree(Clone)"));
		Assert.Equal(new[] { 2, 0, 0 }, Counts());
		Assert.Equal((1, CONDITION.ALL_BOMBS), (Menu.conditions.conditionsCount, Menu.conditions.firstCondition));
	}

	[Fact]
	public void OneFingerTurnsTwoFingersZoomTappedBeamIsTheTarget()
	{
		Play(0, 3, "press Beam_01\nwait 2");
		Transform cam = Camera.main.transform, target = Go("Beam_01").transform;
		// Tapping a beam makes it the camera target.
		Assert.Equal(target, Camera.main.GetComponent<InGameCamera>().currentTarget);
		More("drag 600,320 360,320\nwait 1");
		// A 240-pixel drag to the left turns the camera to a yaw of 270 degrees.
		Assert.Equal(270f, cam.rotation.eulerAngles.y, 0);
		float far = Vector3.Distance(cam.position, target.position);
		Fingers(TouchPhase.Began, new Vector2(400, 320), new Vector2(560, 320));
		Fingers(TouchPhase.Moved, new Vector2(300, 320), new Vector2(660, 320));
		Fingers(TouchPhase.Ended, new Vector2(300, 320), new Vector2(660, 320));
		More("wait 1");
		// The fingers go from 160 to 360 pixels apart, a 200-pixel spread, so the camera should
		// come closer by 200/960*10, about 2.08 units, checked to one decimal.
		Assert.Equal(far - 200f / 960 * 10, Vector3.Distance(cam.position, target.position), 1);
	}

	[Fact]
	public void BombsPlacedByTapDraggedChangedAndRemoved()
	{
		Play(0, 3, "press Beam_00\nwait 1\npause\nresume");
		Assert.Equal((BOMB_TYPE.NORMAL, "Beam_00"), (Bomb(0).type, Bomb(0).GetBeam().name));
		// The tap used the one normal bomb: {1,1,0} became {0,1,0}.
		Assert.Equal(new[] { 0, 1, 0 }, Counts());
		More("press BOMB_2\nwait 1");
		// Pressing BOMB_2 swaps the placed bomb for a double on the same beam, and the normal bomb
		// goes back into stock.
		Assert.Equal((BOMB_TYPE.DOUBLE, "Beam_00"), (Bomb(0).type, Bomb(0).GetBeam().name));
		Assert.Equal(new[] { 1, 0, 0 }, Counts());
		More("drag bomb_00 Beam_01\nwait 2");
		Assert.Equal("Beam_01", Bomb(0).GetBeam().name);
		// Dragging a bomb to another beam clears the old beam's bomb reference.
		Assert.Null(Get<BeamClass>("Beam_00").bomb);

		// Raw touches are used here because the check needs the frame in the middle of the drag,
		// while the zoom view is shown.
		Vector2 from = Runner.Where("BOMB_1"), to = Runner.Where("Beam_00");
		Fingers(TouchPhase.Began, from);
		Fingers(TouchPhase.Moved, to);
		Assert.True(Go("zoom").active);
		Fingers(TouchPhase.Ended, to);
		More("wait 1");
		Assert.Null(Go("zoom"));
		Assert.Equal("Beam_00", Bomb(1).GetBeam().name);
		More("drag bomb_01 480,40\nwait 1");
		// Dropping bomb_01 onto empty screen removes it and returns its normal bomb to stock.
		Assert.Equal((1, 1), (BombClass.allBombs.length, BombClass.GetCount(BOMB_TYPE.NORMAL)));
		More("press REMOVE_ALL_BOMBS\nwait 0.5");
		// REMOVE_ALL_BOMBS returns every placed bomb, leaving one normal and one double in stock.
		Assert.Equal((0, 1, 1), (BombClass.allBombs.length, Counts()[0], Counts()[1]));
	}

	[Fact]
	public void ExplosionsCutBendPushAndEndTheLevelWonOrLost()
	{
		// The first tap places a normal bomb on Beam_01, then BOMB_2 selects the double for
		// Beam_00.
		Play(0, 3, "press Beam_01\nwait 1\npress BOMB_2\nwait 1\npress Beam_00\nwait 1\npress EXPLODE\nwait 0.5");
		Assert.True(LevelGame.IsDestruction());
		More("wait 6");
		// One beam is cut and one is bent; the bent one shows as a skinned mesh.
		Assert.Equal(new[] { 1, 1 }, BombClass.GetCutBendCount());
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(SkinnedMeshRenderer)));
		Assert.True(ZoneClass.GetActivatedCount().greenActivatedCount == 1 && Get<ParticleEmitter>("sparks").enabled);
		Assert.InRange(HeightPlaneClass.GetValue(), 0.1f, 1.1f);
		Assert.True(Go("WinMenu").active && Go("star_2").active && Go("medal_0").active);
		// The score text is the localized template with "[1]" replaced by the high score padded to
		// five digits, so 4500 would show as 04500.
		Assert.Equal(Flat(TEXT_ID.END_LEVEL_SCORE).Replace("[1]", PlayerProgressDM3D.GetHighScore().ToString("00000")), Shown("points"));
		Assert.InRange(PlayerProgressDM3D.GetHighScore(), 4001, 5000);

		// Funland seen from +x: the yellow bomb pulls the top of the steel beam into the red zone.
		Play(1, 1, "drag 600,320 360,320\nwait 1\npress Beam_00\nwait 0.5\npress EXPLODE\nwait 3");
		Assert.Equal(1, ZoneClass.GetActivatedCount().redActivatedCount);
		Assert.True(Go("ViewMenu").active);
		More("wait 3");
		Assert.True(Go("LoseMenu").active);
		// A lost level adds one to the skip count.
		Assert.Equal(1, PlayerProgressDM3D.GetSkipCount());

		// Dream Island: a falling piece sets off the deep mine; one of the two bombs left fails "all bombs".
		Play(2, 1, "press Beam_00\nwait 1\npress EXPLODE\nwait 6");
		Assert.Equal(1, DeepMineClass.activatedCount);
		// The deep mine is gone once it has gone off.
		Assert.True(Go("LoseMenu").active && !UnityEngine.Object.FindObjectOfType(typeof(DeepMineClass)));
	}

	[Fact]
	public void SuperbombWithNoneLeftOpensTheShopThenClearsTheLevel()
	{
		Play(0, 11, "press SUPER\nwait 1");
		// With no superbombs left, pressing SUPER loads the Shop scene.
		Assert.Contains("Loading level Shop", log.ToString());
		AppStore.PayNext("bcoins1");
		// Buys coins (paid by the test), spends them on a superbomb and resumes, which reloads the
		// game scene.
		More("press COINS\npress COIN_1\nwait 2\npress BOMBS\npress BOMB_1\nwait 1\npress RESUME\nwait 2.5");
		Assert.Equal("02_game", StandIn.SceneName);
		Assert.Equal("001", Shown("super_count"));
		More("press SUPER\nwait 6");
		Assert.Equal((0, 0), (DM3D_Purchase.superBombCount, BeamClass.allBeams.length));
		Assert.True(Go("WinMenu").active);
		// Blob 0, index 10 holds level 11's statistic, and a leading 4 means three stars.
		Assert.StartsWith("4 ", PlayerProgress.GetBlobValue(0, 10));
	}

	[Fact]
	public void AfterALevelRetryNextSkipMenuCupsAndShop()
	{
		Play(0, 3, "press Beam_01\nwait 1\npress EXPLODE\nwait 6\npress RESTART\nwait 0.5");
		Assert.True(Go("StartMenu").active);
		// RESTART keeps the bombs already placed.
		Assert.Equal("Beam_01", Bomb(0).GetBeam().name);
		More("press EXPLODE\nwait 6\npress SKIP_LEVEL\nwait 1");
		// The skip is stored in the third level's statistic with a leading 1.
		Assert.StartsWith("1 ", PlayerProgress.GetBlobValue(0, 2));
		Assert.Equal(3, PlayerProgressDM3D.GetCurrentLevel());
		More("press Beam_00\nwait 1\npress EXPLODE\nwait 6\npress NEXT_LEVEL\nwait 1");
		Assert.Equal((4, 2), (PlayerProgressDM3D.GetCurrentLevel(), BeamClass.allBeams.length));
		More("press PAUSE\npress MAIN_MENU\nwait 1");
		Assert.True(StandIn.SceneName == "01_main_env" && Go("LevelMenu").active);

		Passed(19);
		// After 19 passed levels, level 20 can be played; its win first asks about cups.
		Play(0, 20, "press Beam_00\nwait 1\npress EXPLODE\nwait 6", true);
		Assert.True(Go("CupsMenu").active);
		More("press CUPS_NO");
		Assert.True(Go("WinMenu").active);
		More("press SHOP\nwait 1");
		// A shop visit from the win menu is written to the log.
		Assert.Contains("Flurry Shop_visit_win", log.ToString());
		More("press RESUME\nwait 2.5");
		Assert.Equal("02_game", StandIn.SceneName);
	}

	[Fact]
	public void PauseStopsTheCameraHintsAndTasksShowTheirTexts()
	{
		Play(0, 3, "press FIRST_TASK\nwait 0.5");
		Assert.Equal(Flat(TEXT_ID.HINT_GREEN_ZONES), Shown("task_text"));
		More("press SECOND_TASK\nwait 0.5");
		Assert.Equal(Flat(TEXT_ID.TASK_HEIGHT), Shown("task_text"));
		More("key Escape");
		Assert.Equal(Flat(TEXT_ID.HINT), Shown("hint_text"));
		Assert.InRange(Get<MeshFilter>("hint_text").sharedMesh.colors[0].a, 0f, 0.1f);
		Assert.Null(Camera.main);
		float yaw = Go("Main Camera").transform.rotation.eulerAngles.y;
		More("drag 600,320 360,320\nwait 1");
		Assert.Equal(yaw, Go("Main Camera").transform.rotation.eulerAngles.y);
		Assert.Equal(0.5f, Get<MeshFilter>("hint_text").sharedMesh.colors[0].a, 2);
		foreach ((string button, TEXT_ID text) in new[] { ("HINT_BOMB_2", TEXT_ID.HINT_RED_BOMB), ("HINT_SUPER", TEXT_ID.HINT_SUPER_BOMB), ("CONDITION_1", TEXT_ID.HINT_GREEN_ZONES), ("CONDITION_2", TEXT_ID.HINT_HEIGHT), ("HINT_EXPLODE", TEXT_ID.HINT_EXPLODE) })
		{
			More("press " + button);
			Assert.Equal(Flat(text), Shown("hint_text"));
		}
		More("key Escape\ndrag 600,320 360,320\nwait 1");
		Assert.NotEqual(yaw, Camera.main.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void TutorialTeachesPlaceThenDetonateAndGivesTheSuperbomb()
	{
		Play(0, 1, "wait 1");
		Assert.Equal(Flat(TEXT_ID.TUTORIAL_BOMB), Shown("tutorial_text"));
		Assert.False(Tutorial.canExplode);
		More("press Beam_00\nwait 1");
		Assert.Equal(Flat(TEXT_ID.TUTORIAL_EXPLODE), Shown("tutorial_text"));
		Assert.True(!Tutorial.canMoveBomb && Go("click").active);
		More("press Beam_01\nwait 1");
		Assert.Equal(1, BombClass.allBombs.length);
		More("press EXPLODE\nwait 6");
		Assert.True(Go("WinMenu").active);

		Play(0, 2, "press Beam_00\nwait 0.5");
		Assert.Equal(0, BombClass.allBombs.length);
		More("press FIRST_TASK\nwait 0.5\npress SECOND_TASK\nwait 0.5\npress Beam_00\nwait 0.5");
		Assert.Equal(1, BombClass.allBombs.length);

		Play(0, 10);
		Assert.Equal(Flat(TEXT_ID.TUTORIAL_SUPER), Shown("tutorial_text"));
		Assert.Equal("001", Shown("super_count"));
		More("press SUPER\nwait 6");
		Assert.True(PlayerPrefs.GetInt("am_d3d_tutorial_super") == 1 && Go("WinMenu").active);
		More("press RESTART\nwait 0.5");
		Assert.Null(Go("super"));
	}

	[Fact]
	public void LevelStatisticsStarsRecordAndCupsKeptAcrossRuns()
	{
		Passed(19);
		Play(0, 20, "press Beam_00\nwait 1\npress EXPLODE\nwait 6", true);
		string best = PlayerProgress.GetBlobValue(0, 19);
		// A leading 4 means three stars, with a score of 5174.
		Assert.StartsWith("4 5174 ", best);
		// 19 levels at two stars plus three for level 20 gives 41 stars over 20 levels.
		Assert.Equal((19 * 2 + 3, 20), (PlayerProgressDM3D.GetLocationStars(0), PlayerProgressDM3D.GetLocationLevels(0)));
		// The total adds the best score of each level: 19*3000 + 5174 = 62174.
		Assert.Equal(19 * 3000 + 5174, PlayerProgress.GetTotalScore());
		Assert.True(PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman) && !PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldSnowman));
		More("press CUPS_YES\nwait 1");
		Assert.True(Go("cups_slider").active);

		Play(0, 20, "press Beam_01\nwait 1\npress EXPLODE\nwait 6", true);
		Assert.True(Go("LoseMenu").active && PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman));
		// A later loss leaves the stored best, the high score and the achievement unchanged and
		// only adds one skip.
		Assert.Equal((best, 5174, 1), (PlayerProgress.GetBlobValue(0, 19), PlayerProgressDM3D.GetHighScore(), PlayerProgressDM3D.GetSkipCount()));
	}

	[Fact]
	public void SceneComponentsRunWhereTheScenesHoldThem()
	{
		Play(0, 3);
		Assert.Equal(Get<AM_Environment>("environment").ambientLight, RenderSettings.ambientLight);
		// The water's texture frame changes within 0.2 seconds.
		int frame = Get<animated_textureUV>("water").oldIndex;
		More("wait 0.2");
		Assert.NotEqual(frame, Get<animated_textureUV>("water").oldIndex);
		Assert.True(Get<Renderer>("house").enabled && Get<Rigidbody>("physics").IsSleeping() && !Go("cursor"));
		Assert.StartsWith("Loading", Menu.loadingMenu.transform.Cast<Transform>().Single().guiText.text);
		// FPS holds a private static df expected near 30.
		Assert.Equal(30f, (float)typeof(FPS).GetField("df", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), 1);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

		FakeBoom boom = Get<FakeBoom>("fake_boom");
		Assert.True(!boom.canBoom && boom.fx.enabled && boom.toDestroy[0] == null);

		HeightPlaneShow show = ((LevelGame)UnityEngine.Object.FindObjectOfType(typeof(LevelGame))).heightPlanes[0];
		// Show places the plane at the given height; it is visible after one second and hidden
		// again after 2.1.
		show.Show(1.5f);
		More("wait 1");
		Assert.True(show.gameObject.active && show.transform.position.y == 1.5f);
		More("wait 1.1");
		Assert.False(show.gameObject.active);

		// A fire made before any explosion turns off within 0.1 seconds.
		FireClass fire = Prefabs.CreateFire().GetComponent<FireClass>();
		More("wait 0.1");
		Assert.False(fire.enabled || fire.fire.particleEmitter.enabled);
		More("press Beam_00\nwait 1\npress EXPLODE\nwait 0.1");
		fire = Prefabs.CreateFire().GetComponent<FireClass>();
		// A fire made just after an explosion stops emitting by 7.1 seconds and is destroyed about
		// five seconds after that.
		More("wait 7.1");
		Assert.False(fire.fire.particleEmitter.emit);
		More("wait 5");
		Assert.True(fire == null && Prefabs.CreateBurn());

		More("press RESTART\nwait 0.5\npress PAUSE");
		// While paused, the background shows a RenderTexture.
		Assert.IsType<RenderTexture>(Get<Renderer>("pause_back").sharedMaterial.mainTexture);
		Rect title = ((AMInputElementGuiTexture1x1Localized)UnityEngine.Object.FindObjectOfType(typeof(AMInputElementGuiTexture1x1Localized))).textureRect[Localization.GetValue()];
		// The title mesh's v coordinate is flipped: it starts at 1 minus the rect's yMax for the
		// current language.
		Assert.Equal(1f - title.yMax, Get<MeshFilter>("pause_title").sharedMesh.uv[0].y);
		// The circle is back at 0.01 after a restart and pause, the same height the first test
		// found.
		Assert.Equal(0.01f, Go("circle").transform.position.y, 3);
	}
}
