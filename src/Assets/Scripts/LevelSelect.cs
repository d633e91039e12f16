/*
 * Drives a touch-based location and level picker. Awake trims and caches the location carousel,
 * then hides the menu until the static SelectLocation or SelectLevel calls show it, which rely on
 * the _this instance set in Awake. Update turns touches into taps, handled by Click, or into
 * horizontal drags that scrub the "select_location" animation, whose time equals the location
 * index. When a drag ends, the carousel snaps to a whole index with a short coroutine, and the
 * chosen location and level are stored through AM_Code.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public partial class LevelSelect
	: MonoBehaviour
{
	/// <summary>
	/// Upper clamp for the carousel's animation time and for tap-to-slide targets; Awake reassigns
	/// it before any use.
	/// </summary>
	private int _maxLoc = CONST.LOCATION_COUNT+1;
	public TextMesh locationText;
	public GameObject locations;
	public GameObject levels;
	public GameObject[] hideBonus;
	public GameObject[] locationLock;
	public GameObject fbLike;
	private Animation locAnim;
	public GameObject loding;
	public GameObject[] hideWhenLoding;
	public GameObject _web;
	public GameObject _ok;
	public GameObject _buy;
	public Material WebMat;
	
	/// <summary>
	/// Single live instance, assigned in Awake; every static method dereferences it, so none may
	/// run before Awake.
	/// </summary>
	[NonSerialized]
	private static LevelSelect _this;
	
	// ============================================
	private static int _location = -1;
	private static string _locKey = "am_d3d_location";
	public static void SetLocation (int value)
	{
		_location = value;
		AM_Code.SetInt(_locKey, _location);
	}
	/// <summary>
	/// A negative cached value means storage has not been read yet, so only the first call reads
	/// it, defaulting to location 0.
	/// </summary>
	public static int GetLocation ()
	{
		if (_location < 0)
			_location = AM_Code.GetInt(_locKey, 0);
		
		return _location;
	}
	
	private static int _level = -1;
	private static string _levKey = "am_d3d_level";
	public static void SetLevel (int value)
	{
		_level = value;
		AM_Code.SetInt(_levKey, _level);
	}
	public static int GetLevel ()
	{
		if (_level < 0)
			_level = AM_Code.GetInt(_levKey, 0);
		
		return _level;
	}
	
	private static bool _like = false;
	private static string _likeKey = "am_d3d_like";
	public static void SetLike (bool value)
	{
		_like = value;
		AM_Code.SetInt(_likeKey, _like ? 1 : 0);
	}
	/// <summary>
	/// Unlike the other getters, this rereads storage on every call, using the cached flag only as
	/// the fallback.
	/// </summary>
	public static bool GetLike ()
	{
		_like = AM_Code.GetInt(_likeKey, _like ? 1 : 0) != 0;
		return _like;
	}
	// ============================================
	
	public virtual void Awake ()
	{
		_maxLoc = CONST.LOCATION_COUNT-1;
		
		var remove = new List<Transform>();
		// Child names follow "PREFIX_index"; any LOCATION_n with n above _maxLoc is destroyed.
		// Deletions are collected first so the transform being iterated is not changed mid-loop.
		foreach (Transform pick in locations.transform)
		{
			var names = pick.name.Split("_"[0]);
			if (names[0] == "LOCATION" && int.Parse(names[1]) > _maxLoc)
			{
				remove.Add(pick);
			}
		}
		
		foreach (Transform removePick in remove) Destroy(removePick.gameObject);
		
		_this = this;
		locAnim = locations.animation;
		Reset();
		gameObject.SetActiveRecursively(false);
		_location = GetLocation();
		
		if (CONST.IS_DEMO)
		{
			foreach (var ll in locationLock)
			{
				ll.transform.localScale = new Vector3(6, 6, 6);
				ll.renderer.material = WebMat;
			}
			
			SetLike(true);
		}
		
		if (GetLike())
		{
			fbLike.layer = 31;
		}
		
		_web.SetActiveRecursively(false);
		
		// -- retina display
		if (Screen.height < 400)
		{
			// -- for 2x small rez screens
			Rect webInset = _web.guiTexture.pixelInset;
			webInset.x = webInset.x*0.5f;
			webInset.y = webInset.y*0.5f;
			webInset.width = webInset.width*0.5f;
			webInset.height = webInset.height*0.5f;
			_web.guiTexture.pixelInset = webInset;
			
			Rect okInset = _ok.guiTexture.pixelInset;
			okInset.x = okInset.x*0.5f;
			okInset.y = okInset.y*0.5f;
			okInset.width = okInset.width*0.5f;
			okInset.height = okInset.height*0.5f;
			_ok.guiTexture.pixelInset = okInset;
			
			Rect buyInset = _buy.guiTexture.pixelInset;
			buyInset.x = buyInset.x*0.5f;
			buyInset.y = buyInset.y*0.5f;
			buyInset.width = buyInset.width*0.5f;
			buyInset.height = buyInset.height*0.5f;
			_buy.guiTexture.pixelInset = buyInset;
		}
	}
	
	public virtual void Start ()
	{
		
	}
	
	public static void SelectLocation ()
	{
		_this.gameObject.SetActiveRecursively(true);
		_this.loding.active = false;
		
		_this.levels.SetActiveRecursively(false);
		// With speed 0, the animation sits at time equal to the stored location index, so location
		// 2 shows frame time 2.
		_this.locAnim["select_location"].time = GetLocation();
		_this.locAnim["select_location"].speed = 0;
		_this.locAnim.Play("select_location");
		
		_this.locationText.text = "LOCATIONS";
		
		var i = 0;
		if (CONST.IS_DEMO)
		{
			for (i=0; i<CONST.LOCATION_COUNT-2; ++i) _this.locationLock[i].active = true;
		}
		else
		{
			for (i=0; i<CONST.LOCATION_COUNT-2; ++i) _this.locationLock[i].active = false;
			_this.locationLock[CONST.LOCATION_COUNT-2].active = false;
		}
		
		foreach (Transform pick in _this.locations.transform)
		{
			var names = pick.name.Split("_"[0]);
			if (names[0] == "LOCATION")
			{
				var location = int.Parse(names[1]);
				
				foreach (Transform peek in pick)
				{
					var text = (TextMesh)null;
					var name = peek.name;
					
					if (name == "levels")
					{
						text = (TextMesh)peek.GetComponent(typeof(TextMesh));
						// Formats the counts with at least two digits, so 7 shows as "07".
						text.text = PlayerProgressDM3D.GetLocationLevels(location).ToString("00");
					}
					else if (name == "stars")
					{
						text = (TextMesh)peek.GetComponent(typeof(TextMesh));
						text.text = PlayerProgressDM3D.GetLocationStars(location).ToString("00");
					}
				}
			}
		}
		
		_this._web.SetActiveRecursively(false);
	}
	
	public static void SelectLevel ()
	{
		_this.gameObject.SetActiveRecursively(true);
		_this.loding.active = false;
		
		_this.locations.SetActiveRecursively(false);
		_this.locationText.text = "LEVELS";
		
		// Index of this location's first level in the flat progress blob; LEVEL_n reads its
		// predecessor at first+n-1.
		var first = GetLocation()*CONST.LEVEL_COUNT;
		foreach (Transform pick in _this.levels.transform)
		{
			var names = pick.name.Split("_"[0]);
			if (names[0] == "LEVEL")
			{
				var level = int.Parse(names[1]);
				
				foreach (Transform peek in pick)
				{
					if (peek.name == "button_locked")
						peek.gameObject.active = level > 0 && new LevelStatistic(PlayerProgress.GetBlobValue(0, first+level-1)).starCount == STAR_COUNT.LOCKED;
				}
			}
		}
		
		_this._web.SetActiveRecursively(false);
	}
	
	public static void ShowWeb ()
	{
		_this._web.SetActiveRecursively(true);
	}
	
	public static void Back ()
	{
		_this.gameObject.SetActiveRecursively(false);
		MainMenu.FromLaptop();
	}
	
	private int _fingerID = -1;
	private Vector2 _startTouchPosition = new Vector2();
	private LS_TOUCH_STATE _state = LS_TOUCH_STATE.WAIT_FOR_DOWN;
	
	/// <summary>
	/// Returns the touch tracking to WAIT_FOR_DOWN; Update calls it whenever no fingers touch the
	/// screen.
	/// </summary>
	public virtual void Reset ()
	{
		_fingerID = -1;
		_state = LS_TOUCH_STATE.WAIT_FOR_DOWN;
	}
	
	private int rightSide = 0;
	/// <summary>
	/// Remembers the last drag direction for Sliding. Dragging right by 100 px on a 480 px-tall
	/// screen gives 100*-1.15/480 ≈ -0.24, so time moves back about a quarter of a location.
	/// </summary>
	public virtual void Slide (float delta)
	{
		if (delta>0) rightSide = 1;
		else if (delta<0) rightSide = -1;
		delta*=-1.15f/Screen.height;
		locAnim["select_location"].time = Mathf.Clamp(locAnim["select_location"].time+delta, 0, _maxLoc);
	}
	
	public virtual IEnumerator Sliding ()
	{
		var newTime = 0f;
		// Snaps against the last drag direction: after a rightward drag, 2.3 floors to 2; after a
		// leftward drag, it ceils to 3; with no drag recorded, it rounds.
		if (rightSide>0) newTime = Mathf.Clamp(Mathf.Floor(locAnim["select_location"].time), 0, _maxLoc);
		else if (rightSide<0) newTime = Mathf.Clamp(Mathf.Ceil(locAnim["select_location"].time), 0, _maxLoc);
		else newTime = Mathf.Clamp(Mathf.Round(locAnim["select_location"].time), 0, _maxLoc);
		return Sliding((int)newTime);
	}
	
	public virtual IEnumerator Sliding (int newTime)
	{
		var slideTime = 0.2f;
		// Chooses a speed that covers the distance in slideTime. From 2.3 to 2, speed is
		// (2-2.3)/0.2 = -1.5; afterwards the time is pinned exactly and the index is stored.
		locAnim["select_location"].speed = (newTime-locAnim["select_location"].time)/slideTime;
		yield return new WaitForSeconds(slideTime);
		locAnim["select_location"].speed = 0;
		locAnim["select_location"].time = newTime;
		SetLocation(newTime);
	}
	
	private void Click (Vector2 pos)
	{
		// While the web panel is shown, only its two buttons respond and the scene raycast is
		// skipped.
		if (_web.active)
		{
			if (_ok.guiTexture.HitTest(pos)) _web.SetActiveRecursively(false);
			if (_buy.guiTexture.HitTest(pos))
			{
				Application.OpenURL("https://market.android.com/details?id=YOUR_APP_ID");
				_web.SetActiveRecursively(false);
			}
		}
		else
		{
			var hit = new RaycastHit();
			var name = string.Empty;
			// If the ray hits nothing within 100 units, the name stays empty, splits to a single
			// empty part and matches no branch.
			if (Physics.Raycast(camera.ScreenPointToRay(pos), out hit, 100)) name = hit.transform.name;
			var names = name.Split("_"[0]);
			
			if (names[0] == "LOCATION")
			{
				// A tap on the centred location acts on it; a tap on any other valid location only
				// slides the carousel there.
				if (int.Parse(names[1]) == _location)
				{
					if (CONST.IS_DEMO)
					{
						if (_location == 0) SelectLevel();
						else _web.SetActiveRecursively(true);
					}
					else if (!CONST.UNLOCK_ALL_LEVELS && (_location == CONST.LOCATION_COUNT-1) && !GetLike())
					{
						SetLike(true);
						fbLike.layer = 31;
							
						AlwaysFullScreen.OpenURL(CONST.likeLinkFaceBook);
					}
					else if (_location == CONST.LOCATION_COUNT)
					{
						PlayerProgressDM3D.RateApp();
					}
					else if (_location == CONST.LOCATION_COUNT+1)
					{
						PlayerProgressDM3D.GiftApp();
					}
					else SelectLevel();
				}
				else if (int.Parse(names[1]) <= _maxLoc) StartCoroutine(Sliding(int.Parse(names[1])));
			}
			else if (names[0] == "LEVEL")
			{
				// GameObject.Find returns only active objects, so this is null exactly when
				// SelectLevel left the lock marker hidden.
				var locked = GameObject.Find(name+"/button_locked");
				if (CONST.UNLOCK_ALL_LEVELS || !locked)
				{
					// Converts the per-location button number into the stored flat level index,
					// with a different offset for the last location.
					SetLevel(GetLocation()*CONST.LEVEL_COUNT+int.Parse(names[1])-(GetLocation() != CONST.LOCATION_COUNT-1 ? 0 : 5));
					PlayerProgressDM3D.SetCurrentLocation(GetLocation());
					PlayerProgressDM3D.SetCurrentLevel(int.Parse(names[1]));
					LoadGame();
				}
				else if (CONST.IS_DEMO)
				{
					if (int.Parse(names[1])>=15) _web.SetActiveRecursively(true);
				}
			}
			else if (names[0] == "BACK")
			{
				if (levels.active) SelectLocation();
				else if (locations.active) Back();
			}
		}
	}
	
	/// <summary>
	/// Shows this menu's object, hides the listed objects and then loads the "02_game" scene.
	/// </summary>
	public static void LoadGame ()
	{
		_this.gameObject.SetActiveRecursively(true);
		
		foreach (var hwl in _this.hideWhenLoding) hwl.SetActiveRecursively(false);
			
		Application.LoadLevel("02_game");
		_this._web.SetActiveRecursively(false);
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (levels.active) SelectLocation();
			else if (locations.active) Back();
		}
		
		// Lifting every finger resets the state machine, so each gesture starts again from
		// WAIT_FOR_DOWN.
		var count = Input.touchCount;
		if (count<=0)
		{
			Reset();
			return;
		}
		
		// The first touch that begins freezes the carousel and becomes the tracked finger; the
		// states below then check only that finger.
		if (_state == LS_TOUCH_STATE.WAIT_FOR_DOWN)
		{
			for (var i=0; i<count; ++i)
			{
				var touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began)
				{
					locAnim["select_location"].speed = 0;
					locAnim.Play("select_location");
					_fingerID = touch.fingerId;
					_startTouchPosition = touch.position;
					_state = LS_TOUCH_STATE.WAIT_FOR_UP;
				}
			}
		}
		
		if (_state == LS_TOUCH_STATE.WAIT_FOR_UP)
		{
			for (var i=0; i<count; ++i)
			{
				var touch = Input.GetTouch(i);
				if (touch.fingerId == _fingerID)
				{
					if (touch.phase == TouchPhase.Moved)
					{
						// A tap turns into a slide once the finger moves farther than a fraction
						// of the screen width, and only while the location carousel is visible.
						if ((touch.position-_startTouchPosition).magnitude > CONST.CAMERA_ROTATION_DISTANCE_K*Screen.width && locations.active) _state = LS_TOUCH_STATE.SLIDE;
					}
					else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
					{
						Click(touch.position);
					}
				}
			}
		}
		
		if (_state == LS_TOUCH_STATE.SLIDE)
		{
			for (var i=0; i<count; ++i)
			{
				var touch = Input.GetTouch(i);
				if (touch.fingerId == _fingerID)
				{
					if (touch.phase == TouchPhase.Moved)
					{
						// Passes only the horizontal movement since the previous frame, because
						// the start position is moved forward after each step.
						Slide(touch.position.x-_startTouchPosition.x);
						_startTouchPosition = touch.position;
					}
					else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
					{
						StartCoroutine(Sliding());
					}
				}
			}
		}
	}
}

/// <summary>
/// Holds one string per language in constructor order, from Russian at index 0 to Portuguese at
/// index 6.
/// </summary>
[Serializable]
public class LocalazedText
{
	public LocalazedText (string russian, string english, string german, string french, string italian, string spanish, string portuguese)
	{
		values = new string[]
		{
			russian, english, german, french, italian, spanish, portuguese
		};
	}
	
	public string[] values;
}
