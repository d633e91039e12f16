/*
 * Tests LevelGame without scenes or scripts: the constructor wires sound, a capturing menu,
 * materials and bomb prefabs by hand, parses a three-beam level and calls RetryLevel to build it.
 * Tests then place bombs with Tap, which casts a ray along +z from z = -5 into BeamClass.GetBeam,
 * set bomb stock with Counts, and call EndLevel or Explode directly. Results come from the static
 * beam and bomb lists, the zone counters and the fields the Menu subclass fills in. StandIn.Step
 * advances a frame when destroyed objects must go or struts must be rebuilt.
 */
using UnityEngine;
using Xunit;

public class InGameTests
{
	// wood beam upright with struts, steel beam lying along x, unbreakable beam; 2 green, 1 red bomb
	const string Level = "[VERSION]\nv.3.0\n[BOMBS]\n2 1 0 0\n[HEIGHT]\n0\n[CAMERA]\n0 0 5 1\n[BEAMS]\n" +
		"2 0.2 0 0 1 0 0 0 0 1 // beam_00\n3 0.1 1 0 3 0 0 0 90 0 // beam_01\n1 0.2 2 3 0.5 0 0 0 0 0 // beam_02\n" +
		"[ZONES_COUNT]\n1\n[ZONES]\n[PILES]\n[DECOR]\n[ZONE_OBJ]\n[POINTS]\n0 0\n";

	/// <summary>
	/// Records the end of each level instead of showing menus: starCount stays -1 and lost stays
	/// null until a win or a loss is reported.
	/// </summary>
	class Menu : InGameMenu
	{
		public int score, best, starCount = -1;
		public bool[] lost;

		/// <summary>
		/// Sets the singleton to this menu, and the empty Update means no input is read.
		/// </summary>
		public override void Awake() => _this = this;

		public override void Update() { }

		public override void WinLevel(int points, int total, int starCount, bool zoneMedal, bool bombMedal, int mustShowCup)
		{
			score = points;
			best = total;
			this.starCount = starCount;
		}

		public override void LoseLevel(bool greenZonesOk, bool redZonesOk, bool heightOk, bool bombsOk, int total)
		{
			lost = new[] { greenZonesOk, redZonesOk, heightOk, bombsOk };
		}
	}

	readonly Menu menu;
	readonly LevelGame game;

	public InGameTests()
	{
		StandIn.Reset();
		StandIn.PrefsFile = null;
		SoundMusic music = new GameObject("music").AddComponent<SoundMusic>();
		music._audio = music.gameObject.AddComponent<AudioSource>();
		music.locationMusic = new AudioClip[5];
		music.soundPrefab = StandIn.MakePrefab(new GameObject("sound")).AddComponent<Sound>();
		music.soundPrefab.setBombClip = new AudioClip[4];
		// ToggleSound flips the setting, so it is only called when sound is on, to make sure it
		// ends up off.
		if (SoundMusic.IsOnSound())
			SoundMusic.ToggleSound();
		PlayerProgressDM3D.SetCurrentLocation(0);
		PlayerProgressDM3D.SetCurrentLevel(0);

		menu = new GameObject("menu").AddComponent<Menu>();
		menu.conditions = Conditions();
		menu.pauseHint = new GameObject("hint").AddComponent<PauseHint>();
		menu.pauseHint.text = new GameObject("hint text").AddComponent<AMFont>();

		game = new GameObject("level").AddComponent<LevelGame>();
		game.enabled = false; // no Start: the tests build the level and end it
		game.menu = menu;
		// Materials are chosen by beam type: wood uses beamMaterials[0] and steel uses
		// beamPhysicMaterials[1].
		game.beamMaterials = new[] { new Material(), new Material(), new Material(), new Material() };
		game.beamPhysicMaterials = new[] { new PhysicMaterial(), new PhysicMaterial(), new PhysicMaterial() };
		game.triangleEndPrefab = StandIn.MakePrefab(new GameObject("strut"));
		game.triangleEndPrefab.AddComponent<MeshRenderer>();
		game.bombPrefabs = new BombClass[3];
		for (int i = 0; i < 3; i++)
		{
			// Prefab i gets bomb type i, so 0 is NORMAL, 1 DOUBLE and 2 VACUUM.
			game.bombPrefabs[i] = StandIn.MakePrefab(new GameObject("bomb")).AddComponent<BombClass>();
			game.bombPrefabs[i].type = (BOMB_TYPE)i;
		}
		game.FromString(Level);
		// RetryLevel is what builds the beams from the parsed text.
		game.RetryLevel();
	}

	static ConditionsMenu Conditions()
	{
		ConditionsMenu c = new GameObject("conditions").AddComponent<ConditionsMenu>();
		// Empty arrays leave Setup nothing to draw; only the two condition buttons are real, so
		// their actions can be read.
		c.firstConditionIcon = c.secondConditionIcon = new AMInputElementGuiMultiTexture1x1[0];
		c.firstConditionSucces = c.secondConditionSucces = new AMInputElementGuiTexture1x1[0];
		c.firstConditionCheck = c.secondConditionCheck = new AMInputElementGuiMultiTexture1x1[0];
		c.greenValue = new AMFont[0];
		c.oneCondition = c.twoCondition = new GameObject[0];
		c.firstConditionButton = new[] { new GameObject("task 1").AddComponent<InGameButton>() };
		c.secondConditionButton = new[] { new GameObject("task 2").AddComponent<InGameButton>() };
		return c;
	}

	static BeamClass Beam(int index) => (BeamClass)BeamClass.allBeams[index];

	static float Length(BeamClass beam) => beam.endLength - beam.startLength;

	/// <summary>
	/// Returns the tapped beam's transform, or null; tapping a beam also places a bomb when one is
	/// in stock.
	/// </summary>
	static Transform Tap(float x, float y) => BeamClass.GetBeam(new Ray(new Vector3(x, y, -5), Vector3.forward), null);

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", got " + actual);
	}

	static void Counts(int normal, int twice, int vacuum)
	{
		BombClass.SetCount(BOMB_TYPE.NORMAL, normal);
		BombClass.SetCount(BOMB_TYPE.DOUBLE, twice);
		BombClass.SetCount(BOMB_TYPE.VACUUM, vacuum);
	}

	[Fact]
	public void LevelFileBecomesBeams()
	{
		Assert.Equal(3, BeamClass.allBeams.length);
		BeamClass wood = Beam(0), steel = Beam(1);
		Assert.Equal(new[] { "Beam_00", "Beam_01", "Beam_02" }, new[] { wood.name, steel.name, Beam(2).name });
		Assert.Equal(new[] { BEAM_TYPE.WOOD, BEAM_TYPE.STEEL, BEAM_TYPE.UNBREAKABLE }, new[] { wood.type, steel.type, Beam(2).type });
		Assert.Equal(2f, Length(wood), 4);
		Assert.Equal(3f, Length(steel), 4);
		Assert.Equal(game.transform, wood.transform.parent);
		// The steel beam lies along x at height 3: its 90-degree turn about z points its up axis
		// to the left.
		Near(new Vector3(0, 3, 0), steel.transform.position);
		Near(Vector3.left, steel.transform.up);
		Near(new Vector3(0.2f, 2, 0.2f), ((BoxCollider)wood.collider).size);
		Near(new Vector3(0.1f, 3, 0.1f), ((BoxCollider)steel.collider).size);
		Assert.Same(game.beamPhysicMaterials[1], steel.collider.material);
		Assert.Same(game.beamMaterials[0], wood.renderer.sharedMaterial);
		Assert.Equal(72, steel.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		// The wood beam is 2 long and 0.2 thick: 600*2*0.04 = 48 plus 2*5000*0.008*0.5 = 40, so 88
		// in all.
		Assert.Equal(600 * 2 * 0.04f + 2 * 5000 * 0.008f * 0.5f, wood.rigidbody.mass, 2);
		// The steel beam: 7800*3*0.01 (0.1 squared) = 234.
		Assert.Equal(7800 * 3 * 0.01f, steel.rigidbody.mass, 2);
		Assert.True(wood.rigidbody.isKinematic);
		Assert.Equal(wood.transform, wood.startStrut.transform.parent);
		// Struts sit half a width, 0.1, beyond each end of the beam, which spans 0 to 2.
		Near(new Vector3(0, -0.1f, 0), wood.startStrut.transform.position);
		Near(new Vector3(0, 2.1f, 0), wood.endStrut.transform.position);
		Near(new Vector3(0.2f, 0.2f, 0.2f), wood.endStrut.transform.localScale);
		Assert.Null(steel.startStrut);

		Counts(1, 0, 0);
		BombClass bomb = Tap(0, 1.2f).GetComponent<BeamClass>().bomb;
		// Retrying rebuilds the beams; after one step the old wood beam is destroyed and the
		// placed bomb is on the new Beam(0).
		game.RetryLevel();
		StandIn.Step();
		Assert.Equal(3, BeamClass.allBeams.length);
		Assert.False(wood);
		Assert.Same(Beam(0), bomb.GetBeam());
		Assert.Equal(Beam(0).transform, bomb.transform.parent);
		Assert.True(Beam(0).startStrut);
	}

	[Fact]
	public void TapOnBeamPlacesTheNextBombType()
	{
		Counts(0, 2, 0);
		Assert.Equal(Beam(0).transform, Tap(0, 1.2f));
		BombClass bomb = Beam(0).bomb;
		Assert.Equal(BOMB_TYPE.DOUBLE, bomb.type);
		Assert.Equal(1, BombClass.GetCount(BOMB_TYPE.DOUBLE));
		Assert.Equal(Beam(0).transform, bomb.transform.parent);
		// A tap at y 1.2 on a beam centred at y 1 places the bomb 0.2 from the centre; a tap at
		// 0.8 moves the same bomb to -0.2.
		Assert.Equal(0.2f, bomb.GetPosition(), 3);

		Assert.Equal(Beam(0).transform, Tap(0, 0.8f));
		Assert.Same(bomb, Beam(0).bomb);
		Assert.Equal(-0.2f, bomb.GetPosition(), 3);
		Assert.Equal(1, BombClass.allBombs.length);

		// (3, 0.5) is the unbreakable beam's centre, yet GetBeam gives null there.
		Assert.Null(Tap(3, 0.5f));
		Assert.Equal(Beam(1).transform, Tap(1, 3));
		Assert.Equal(0, BombClass.GetCount(BOMB_TYPE.DOUBLE));
		Assert.Equal(2, BombClass.allBombs.length);
		// Tapping a beam that already has a bomb adds no second bomb.
		Assert.Equal(Beam(0).transform, Tap(0, 1));
		Assert.Equal(2, BombClass.allBombs.length);
	}

	[Fact]
	public void BombsCutOrBendByType()
	{
		BEAM_TYPE[] beams = { BEAM_TYPE.WOOD, BEAM_TYPE.STEEL, BEAM_TYPE.UNBREAKABLE };
		// Rows are bomb types 0 to 3 and columns are wood, steel and unbreakable; no type cuts the
		// unbreakable beam.
		bool[][] cuts = { new[] { true, false, false }, new[] { true, false, false }, new[] { true, true, false }, new[] { true, true, false } };
		for (int bomb = 0; bomb < cuts.Length; bomb++)
			for (int beam = 0; beam < beams.Length; beam++)
				Assert.Equal(cuts[bomb][beam], BombClass.CanCutBeam((BOMB_TYPE)bomb, beams[beam]));

		Counts(1, 1, 0);
		BombClass.SetNextType((int)BOMB_TYPE.DOUBLE);
		Tap(1, 3);
		BombClass.SetNextType((int)BOMB_TYPE.NORMAL);
		Tap(0, 1);
		BombClass red = Beam(1).bomb, green = Beam(0).bomb;
		Assert.Equal(BOMB_TYPE.DOUBLE, red.type);
		Assert.Equal(BOMB_TYPE.NORMAL, green.type);

		BeamClass.UnfreezeAll();
		BeamClass.PreCutAll();
		// PreCutAll takes the list from 3 beams to 5.
		Assert.Equal(5, BeamClass.allBeams.length);
		red.Explode();
		Assert.Equal(5, BeamClass.allBeams.length);
		// The double bomb on steel bends it instead of cutting: the new Beam(4) has no rigidbody
		// of its own and two child bones with rigidbodies.
		BeamClass bent = Beam(4);
		Assert.Null(bent.rigidbody);
		Assert.NotNull(bent.GetComponent<SkinnedMeshRenderer>());
		int bones = 0;
		foreach (Transform bone in bent.transform)
			bones += bone.rigidbody != null ? 1 : 0;
		Assert.Equal(2, bones);

		green.Explode();
		// The normal bomb cuts the wood beam, whose two halves together are 2 minus twice
		// CONST.minBeamLength long.
		Assert.Equal(4, BeamClass.allBeams.length);
		BeamClass low = Beam(1), high = Beam(2);
		Assert.True(low.gameObject.active && high.gameObject.active);
		Assert.Equal(2f - 2 * CONST.minBeamLength, Length(low) + Length(high), 3);
		// Struts are put back on the halves only after a frame step.
		StandIn.Step();
		Assert.Empty(StandIn.Exceptions);
		Assert.True(low.startStrut && high.endStrut);
		Assert.Same(low.transform, low.startStrut.transform.parent);
		Assert.Same(high.transform, high.endStrut.transform.parent);
	}

	[Fact]
	public void CutBeamGivesTwoBeamsOfItsLength()
	{
		BeamClass steel = Beam(1);
		// Cutting the 3-long steel beam at 0.5 gives parts of 2 and 1, centred at x 0.5 and -1,
		// and the original leaves the list.
		BeamClass[] parts = steel.Cut(0.5f);
		Assert.Equal(4, BeamClass.allBeams.length);
		Assert.DoesNotContain(steel, BeamClass.allBeams.ToBuiltin(typeof(BeamClass)) as BeamClass[]);
		Assert.Equal(2f, Length(parts[0]), 3);
		Assert.Equal(1f, Length(parts[1]), 3);
		Near(new Vector3(0.5f, 3, 0), parts[0].transform.position);
		Near(new Vector3(-1f, 3, 0), parts[1].transform.position);
		// The 2-long part weighs 7800*2*0.01 = 156.
		Assert.Equal(7800 * 2 * 0.01f, parts[0].rigidbody.mass, 2);
	}

	[Fact]
	public void WonLevelGivesPointsAndStars()
	{
		Counts(2, 1, 0);
		Tap(0, 1);
		ZoneClass.activatedCount.greenCount = ZoneClass.activatedCount.greenActivatedCount = 2;
		// One tap uses one of the two normal bombs, leaving two bombs unused, which with two green
		// zones and the height term gives the expected score.
		int points = (int)(2 * CONST.ZONE_POINTS + 2 * CONST.BOMB_POINTS + Mathf.Max(2 - HeightPlaneClass.GetValue(), 0) / 2 * CONST.HEIGHT_POINTS);
		game.EndLevel();
		Assert.Null(menu.lost);
		Assert.Equal(points, menu.score);
		Assert.Equal(menu.score, menu.best);
		// The level's "[POINTS] 0 0" thresholds give three stars for any score.
		Assert.Equal(3, menu.starCount);

		game.starPoints = new[] { 10000, 20000 };
		game.EndLevel();
		// With thresholds of 10000 and 20000, a score of 10000 or more gets two stars, a lower one
		// gets one.
		Assert.Equal(menu.score >= 10000 ? 2 : 1, menu.starCount);
		game.starPoints = new[] { 50000, 60000 };
		game.EndLevel();
		Assert.Equal(1, menu.starCount);
	}

	[Fact]
	public void LostLevelNamesTheFailedConditions()
	{
		ZoneClass.activatedCount.greenCount = ZoneClass.activatedCount.redCount = ZoneClass.activatedCount.redActivatedCount = 1;
		game.EndLevel();
		// One green zone needed but none activated, and a red zone set off: green and red fail,
		// height and bombs pass.
		Assert.Equal(new[] { false, false, true, true }, menu.lost);
		Assert.Equal(1, PlayerProgressDM3D.GetSkipCount());

		Counts(1, 0, 0);
		Tap(0, 1);
		game.bombCountParameter.destroyAll = true;
		ZoneClass.activatedCount.greenActivatedCount = 1;
		ZoneClass.activatedCount.redActivatedCount = 0;
		game.EndLevel();
		// With destroyAll set, the one bomb left unused fails the bombs condition.
		Assert.Equal(new[] { true, true, true, false }, menu.lost);
	}

	[Fact]
	public void ConditionButtonsShowTheirHints()
	{
		ConditionsMenu c = menu.conditions;
		// Green zones on with two red zones gives the green and red buttons; height and all-bombs
		// without zones gives those two.
		c.Setup(true, 2, false, false);
		Assert.Equal(IN_GAME_BUTTON_ACTION.CONDITION_GREEN_ZONE, c.firstConditionButton[0].action);
		Assert.Equal(IN_GAME_BUTTON_ACTION.CONDITION_RED_ZONE, c.secondConditionButton[0].action);
		c.Setup(false, 0, true, true);
		Assert.Equal(2, c.conditionsCount);
		Assert.Equal(IN_GAME_BUTTON_ACTION.CONDITION_HEIGHT, c.firstConditionButton[0].action);
		Assert.Equal(IN_GAME_BUTTON_ACTION.CONDITION_ALL_BOMB, c.secondConditionButton[0].action);

		// Switching the hint off and on again puts back the general HINT text.
		menu.pauseHint.gameObject.SetActiveRecursively(false);
		menu.pauseHint.gameObject.SetActiveRecursively(true);
		Assert.Equal(Localization.GetText(TEXT_ID.HINT), menu.pauseHint.text.text);
		Assert.True(menu.ClickButton(c.secondConditionButton[0].action));
		Assert.Equal(Localization.GetText(TEXT_ID.HINT_ALL_BOMB), menu.pauseHint.text.text);
		menu.ClickButton(c.firstConditionButton[0].action);
		Assert.Equal(Localization.GetText(TEXT_ID.HINT_HEIGHT), menu.pauseHint.text.text);
		menu.ClickButton(IN_GAME_BUTTON_ACTION.HINT_SUPER);
		Assert.Equal(Localization.GetText(TEXT_ID.HINT_SUPER_BOMB), menu.pauseHint.text.text);
		Assert.Equal(IN_GAME_BUTTON_ACTION.SKIP_LEVEL, new GameObject("skip").AddComponent<SkipButton>().action);
	}

	[Fact]
	public void TutorialGatesTheFirstLevels()
	{
		Tutorial t = new GameObject("tutorial").AddComponent<Tutorial>();
		t.text = new GameObject("tutorial text").AddComponent<AMFont>();
		t.click = new GameObject("click");
		AMButton boom = new GameObject("boom").AddComponent<AMButton>();
		boom.center = new Vector2(100, 50);
		// The second click target is the explode button centred at (100, 50); the click marker is
		// checked against it after 20 steps.
		t.clickTarget = new AMInputElementGuiBase[] { null, boom };
		Counts(2, 0, 0);

		t.Reset();
		Assert.True(Tutorial.canMoveBomb && Tutorial.CanMoveBomb() && Tutorial.isOnScreen);
		Assert.False(Tutorial.canExplode);
		Assert.Equal(Localization.GetText(TEXT_ID.TUTORIAL_BOMB), t.text.text);
		// -1 does not move the tutorial on; after a bomb is placed, 0 moves it to step 1, which
		// only allows exploding.
		Tutorial.StopSetupBomb(-1);
		Assert.Equal(0, t.GetNumber());
		Tap(0, 1);
		Tutorial.StopSetupBomb(0);
		Assert.Equal(1, t.GetNumber());
		Assert.False(Tutorial.canMoveBomb);
		Assert.True(Tutorial.canExplode);
		Assert.Equal(Localization.GetText(TEXT_ID.TUTORIAL_EXPLODE), t.text.text);
		for (int i = 0; i < 20; i++)
			StandIn.Step();
		Assert.Empty(StandIn.Exceptions);
		Assert.True(t.click.active);
		Assert.Equal(1f, t.click.transform.position.x, 3);
		Assert.InRange(t.click.transform.position.y, -0.5f, -0.4f);
		// Restart stays on the current step, while Reset goes back to step 0.
		t.Restart();
		Assert.Equal(1, t.GetNumber());
		t.Reset();
		Assert.Equal(0, t.GetNumber());

		// Level index 1 with two conditions waits for both task buttons: taskWait goes 1, 2, then
		// -1, and only then are moving and exploding allowed.
		PlayerProgressDM3D.SetCurrentLevel(1);
		menu.conditions.conditionsCount = 2;
		t.Reset();
		Assert.Equal(1, t.taskWait);
		Assert.False(Tutorial.canMoveBomb || Tutorial.canExplode);
		t.TaskClick();
		Assert.Equal(2, t.taskWait);
		t.TaskClick();
		Assert.Equal(-1, t.taskWait);
		Assert.True(Tutorial.canMoveBomb && Tutorial.canExplode);

		// Level index 9 starts the superbomb step until UseSuperBomb is recorded; after that Reset
		// gives -1.
		PlayerProgressDM3D.SetCurrentLevel(9);
		t.Reset();
		Assert.Equal(0, t.GetNumber());
		Assert.False(t.UsedSuperBomb());
		t.UseSuperBomb();
		t.Reset();
		Assert.True(t.UsedSuperBomb());
		Assert.Equal(-1, t.GetNumber());

		// Level index 4 has no tutorial: empty text, nothing blocked, nothing shown.
		PlayerProgressDM3D.SetCurrentLevel(4);
		t.Reset();
		Assert.Equal(-1, t.GetNumber());
		Assert.Equal(-1, t.taskWait);
		Assert.Equal("", t.text.text);
		Assert.True(Tutorial.canMoveBomb && Tutorial.canExplode);
		Assert.False(Tutorial.isOnScreen);
	}
}
