/*
 * Runs a 3D main menu where every screen is a camera pose reached by playing a camera animation.
 * Update polls input and raycasts clicks against the single physics layer held in _layer, and
 * ClickButton then acts on the hit object's name. _layer also serves as the screen state: 8 is the
 * main room, 9 the cups, 10 the exit or laptop view, 11 the info screen and 3 name entry. _waiting
 * blocks input while a transition coroutine runs. Static flags set before the scene loads are read
 * once in Start, and static methods reach the live menu through _this.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MainMenu : Base3dMenu {
	[HideInInspector] public Camera cam;
	private Animation camAnim;
	[HideInInspector] public GameObject rule;			// анимация книги
	private Animation ruleAnim;
	[HideInInspector] public TextMesh score;			// очки на книге
	[HideInInspector] public GameObject scoreLabel;		// на анимационном кваде
	private bool ruleOpenFlag;							// открыт ли правила (в начале закрыты)
	[HideInInspector] public AudioSource ruleSound;		// Звук правил
	[HideInInspector] public AudioClip[] ruleSounds;	// Массив из звуков правил (открытия, закрытия)
	[HideInInspector] public TextMesh playerName;		// имя игрока
	[HideInInspector] public Renderer playerNameCursor;	// курсор когда печатается имя
	/// <summary>
	/// Set in Awake and cleared in OnDestroy. SetCups and SetPlayerName check it first, but
	/// OpenLevelSelect, OpenLocationSelect and FromLaptop use it directly, so they need a live
	/// menu.
	/// </summary>
	[NonSerialized] static MainMenu _this;
	[HideInInspector] public MeshFilter sound, music;	// текущие меши кнопки звука, музыки
	[HideInInspector] public Mesh[] soundMeshes, musicMeshes;	// варианты для звука и музыки
	public GameObject[] iPhoneInclude;					// добавляемые объекты для совместимости
	public GameObject[] iPhoneExclude;					// объекты удаляемые для совместимости
	public Material glowMat;							// glowMaterial объекта лампы
	public GameObject[] cups;							// кубки
	[HideInInspector] public GameObject cupFX;			// Particle
	[HideInInspector] public Material[] cupMaterial;		// материалы для кубков
	[HideInInspector] public GameObject congratulation;	// поздравления
	[HideInInspector] public TextMesh[] congratulationText;// три строчки текста
	/// <summary>
	/// Only ShowCongratulations starts from this flag, and only leaving the cup view clears it;
	/// Start clears showCup and openLevelSelect itself.
	/// </summary>
	[NonSerialized] public static bool showCongratulations;// нужно ли показывать поздравление
	[NonSerialized] public static bool showCup;			// нужно ли показывать кубок
	[NonSerialized] public static bool openLevelSelect;	// нужно ли открыть LevelSelect
	private iPhoneKeyboard _keyboard;					// клавиатура
	[NonSerialized] public static bool is4G = true;		// это устройство ipad, 4G
	[NonSerialized] public static bool is3G;				// это устройство iphone, 3G
	/// <summary>
	/// Update ignores its first 10 frames before handling any input.
	/// </summary>
	private int _updateCounter = 10;
	public Material exitMat;

	public virtual void Awake() {
		_this = this;
		camAnim = cam.animation;
		ruleAnim = rule.animation;
		
		_layer = 8;
		// музыка -----
		SoundMusic.PlayMenuMusic();
		SetMusic(SoundMusic.IsOnMusic());
		SetSound(SoundMusic.IsOnSound());
		
		// Sets the lamp glow's alpha back to fully opaque.
		Color c = glowMat.GetColor("_TintColor");
		c.a = 1;
		glowMat.SetColor("_TintColor", c);
		
		Destroy(iPhoneInclude[0]);
		
		score.gameObject.SetActiveRecursively(false);
		// Both device flags end false, so NO_WOOD_BURN is set false.
		is3G = false; is4G = false;
		CONST.NO_WOOD_BURN = is3G;
	}
	public virtual void OnDestroy() { _this = null; }
	
	/// <summary>
	/// Refreshes the cups first, then hides the congratulation object when it is turned off in
	/// CONST or the last level is not passed.
	/// </summary>
	private void SetupCongratulation() {
		_SetCups();

		if( CONST.DONT_SHOW_CONGRATULATION ) {
			// custom
			congratulation.SetActiveRecursively(false);
		}
		else if( !PlayerProgressDM3D.IsLastLevelPass() ) {
			// локация не пройдена
			congratulation.SetActiveRecursively(false);
		}
		else {
			int passLevel = PlayerProgressDM3D.GetLocationLevels(0) + PlayerProgressDM3D.GetLocationLevels(1) + PlayerProgressDM3D.GetLocationLevels(2);
			int passStars = PlayerProgressDM3D.GetLocationStars(0)+PlayerProgressDM3D.GetLocationStars(1)+PlayerProgressDM3D.GetLocationStars(2);
		}
	}
	
	public virtual void Start () {
		// Offset y 0 shows the normal exit texture; PreExit switches it to 0.5.
		Vector2 offset = exitMat.mainTextureOffset;
		offset.y = 0;
		exitMat.mainTextureOffset = offset;
		
		SetPlayerName(PlayerProgressDM3D.GetPlayerName());
		HelpAnim.SetCanShow(true);
		SetupCongratulation();
		// Congratulations take priority and clear showCup, so both camera sequences never start
		// together.
		if( !CONST.DONT_SHOW_CONGRATULATION && showCongratulations ) {
			HelpAnim.SetCanShow(false);
			StartCoroutine(ShowCongratulations());
			showCup = false;
		}
		if( showCup ) {
			HelpAnim.SetCanShow(false);
			StartCoroutine(ShowCup());
		}
		if( openLevelSelect ) OpenLevelSelect();
		showCup = openLevelSelect = false;
	}
	
	public static void SetCups() {
		if( !_this ) return;
		_this._SetCups();
	}
	
	/// <summary>
	/// Goes through LOCATION_COUNT-1 cups and returns how many stay visible. For example, with
	/// LOCATION_COUNT 4 and one location with no passed levels, it returns 2. An unlocked
	/// achievement gives material 2, 45 or more stars gives material 1, and any passed level gives
	/// material 0. ShowCup uses the result minus one as a cup index.
	/// </summary>
	private int _SetCups() { //这里表示打通几关
		int count = CONST.LOCATION_COUNT - 1;
		for( int i=0; i<CONST.LOCATION_COUNT - 1; i++ ) {
			cups[i].renderer.enabled = true;
			if( PlayerProgress.IsUnlockAchievement(i) ) {
				cups[i].renderer.material = cupMaterial[2];
			}
			else if( PlayerProgressDM3D.GetLocationLevels(i) > 0 ) {
				if( PlayerProgressDM3D.GetLocationStars(i) >= 45 ) {
					cups[i].renderer.material = cupMaterial[1];
				}
				else {
					cups[i].renderer.material = cupMaterial[0];
				}
			}
			else {
				cups[i].renderer.enabled = false;
				count--;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Index 0 is the "on" mesh and index 1 the "off" mesh, for both music and sound.
	/// </summary>
	public virtual void SetMusic(bool isOn) { music.mesh = isOn ? musicMeshes[0] : musicMeshes[1]; }
	public virtual void SetSound(bool isOn) { sound.mesh = isOn ? soundMeshes[0] : soundMeshes[1]; }
	public static void SetPlayerName(string value) {
		// The inequality check matters because Update calls this every frame while the keyboard is
		// open.
		if( _this && _this.playerName.text != value ) {
			_this.playerName.text = value;
			// Shrinks the text so its rendered width fits about 0.39 units, with x scale capped at
			// 0.019. The next lines keep y at the fixed 0.028/0.019 ratio to x. For example, x
			// 0.019 and width 0.5 give x 0.01482 and y 0.02184.
			float x = Mathf.Min(0.019f, _this.playerName.transform.localScale.x*0.39f/_this.playerName.renderer.bounds.size.x);
			_this.playerName.transform.localScale = new Vector3(x, _this.playerName.transform.localScale.y, _this.playerName.transform.localScale.z);
			_this.playerName.transform.localScale = new Vector3(_this.playerName.transform.localScale.x, x/0.019f*0.028f, _this.playerName.transform.localScale.z);
			PlayerProgressDM3D.SetPlayerName(value);
		}
	}

	public virtual void Update () {
		// Forces Good quality on every frame.
		if( QualitySettings.currentLevel != QualityLevel.Good ) QualitySettings.currentLevel = QualityLevel.Good;
		if( _updateCounter > 0 ) { _updateCounter--; return; }
		if( _waiting ) return;
		// The cursor blinks: it shows during the second half of each second while the keyboard is
		// open.
		if( _keyboard != null && Time.fixedTime%1 > 0.5f ) playerNameCursor.enabled = true; else playerNameCursor.enabled = false;
		if( _keyboard != null ) {
			if( _keyboard.text.Length > CONST.maxNameLength ) _keyboard.text = _keyboard.text.Substring(0, CONST.maxNameLength);
			SetPlayerName(_keyboard.text);
			// When the keyboard is finished or closed, an empty name becomes the default name and
			// the camera returns from the name view.
			if( _keyboard.done || !_keyboard.active ) {
				if( _keyboard.text.Length <= 0 ) SetPlayerName(PlayerProgressDM3D.DEFAULT_NAME);
				StartCoroutine(_FromName());
				_keyboard = null;
			}
		}
		else
		if( Input.GetKeyDown(KeyCode.Escape) && _layer == 8 ) {
			StartCoroutine(PreExit());
		}
		else {
			Vector2 point = IsClick();
			// IsClick returning zero is treated as no click this frame.
			if( point == Vector2.zero ) return;
			RaycastHit hit = new RaycastHit();
			Ray ray = cam.ScreenPointToRay( point );
			// The mask limits hits to the current screen's layer. A miss passes null, which
			// becomes an empty name that layers 9, 10 and 11 treat as "go back".
			if( Physics.Raycast(ray, out hit, 100, 1<<_layer) )
				StartCoroutine( ClickButton(hit.transform.gameObject) );
			else
				StartCoroutine( ClickButton(null) );
		}
	}
		
	/// <summary>
	/// After the camera reaches the exit pose, this switches the exit texture and moves to layer
	/// 10. There, YES quits and clicking empty space returns.
	/// </summary>
	private IEnumerator PreExit() {
		_waiting = true;
		HelpAnim.SetCanShow(false);
		yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_exit", 1) );
		Vector2 offset = exitMat.mainTextureOffset;
		offset.y = 0.5f;
		exitMat.mainTextureOffset = offset;
		_layer = 10;
		_waiting = false;
	}
	
	/// <summary>
	/// Dispatches first on _layer and then on the clicked object's name. _waiting stays set for the
	/// whole coroutine, including its animation waits.
	/// </summary>
	protected override IEnumerator ClickButton(GameObject btn) {
		_waiting = true;
		string name = string.Empty;
		if( btn ) name = btn.name;
		switch( _layer ) {
			case 8 :
				switch( name ) {
					case "CUPS" :
						HelpAnim.SetCanShow(false);
						// Waits for the number of seconds CrossFadeAnim returns. The same clip
						// with -1 is used elsewhere to come back.
						yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_cup", 1) );
						_layer = 9;
						break;
					case "LAPTOP" :
						HelpAnim.SetCanShow(false);
						yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_computer", 1) );
						_layer = 10;
						// Hides the whole menu and hands over to location selection; FromLaptop
						// reverses this.
						OpenLocationSelect();
						break;
					case "RULE" :
						HelpAnim.Reset();
						// Whether the score object is active marks whether the rule book is open.
						if( score.gameObject.active ) {
							score.gameObject.SetActiveRecursively(false);
							if( SoundMusic.IsOnSound() ) {
								ruleSound.clip = ruleSounds[1];
								ruleSound.Play();
							}
							yield return new WaitForSeconds( CrossFadeAnim(ruleAnim, "rule", -1) );
							ruleOpenFlag = false;
						}
						else {
							if( SoundMusic.IsOnSound() ) {
								ruleSound.clip = ruleSounds[0];
								ruleSound.Play();
							}
							yield return new WaitForSeconds( CrossFadeAnim(ruleAnim, "rule", 1) );
							ruleOpenFlag = true;
							float totalScore = PlayerProgress.GetTotalScore();
							// Maps the total score piecewise: 0..HALF goes to 0..0.5, and
							// HALF..MAX goes to 0.5..1, capped at 1. For example, with HALF 1000
							// and MAX 3000, a total of 2000 gives k 0.75.
							float k = Mathf.Min(1f, totalScore>=PlayerProgressDM3D.HALF_MAX_SCORE?0.5f+0.5f*(totalScore-PlayerProgressDM3D.HALF_MAX_SCORE)/(PlayerProgressDM3D.MAX_SCORE-PlayerProgressDM3D.HALF_MAX_SCORE):0.5f*totalScore/PlayerProgressDM3D.HALF_MAX_SCORE);
							Debug.Log("k="+k);
							// Moves the label from y -24 at k 0 to y 1 at k 1; k 0.75 gives -5.25.
							float y = 25*k-24;
							scoreLabel.transform.localPosition = new Vector3(scoreLabel.transform.localPosition.x, y, scoreLabel.transform.localPosition.z);
							score.gameObject.SetActiveRecursively(true);
						}
						break;
					case "NAME" :
						HelpAnim.SetCanShow(false);
						yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_name", 1) );
						_layer = 3;
						// While _keyboard is set, Update polls it instead of raycasting clicks.
						_keyboard = iPhoneKeyboard.Open(playerName.text);
						break;
					case "START" :
						HelpAnim.SetCanShow(false);
						// The menu is deactivated before the game starts loading.
						gameObject.SetActiveRecursively(false);
						LevelSelect.LoadGame();
						break;
					case "OPENFEINT" :
						HelpAnim.Reset();
						PlayerProgressDM3D.OF_OpenDashboard();
						break;
					case "MUSIC" :
						HelpAnim.Reset();
						SoundMusic.ToggleMusic();
						SetMusic(SoundMusic.IsOnMusic());
						break;
					case "SOUND" :
						HelpAnim.Reset();
						SoundMusic.ToggleSound();
						SetSound(SoundMusic.IsOnSound());
						break;
					case "EXIT" :
						yield return StartCoroutine(PreExit());
						break;
					case "ABOUT":
						HelpAnim.SetCanShow(false);
						yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_info", 1) );
						_layer = 11;
						break;
				}
				break;
			case 10 :
					// An empty click resets the exit texture, plays the exit camera in reverse and
					// returns to layer 8. YES quits, and other names are ignored.
					if(name == string.Empty) {
						HelpAnim.SetCanShow(true);
						Vector2 offset = exitMat.mainTextureOffset;
						offset.y = 0;
						exitMat.mainTextureOffset = offset;
						yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_exit", -1) );
						_layer = 8;
						PlayAnim(camAnim, "camera_idle", 1);
					}
					else
					if(name == "YES") {
						Application.Quit();
					}
				break;
			case 9 :
				switch( name ) {
					case "" :
						HelpAnim.SetCanShow(true);
						// The cup view is reached either from CUPS or from ShowCongratulations.
						// The reverse clip matches how the camera arrived, and clearing the flag
						// makes later exits use the cup clip.
						if(showCongratulations) {
							showCongratulations = false;
							yield return new WaitForSeconds( PlayAnim(camAnim, "camera_to_congratulations", -1) );
						}
						else
							yield return new WaitForSeconds( PlayAnim(camAnim, "camera_to_cup", -1) );
						_layer = 8;
						PlayAnim(camAnim, "camera_idle", 1);
						break;
				}
				break;
			case 11 :
				// An empty click goes back. LINK1 and LINK2 open their URLs and stay on this
				// screen.
				switch( name ) {
					case "" :
						HelpAnim.SetCanShow(true);
						yield return new WaitForSeconds( PlayAnim(camAnim, "camera_to_info", -1) );
						_layer = 8;
						PlayAnim(camAnim, "camera_idle", 1);
						HelpAnim.SetCanShow(true);
						break;
					case "LINK1" :
						AlwaysFullScreen.OpenURL(CONST.link1);
						break;
					case "LINK2" :
						AlwaysFullScreen.OpenURL(CONST.link2);
						break;
				}
				break;
		}
		_waiting = false;
	}

	public static void OpenLevelSelect() {
		// Requires a live menu instance.
		_this.gameObject.SetActiveRecursively(false);
		LevelSelect.SelectLevel();
	}
	
	public static void OpenLocationSelect() {
		_this.gameObject.SetActiveRecursively(false);
		LevelSelect.SelectLocation();
	}
	
	public static void FromLaptop() {
		// The object is activated before starting the coroutine, because Unity cannot run
		// coroutines on an inactive object. SetupCongratulation then refreshes the cups.
		_this.gameObject.SetActiveRecursively(true);
		_this.StartCoroutine(_this._FromLaptop());
		_this.SetupCongratulation();
	}
	
	public virtual IEnumerator ShowCongratulations() {
		_waiting = true;
		yield return new WaitForSeconds( CrossFadeAnim(camAnim, "camera_to_congratulations", 1) );
		_layer = 9;
		_waiting = false;
	}
	
	/// <summary>
	/// Attaches the particle effect to the cup at the last visible count, waits 1 second, then
	/// shrinks it by 0.8 per step until x is at most 0.1. Starting from 1, that takes 11 steps
	/// (0.8^11 is about 0.086). Afterwards it hides the effect and restores its scale for the next
	/// use.
	/// </summary>
	public virtual IEnumerator ShowCup() {
		PlayAnim(camAnim, "congratulation_position", 1);
		cupFX.SetActiveRecursively(true);
		cupFX.transform.parent = cups[_SetCups()-1].transform;
		cupFX.transform.localPosition = new Vector3(0,0,-1);
		yield return new WaitForSeconds( 1 );
		Vector3 originalScale = cupFX.transform.localScale;
		while( cupFX.transform.localScale.x > 0.1f ) {
			cupFX.transform.localScale = new Vector3(cupFX.transform.localScale.x*0.8f, cupFX.transform.localScale.y*0.8f, cupFX.transform.localScale.z*0.8f);
			yield return new WaitForSeconds( 0.01f );
		}
		cupFX.SetActiveRecursively(false);
		cupFX.transform.localScale = originalScale;
	}
		
	private IEnumerator _FromLaptop() {
		// The score stays visible only if the rule book was left open.
		if( !ruleOpenFlag ) score.gameObject.SetActiveRecursively(false);
		_waiting = true;
		HelpAnim.SetCanShow(true);
		yield return new WaitForSeconds( PlayAnim(camAnim, "camera_to_computer", -1) );
		_layer = 8;
		PlayAnim(camAnim, "camera_idle", 1);
		_waiting = false;
	}
	
	/// <summary>
	/// Returns the camera from the name view and reopens the main layer once the reverse clip ends.
	/// </summary>
	private IEnumerator _FromName() {
		_waiting = true;
		HelpAnim.SetCanShow(true);
		yield return new WaitForSeconds( PlayAnim(camAnim, "camera_to_name", -1) );
		_layer = 8;
		PlayAnim(camAnim, "camera_idle", 1);
		_waiting = false;
	}
}
