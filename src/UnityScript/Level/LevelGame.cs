/*
 * Runs one playable level. It parses level data, loads environment scenes and builds beams, zones,
 * piles and decor under its own transform. It starts destruction with normal bombs or an aero
 * bomb, then grades the result into score and stars. A static _this exposes prefabs and materials
 * to static helpers, so those helpers work only while an instance is between Awake and OnDestroy.
 * Static flags _isDestruction and _isAeroBomb mark the phase: CreateObjects clears them and the
 * explode methods set them. Update counts _levelTime down only during destruction and calls
 * EndLevel when time runs out or everything settles.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelGame : LevelBase
{
	public InGameMenu menu;
	public AllLevels allLevels;
	[NonSerialized]
	private static LevelGame _this;
	[HideInInspector]
	public HeightPlaneShow[] heightPlanes;
	private SuperBomb _aeroBomb;
	[NonSerialized]
	private static int[] _tryCount;
	[NonSerialized]
	private static bool _isDestruction;
	[NonSerialized]
	private static bool _isAeroBomb;
	private BeamClass currentBeam;
	private BOMB_TYPE lastBombType;
	public BombClass[] bombPrefabs;
	public SuperBomb[] aeroBomb;
	[HideInInspector]
	public BombPositionClass[] bombPositionPrefabs;
	public GameObject[] bombFxPrefabs;
	[HideInInspector]
	public GameObject[] bombFxPrefabs3G;
	[HideInInspector]
	public GameObject zoneObjectPrefab;
	public Material[] zoneMaterials;
	[HideInInspector]
	public ParticleEmitter[] fxes;
	[HideInInspector]
	public GameObject pilePrefab;
	[HideInInspector]
	public GameObject triangleEndPrefab;
	public AllObjects allObjectsPrefab;
	public GameObject deepMine;
	public Material[] beamMaterials;
	public Material[] beamDMaterials;
	public Material[] beamHMaterials;
	public Material[] beamTransparentMaterials;
	public Material[] beamDTransparentMaterials;
	public Material[] beamHTransparentMaterials;
	public PhysicMaterial[] beamPhysicMaterials;
	/// <summary>
	/// Counts the IsLevelEnd checks that found everything settled. Only CreateObjects resets it, so
	/// those checks need not be consecutive.
	/// </summary>
	private int isLevelEndCorrection;
	/// <summary>
	/// Seconds left before Update forces the end during destruction. EndLevel sets it to positive
	/// infinity, which Update treats as already ended.
	/// </summary>
	private float _levelTime;

	static LevelGame()
	{
	}

	public LevelGame()
	{
		// -1 means no bomb type has been chosen yet; CreateObjects restores this value.
		this.lastBombType = (BOMB_TYPE)(-1);
	}

	/// <summary>
	/// Empties the static beam and bomb registries and resets zone and mine state. Static fields
	/// outlive the scene, so this runs on both Awake and OnDestroy.
	/// </summary>
	private void CleanAll()
	{
		BeamClass.allBeams.Clear();
		BombClass.allBombs.Clear();
		ZoneClass.Reset();
		DeepMineClass.Reset();
	}

	public virtual void Awake()
	{
		LevelGame._this = this;
		LevelGame._isDestruction = false;
		LevelGame._isAeroBomb = false;
		this.CleanAll();
	}

	public virtual void OnDestroy()
	{
		this.CleanAll();
		LevelGame._this = null;
	}

	public virtual void Start()
	{
		this.Clear();
		this.StartCoroutine(this.StartLevel());
	}

	/// <summary>
	/// Beam children are removed through BeamClass.Remove; any other child is destroyed directly.
	/// </summary>
	public override void Clear()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			BeamClass component = (BeamClass)child.GetComponent(typeof(BeamClass));
			UnityRuntimeServices.Update(enumerator, child);
			if (component)
			{
				component.Remove();
			}
			else
			{
				UnityEngine.Object.Destroy(child.gameObject);
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	/// <summary>
	/// Destroys every object tagged environment, then additively loads two scenes named from a
	/// three-character id. The first name is "environment_" plus the first two characters; the
	/// second is "environment_" plus the first character, "0" and the third. For example, "123"
	/// loads environment_12 and then environment_103.
	/// </summary>
	public virtual IEnumerator LoadEnvironment(string id)
	{
		foreach (GameObject environment in GameObject.FindGameObjectsWithTag("environment"))
		{
			UnityEngine.Object.DestroyImmediate(environment);
		}
		yield return Application.LoadLevelAdditiveAsync(RuntimeServices.op_Addition(RuntimeServices.op_Addition("environment_", (object)id[0]), (object)id[1]));
		yield return Application.LoadLevelAdditiveAsync(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("environment_", (object)id[0]), "0"), (object)id[2]));
	}

	/// <summary>
	/// The order matters here. Bombs are removed and the end of the frame is awaited before the
	/// level text is parsed. Bomb counts and conditions come from the parsed parameters, so
	/// FromString must run before SetCount, CreateObjects and SetupConditions. The environment
	/// loads before the menu finishes loading.
	/// </summary>
	public virtual IEnumerator StartLevel()
	{
		menu.StartLoadLevel();
		BombClass.RemoveAll();
		yield return new WaitForEndOfFrame();
		this.FromString(allLevels.GetLevel(PlayerProgressDM3D.GetCurrentLocation(), PlayerProgressDM3D.GetCurrentLevel()).text);
		BombClass.SetCount(BOMB_TYPE.NORMAL, bombCountParameter.greenCount);
		BombClass.SetCount(BOMB_TYPE.DOUBLE, bombCountParameter.redCount);
		BombClass.SetCount(BOMB_TYPE.VACUUM, bombCountParameter.yellowCount);
		BombPositionClass.RemoveAll();
		this.CreateObjects();
		// The entry index is location * LEVEL_COUNT + level; with a LEVEL_COUNT of 12, location 1
		// and level 3 read entry 15. The entry holds comma-separated environment ids.
		string[] environmentIds = CONST.environmentID[(PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT) + PlayerProgressDM3D.GetCurrentLevel()].Split(new char[]
                                                                                                                                                       {
                                                                                                                                                       ','
                                                                                                                                                       });
		// Picks one id at random: with three ids and a value of 0.5, 0.5 * 3 = 1.5 truncates to
		// index 1.
		yield return this.StartCoroutine(this.LoadEnvironment(environmentIds[(int)(UnityEngine.Random.value * environmentIds.Length)]));
		menu.SetupConditions(ZoneClass.GetActivatedCount().redCount > 0, requiredGreenZoneCount, heightParameter > 0, bombCountParameter.destroyAll);
		menu.EndLoadLevel(cameraStartPosition);
		yield return null;
	}

	/// <summary>
	/// Starts destruction with normal bombs. Beams are unfrozen and pre-cut and bombs begin
	/// exploding. The level gets CONST.maxLevelTime seconds before Update forces the end.
	/// </summary>
	public virtual void ExplodeLevel()
	{
		LevelGame._isDestruction = true;
		LevelGame._isAeroBomb = false;
		BeamClass.UnfreezeAll();
		BeamClass.PreCutAll();
		BombClass.StartExplosion();
		this._levelTime = CONST.maxLevelTime;
		BombPositionClass.RemoveAll();
	}

	/// <summary>
	/// Aero bomb variant. Beams are unfrozen as for a normal explosion, but placed bombs are
	/// removed and a SuperBomb is spawned instead. The end comes after aeroBombFallTime plus 2
	/// seconds, because Update ignores the settled check in this mode. All work happens at call
	/// time; the returned enumerator is empty.
	/// </summary>
	public virtual IEnumerator ExplodeAeroBombLevel()
	{
		LevelGame._isDestruction = true;
		LevelGame._isAeroBomb = true;
		BeamClass.UnfreezeAll();
		BeamClass.PreCutAll();
		// When the combined location and level index is 9, aeroBomb[1] is always used; every other
		// level picks one at random.
		if ((PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT) + PlayerProgressDM3D.GetCurrentLevel() != 9)
		{
			this._aeroBomb = (SuperBomb)UnityEngine.Object.Instantiate(aeroBomb[(int)(UnityEngine.Random.value * aeroBomb.Length)]);
		}
		else
		{
			this._aeroBomb = (SuperBomb)UnityEngine.Object.Instantiate(aeroBomb[1]);
		}
		this._aeroBomb._Clear = this.Clear;
		this._levelTime = CONST.aeroBombFallTime + 2f;
		this.menu.SetTarget(null);
		BombPositionClass.RemoveAll();
		BombClass.RemoveAll();
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public static bool IsDestruction()
	{
		return LevelGame._isDestruction;
	}

	public static bool IsAeroBomb()
	{
		return LevelGame._isAeroBomb;
	}

	public virtual void RetryLevel()
	{
		this.CreateObjects();
		BombClass.RestoreAll();
	}

	public virtual void ToMainMenu()
	{
		menu.ClickButton(IN_GAME_BUTTON_ACTION.MAIN_MENU);
	}

	/// <summary>
	/// On a location's last level the game returns to the main menu with level select open.
	/// Otherwise the level counter advances and the next level loads in this scene.
	/// </summary>
	public virtual void NextLevel()
	{
		if (PlayerProgressDM3D.GetCurrentLevel() == CONST.LEVEL_COUNT - 1)
		{
			MainMenu.openLevelSelect = true;
			ToMainMenu();
		}
		else
		{
			PlayerProgressDM3D.SetCurrentLevel(PlayerProgressDM3D.GetCurrentLevel() + 1);
			this.StartCoroutine(this.StartLevel());
		}
	}

	/// <summary>
	/// A skip records a SKIP result with zero points before moving on. When the skip count is zero
	/// nothing happens.
	/// </summary>
	public virtual void SkipLevel()
	{
		if (PlayerProgressDM3D.GetCurrentLevel() == CONST.LEVEL_COUNT - 1)
		{
			MainMenu.openLevelSelect = true;
			ToMainMenu();
		}
		else if (PlayerProgressDM3D.GetSkipCount() != 0)
		{
			PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.SKIP, 0, 0f, new int[2], new int[3], new int[3]));
			this.NextLevel();
		}
	}

	public virtual void EndLevel()
	{
		this.EndLevel(false, null);
	}

	/// <summary>
	/// Stops bombs, freezes beams and sets _levelTime to infinity so that Update stops checking,
	/// then grades the level.
	/// </summary>
	public virtual void EndLevel(bool isFail, Transform target)
	{
		if (target != null)
		{
			menu.SetTarget(target);
		}
		BombClass.StopExplosion();
		BeamClass.FreezeAll();
		this._levelTime = float.PositiveInfinity;
		int[] usedBombs = new int[3];
		// Counts registered bombs per type, indexed by the BOMB_TYPE value, which must be 0 to 2
		// for this array.
		foreach (BombClass component in BombClass.allBombs)
		{
			usedBombs[(int)component.type]++;
		}
		AcivatedStruct activatedCount = ZoneClass.GetActivatedCount();
		bool greenZonesOk = activatedCount.greenActivatedCount >= requiredGreenZoneCount;
		bool redZonesOk = activatedCount.redActivatedCount <= 0;
		// A height limit of zero or less means the level has no height condition.
		bool heightOk = heightParameter <= 0 || HeightPlaneClass.GetValue() <= heightParameter;
		bool bombsOk = !bombCountParameter.destroyAll || !bombCountParameter.destroyAll || bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - usedBombs[0] - usedBombs[1] - usedBombs[2] == 0;
		// An aero bomb run never fails. Otherwise an explicit failure from the caller, or any
		// unmet condition, fails the level.
		isFail = !_isAeroBomb && (isFail || !heightOk || !greenZonesOk || !redZonesOk || !bombsOk);
		if (isFail)
		{
			menu.LoseLevel(greenZonesOk, redZonesOk, heightOk, bombsOk, PlayerProgressDM3D.GetHighScore());
			SoundMusic.PlayLevelEnd(false);
			PlayerProgressDM3D.LoseLevel(activatedCount.redActivatedCount);
		}
		else
		{
			int points = default(int);
			STAR_COUNT starCount = STAR_COUNT.ONE;
			int cupIndex = -1;
			// Six achievement flags are read before and after PlayerProgressDM3D.EndLevel, so the
			// comparison below finds which cup, if any, this level unlocked.
			bool[] achievementsBefore = new bool[6]
						{
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.LonelyPalm),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldSnowman),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldPalm)
						};
			if (_isAeroBomb)
			{
				// The aero bomb score counts every green zone and the full bomb allowance: 3 zones
				// and 4 bombs give 3*ZONE_POINTS + 4*BOMB_POINTS, always with three stars.
				points = (activatedCount.greenCount * CONST.ZONE_POINTS) + ((bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount) * CONST.BOMB_POINTS);
				starCount = STAR_COUNT.THREE;
				PlayerProgressDM3D.EndLevel(new LevelStatistic(starCount, points, 2f, new int[2], new int[3], new int[3]));
			}
			else
			{
				// With no height limit the reference height is 2. Height points scale with how far
				// the final height lies below it: a height of 0.5 out of 2 earns 0.75 of
				// HEIGHT_POINTS, and a height above the reference earns none.
				float maxHeight = (heightParameter <= 0) ? 2f : (float)heightParameter;
				int requiredZonesPoints = requiredGreenZoneCount * 1000;
				int threeStarPoints = (activatedCount.greenCount + 1) * 1000;
				points = (int)((activatedCount.greenActivatedCount * CONST.ZONE_POINTS) + ((bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - usedBombs[0] - usedBombs[1] - usedBombs[2]) * CONST.BOMB_POINTS) + (Mathf.Max(maxHeight - HeightPlaneClass.GetValue(), 0f) / maxHeight * CONST.HEIGHT_POINTS));
				// Star thresholds from the level data apply when they are positive. Otherwise
				// three stars need (greenCount+1)*1000, and two stars need the midpoint between
				// that and requiredGreenZoneCount*1000. With 4 green zones and 2 required, three
				// stars need 5000 and two stars need 3500.
				if ((points >= threeStarPoints && starPoints[1] <= 0) || (points >= starPoints[1] && starPoints[1] > 0))
				{
					starCount = STAR_COUNT.THREE;
				}
				else if ((points >= (requiredZonesPoints + threeStarPoints) / 2 && starPoints[0] <= 0) || (points >= starPoints[0] && starPoints[0] > 0))
				{
					starCount = STAR_COUNT.TWO;
				}
				PlayerProgressDM3D.EndLevel(new LevelStatistic(starCount, points, 2f, BombClass.GetCutBendCount(), usedBombs, new int[3]
                                                                                                                                                        {
                                                                                                                                                        activatedCount.greenActivatedCount,
                                                                                                                                                        activatedCount.redActivatedCount,
                                                                                                                                                        DeepMineClass.activatedCount
                                                                                                                                                        }));
			}
			bool[] achievementsAfter = new bool[6]
						{
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.LonelyPalm),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldSnowman),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel),
						PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldPalm)
						};
			byte b = 0;
			// If several achievements unlock at once, the highest index wins, because later
			// matches overwrite cupIndex; with none, it stays -1.
			while (b < 6)
			{
				if (achievementsBefore[b] ^ achievementsAfter[b])
				{
					cupIndex = b;
				}
				b++;
			}
			// The menu also gets whether any bombs were left unused and whether every green zone
			// was activated, which requires at least one green zone.
			menu.WinLevel(points, PlayerProgressDM3D.GetHighScore(), (int)starCount - 1, bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - usedBombs[0] - usedBombs[1] - usedBombs[2] > 0, activatedCount.greenCount > 0 && activatedCount.greenActivatedCount == activatedCount.greenCount, cupIndex);
			SoundMusic.PlayLevelEnd(true);
		}
		// Runs after both a win and a loss. Every Sound object is destroyed except those named
		// nsnd.
		foreach (Sound sound in (Sound[])UnityEngine.Object.FindObjectsOfType(typeof(Sound)))
		{
			if (sound.gameObject.name != "nsnd")
			{
				UnityEngine.Object.Destroy(sound.gameObject);
			}
		}
	}

	public static BombClass GetBombPrefabs(BOMB_TYPE type)
	{
		return (BombClass)UnityEngine.Object.Instantiate(_this.bombPrefabs[(int)type]);
	}

	public static BombPositionClass GetBombPositionPrefabs(BOMB_TYPE type)
	{
		return null;
	}

	public static GameObject GetBombFxPrefabs(BOMB_TYPE type)
	{
		// The 3G prefab array has no slot for type 0, so it is indexed by type minus one.
		return (!MainMenu.is3G) ? ((GameObject)UnityEngine.Object.Instantiate(_this.bombFxPrefabs[(int)type])) : ((GameObject)UnityEngine.Object.Instantiate(_this.bombFxPrefabs3G[(int)type - 1]));
	}

	[DuckTyped]
	protected override object CreateBeam(BeamParameter beamParameter)
	{
		return BeamClass.CreateBeam(beamParameter, this.transform);
	}

	[DuckTyped]
	protected override object CreateZoneObject(ZoneObjectParameter @params, UnityScript.Lang.Array zones)
	{
		// An id past the end of the prefab list falls back to prefab 0. Only the yaw is taken from
		// the angle. The object is added to its zone's objectsToDestroy list, so zone_id must
		// index an existing ZoneClass in zones.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(allObjectsPrefab.zoneObjectPrefabs[(@params.id >= allObjectsPrefab.zoneObjectPrefabs.Length) ? 0 : @params.id]);
		gameObject.transform.parent = this.transform;
		gameObject.transform.position = @params.position;
		gameObject.transform.localScale = @params.dimentions;
		float y = @params.angle;
		Quaternion localRotation = gameObject.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.y = y;
		localRotation.eulerAngles = eulerAngles;
		gameObject.transform.localRotation = localRotation;
		(zones[@params.zone_id] as ZoneClass).objectsToDestroy.Add(gameObject);
		return gameObject;
	}

	[DuckTyped]
	protected override object CreateZone(ZoneParameter @params)
	{
		// The zone type selects both the material and the ZONE_TYPE, so it must be a valid index
		// into zoneMaterials.
		ZoneClass zoneClass = (ZoneClass)(UnityEngine.Object.Instantiate(zoneObjectPrefab) as GameObject).GetComponent(typeof(ZoneClass));
		zoneClass.circleRenderer.sharedMaterial = zoneMaterials[@params.type];
		zoneClass.transform.position = @params.position;
		(zoneClass.collider as BoxCollider).size = @params.dimentions;
		float y = @params.angle;
		Quaternion localRotation = zoneClass.transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.y = y;
		localRotation.eulerAngles = eulerAngles;
		zoneClass.transform.localRotation = localRotation;
		zoneClass.type = (ZONE_TYPE)@params.type;
		zoneClass.transform.parent = this.transform;
		return zoneClass;
	}

	[DuckTyped]
	protected override object CreatePile(PileParameter @params)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(pilePrefab);
		gameObject.transform.parent = this.transform;
		// Piles are scaled uniformly by width on all three axes.
		gameObject.transform.localScale = new Vector3(@params.width, @params.width, @params.width);
		gameObject.transform.position = @params.position;
		Vector3 rotation = @params.rotation;
		Quaternion pileRotation = gameObject.transform.rotation;
		pileRotation.eulerAngles = rotation;
		gameObject.transform.rotation = pileRotation;
		return gameObject;
	}

	/// <summary>
	/// Rebuilds the level from the parsed data; RetryLevel uses it too. It destroys any previous
	/// aero bomb and resets zones and mines before the base builds objects. It then clears the
	/// destruction flags and freezes all beams so nothing moves until an explode call.
	/// </summary>
	protected override void CreateObjects()
	{
		Resources.UnloadUnusedAssets();
		if (this._aeroBomb != null)
		{
			UnityEngine.Object.Destroy(this._aeroBomb.gameObject);
		}
		CONST.CrashGame();
		this.transform.position = Vector3.zero;
		ZoneClass.Reset();
		DeepMineClass.Reset();
		base.CreateObjects();
		LevelGame._isDestruction = false;
		LevelGame._isAeroBomb = false;
		BeamClass.FreezeAll();
		this.lastBombType = (BOMB_TYPE)(-1);
		this.isLevelEndCorrection = 0;
		SoundMusic.PlayLocationMusic(PlayerProgressDM3D.GetCurrentLocation());
	}

	[DuckTyped]
	protected override object CreateDecor(DecorParameter @params)
	{
		// A negative decor id spawns the deep mine prefab; any other id indexes decorPrefabs.
		GameObject gameObject = ((@params.id >= 0) ? ((GameObject)UnityEngine.Object.Instantiate(allObjectsPrefab.decorPrefabs[@params.id])) : ((GameObject)UnityEngine.Object.Instantiate(deepMine)));
		gameObject.transform.parent = this.transform;
		gameObject.transform.position = @params.position;
		gameObject.transform.localScale = @params.dimentions;
		Vector3 angle = @params.angle;
		Quaternion localRotation = gameObject.transform.localRotation;
		localRotation.eulerAngles = angle;
		gameObject.transform.localRotation = localRotation;
		return gameObject;
	}

	/// <summary>
	/// Locations 1 and 2 have their own beam material sets; any other location uses the default
	/// array. GetTransparentMaterial selects the same way.
	/// </summary>
	public static Material GetMaterial(int value)
	{
		Material result = _this.beamMaterials[value];
		switch (PlayerProgressDM3D.GetCurrentLocation())
		{
			case 1:
				result = _this.beamDMaterials[value];
				break;
			case 2:
				result = _this.beamHMaterials[value];
				break;
		}
		return result;
	}

	public static Material GetTransparentMaterial(int value)
	{
		Material result = _this.beamTransparentMaterials[value];
		switch (PlayerProgressDM3D.GetCurrentLocation())
		{
			case 1:
				result = _this.beamDTransparentMaterials[value];
				break;
			case 2:
				result = _this.beamHTransparentMaterials[value];
				break;
		}
		return result;
	}

	public static PhysicMaterial GetPhysicMaterial(int value)
	{
		return _this.beamPhysicMaterials[value];
	}

	/// <summary>
	/// Reports the end only on the sixth check with no unexploded bomb and all beams sleeping. An
	/// unsettled check returns false but does not reset the counter.
	/// </summary>
	public virtual bool IsLevelEnd()
	{
		int result;
		if (BombClass.IsUnexplodedBombs() || !BeamClass.IsAllSleeping())
		{
			result = 0;
		}
		else
		{
			this.isLevelEndCorrection++;
			result = ((this.isLevelEndCorrection <= 5) ? 0 : 1);
		}
		return result != 0;
	}

	public virtual void Update()
	{
		CONST.CrashGameUpdate(Time.deltaTime);
		if (LevelGame._isDestruction)
		{
			this._levelTime -= Time.deltaTime;
			// The infinity test stops EndLevel from running again after the level has ended. In
			// aero bomb mode only the timer can end the level.
			if (this._levelTime != float.PositiveInfinity && (this._levelTime < 0f || (this.IsLevelEnd() && !LevelGame._isAeroBomb)))
			{
				this.EndLevel();
			}
		}
	}
}
