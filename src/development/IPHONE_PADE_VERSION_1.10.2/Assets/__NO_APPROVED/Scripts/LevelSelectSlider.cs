/*
 * Drives a horizontal carousel of location panels that the player drags or taps to choose where to
 * play. _currentLocation is a fractional index that sets each panel's x offset and scale.
 * _targetLocation is the whole index that Update eases toward whenever no finger is latched. Press
 * latches one finger, Move drags the position and records its direction in _side, and Stay decays
 * _side. Release either treats a tap as a click on the centre, right or left area, or snaps the
 * target using the recent drag direction. When OnEnable finds a location pending unlock, Update
 * plays a fade instead, and touches are refused until it ends.
 */
using System;

using UnityEngine;


[Serializable]
public class LevelSelectSlider : AMInputElementGuiBase
{
	/// <summary>
	/// UpdatePosition indexes points with the same index as locations, so points needs at least as
	/// many entries.
	/// </summary>
	public GameObject[] locations;
	public GameObject[] points;

	/// <summary>
	/// A value of 1.5 puts the view halfway between the second and third panels.
	/// </summary>
	float _currentLocation;
	float _targetLocation;
	float _direction = 1;
	
	public AMButton unlockButton;
	/// <summary>
	/// +1 makes Update slide the unlock button's parent up toward y 1.22; -1 slides it down toward
	/// 0.
	/// </summary>
	float _unlockButtonDir = 1;
	
	public AMFont[] starProgress;
	public AMFont[] levelProgress;
	public AMFont[] lockProgress;
	/// <summary>
	/// Holds the index of the location being unlocked, and 0 means none, so location 0 is never
	/// animated. lockProgress is indexed by this value minus one.
	/// </summary>
	int _locationToUnlock = 0;
	
	bool canStarUnlock;

	public Material mat;
	public ParticleEmitter fx;
	/// <summary>
	/// Counts down from 1 during the fade. The exact value 1 triggers the one-time setup at the
	/// start of UnlockUpdate.
	/// </summary>
	float _unlockTime = 0;
	AMInputElementGuiTexture1x1 _guit1x1;
	
	#region Public methods
	public virtual int GetCurrentLocatin()
	{
		return (int)_currentLocation;
	}
	
	public virtual void Start()
	{
		canStarUnlock = PlayerProgressDM3D.version == GAME_VERSION.iPhonePaid ||
						PlayerProgressDM3D.version == GAME_VERSION.iPadPaid ||
						PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonPaid ||
						PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonFree ||
						PlayerProgressDM3D.version == GAME_VERSION.AndroidGetJar ||
						PlayerProgressDM3D.version == GAME_VERSION.MacOSPaid ||
						PlayerProgressDM3D.version == GAME_VERSION.Windows;
						
		// starProgress and levelProgress need at least CONST.LOCATION_COUNT entries; "00" pads to
		// two digits, so 7 shows as "07".
		for (var i = 0; i < CONST.LOCATION_COUNT; ++i)
		{
			starProgress[i].SetText(PlayerProgressDM3D.GetLocationStars(i).ToString("00"));
			levelProgress[i].SetText(PlayerProgressDM3D.GetLocationLevels(i).ToString("00"));
		}
		
		var allStars = PlayerProgressDM3D.GetAllStars();
		// For a location that is locked or pending unlock, star unlocking shows collected stars
		// over 45. Without star unlocking, the counter's parent is hidden only when no upgrade was
		// bought. For an unlocked location, the whole lock panel (the grandparent) is hidden.
		if (PlayerProgressDM3D.IsLocationUnlock(1) == false || PlayerProgressDM3D.MustLocationUnlock(1) == true)
		{
		if (canStarUnlock || !DM3D_Purchase.WasUpgrade())
		{
			if (canStarUnlock)
			{
				lockProgress[0].SetText(allStars.ToString("00") + "/" + 45);
			}
			else
				lockProgress[0].transform.parent.gameObject.SetActiveRecursively(false);
		}
		}
		else
			lockProgress[0].transform.parent.parent.gameObject.SetActiveRecursively(false);
		
		// Same rule for location 2, using lockProgress[1] and a total of 85.
		if (PlayerProgressDM3D.IsLocationUnlock(2) == false || PlayerProgressDM3D.MustLocationUnlock(2) == true)
		{
		if (canStarUnlock || !DM3D_Purchase.WasUpgrade())
		{
			if (canStarUnlock)
			{
				lockProgress[1].SetText(allStars.ToString("00") + "/" + 85);
			}
			else
				lockProgress[1].transform.parent.gameObject.SetActiveRecursively(false);
		}
		}
		else
			lockProgress[1].transform.parent.parent.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void OnEnable()
	{
		// Both fields take the saved index, so the slider opens at rest instead of animating.
		_currentLocation = _targetLocation = AM_Code.GetInt(PlayerProgressDM3D._PREFIX + "location_slider", 0);
		
		// A pending unlock overrides the saved index, and location 1 is checked first. _guit1x1 is
		// the lock panel that gets faded.
		if (PlayerProgressDM3D.MustLocationUnlock(1))
		{
			_targetLocation = _currentLocation = _locationToUnlock = 1;
			_unlockTime = 1;
			_guit1x1 = (AMInputElementGuiTexture1x1)lockProgress[0].transform.parent.parent.GetComponent(typeof(AMInputElementGuiTexture1x1));
		}
		else if (PlayerProgressDM3D.MustLocationUnlock(2))
		{
			_targetLocation = _currentLocation = _locationToUnlock = 2;
			_unlockTime = 1;
			_guit1x1 = (AMInputElementGuiTexture1x1)lockProgress[1].transform.parent.parent.GetComponent(typeof(AMInputElementGuiTexture1x1));
		}
		else
		{
			_locationToUnlock = 0;
			_unlockTime = 0;
			_guit1x1 = null;
		}
		
		UpdatePosition();
		
		// Runs the label setup again so the counts match current progress each time the slider is
		// enabled.
		Start();
		
		// Places the button at the end of its travel so it does not slide on opening.
		var unlockButtonY = _unlockButtonDir >= 0 ? 1.22f : 0;
		var pos = unlockButton.transform.parent.position;
		pos.y = unlockButtonY;
		unlockButton.transform.parent.position = pos;
	}
	
	void UnlockUpdate()
	{
		// Runs on the first fade frame only: swaps the panel material, hides the counter, emits
		// particles and plays sound if sound is on.
		if (_unlockTime == 1)
		{
			_guit1x1.renderer.sharedMaterial = mat;
			lockProgress[_locationToUnlock-1].transform.parent.gameObject.SetActiveRecursively(false);
			
			fx.Emit();
			if (SoundMusic.IsOnSound())
				audio.Play();
		}
		
		if (_unlockTime > 0)
		{
			// Drops by 2 per second, so the fade lasts about half a second while alpha goes from
			// 0.5 to 0.
			_unlockTime -= Time.deltaTime*2;
			_guit1x1.SetColor(new Color(1, 1, 1, _unlockTime*0.5f));
		}
		else
		{	
			// Once time runs out, the location is stored as unlocked and normal input resumes. The
			// hide below depends on _currentLocation equalling the unlocked index, as set in
			// OnEnable.
			PlayerProgressDM3D.UnlockLocation(_locationToUnlock);
			_locationToUnlock = 0;
			_unlockTime = 0;
			
			lockProgress[(int)(_currentLocation-1)].transform.parent.parent.gameObject.SetActiveRecursively(false);
		}
	}
	
	void UpdatePosition()
	{
		_currentLocation = Mathf.Clamp(_currentLocation, 0, locations.Length-1);
		
		for (var i = 0; i < locations.Length; ++i)
		{
			// Panels sit 4 units apart; with current 1.25, panels 0, 1 and 2 go to x -5, -1 and 3.
			var offset = (i - _currentLocation)*4.0f;
			var pos = locations[i].transform.position;
			pos.x = offset;
			locations[i].transform.position = pos;
			
			// Scale is 1 at the centre and 0.8 at a distance of 1 or more; at a distance of 0.5 it
			// is 0.95, and the point's scale is 0.9025.
			var scale = 0.8f + 0.2f*Mathf.Max(0, 1 - Mathf.Pow(i - _currentLocation, 2));
			locations[i].transform.localScale = Vector3.one * scale;
			points[i].transform.localScale = Vector3.one * scale*scale;
		}
	}
	
	public virtual void Update()
	{
		if (_locationToUnlock > 0)
		{
			UnlockUpdate();
			return;
		}
		
		if (_latchedFingerID < 0 && _currentLocation != _targetLocation)
		{
			var distance = _currentLocation - _targetLocation;
			if (distance != 0)
			{
				// Speed is 4*(0.1+1.8*min(|d|,0.5)) per second: 4 at a distance of 0.5 or more,
				// falling toward 0.4 near arrival.
				var sign = distance <= 0 ? 1 : -1;
				var step = Time.deltaTime*4*sign*(0.1f + 1.8f*Mathf.Min(Mathf.Abs(distance), 0.5f));
				// A step that would overshoot snaps exactly to the target, and the index is saved
				// only on arrival.
				if (Mathf.Abs(step) >= Mathf.Abs(distance))
				{
					_currentLocation = _targetLocation;
					AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "location_slider", (int)_currentLocation);
				}
				else
					_currentLocation += step; 
			}
			
			UpdatePosition();
		}
		
		// The unlock button is offered only on the AndroidMarket version, while resting on a
		// locked location 1 or 2 that passes the same purchase test as Start.
		if (_latchedFingerID < 0 && _currentLocation == _targetLocation
		 && PlayerProgressDM3D.version == GAME_VERSION.AndroidMarket)
		{
			if ((_currentLocation == 1 && PlayerProgressDM3D.IsLocationUnlock(1) == false
			  || _currentLocation == 2 && PlayerProgressDM3D.IsLocationUnlock(2) == false)
			  && (canStarUnlock || !DM3D_Purchase.WasUpgrade()))
				_unlockButtonDir = -1;
			else
				_unlockButtonDir = 1;
			
			if (_unlockButtonDir < 0)
				unlockButton.Enable();
			else
				unlockButton.Disable();
		}
		else
			unlockButton.Disable();
		
		// Moves 2 units per second, clamped to the range 0 to 1.22.
		var y = Mathf.Clamp(unlockButton.transform.parent.position.y + _unlockButtonDir*Time.deltaTime*2, 0, 1.22f);
		var pos = unlockButton.transform.parent.position;
		pos.y = y;
		unlockButton.transform.parent.position = pos;
	}
	
	protected override bool HitTest(Vector2 position)
	{
		// Strict bounds; every touch fails while an unlock animation is pending.
		return position.x > _center.x - size.x*0.5f
			&& position.x < _center.x + size.x*0.5f
			&& position.y > _center.y - size.y*0.5f
			&& position.y < _center.y + size.y*0.5f
			&& _locationToUnlock <= 0;
	}
	
	/// <summary>
	/// -1 means no finger is latched; Update eases only in that state.
	/// </summary>
	protected int _latchedFingerID = -1;
	Vector2 _startTouchPosition = Vector2.zero;
	bool _wasMove;
	/// <summary>
	/// Ranges from -3 to 3 and is positive when the finger moves left, which raises the index. Stay
	/// pulls it back toward 0 while the finger rests, so a pause before release rounds to the
	/// nearest index.
	/// </summary>
	int _side = 0;
	public override bool Press(int fingerId, Vector2 position)
	{
		// Only the first finger is latched; later fingers are refused.
		if (_latchedFingerID < 0)
		{
			_latchedFingerID = fingerId;
			
			_startTouchPosition = position;
			
			return true;
		}
		
		return false;
	}
	
	public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		// Dead zone of 1.5% of screen height from the press point: 11.52 px on a 768 px screen.
		// Once passed, _wasMove stays set until Reset.
		if (!_wasMove && Mathf.Abs(position.x - _startTouchPosition.x) <= Screen.height*0.015f)
			return true;
		
		if (previousPosition.x > position.x)
			_side = Mathf.Min(_side + 1, 3);
		else
			_side = Mathf.Max(_side - 1, -3);
		
		// 400 px of horizontal drag moves one location.
		_currentLocation += 0.0025f*(previousPosition.x - position.x);
		UpdatePosition();
		
		_wasMove = true;
		
		return true;
	}
	
	public override bool Stay(int fingerId, Vector2 position)
	{
		if (_side != 0)
		{
			if (_side > 0)
				_side--;
			else
				_side++;
		}
		
		return true;
	}
	
	public override void Reset()
	{
		_latchedFingerID = -1;
		
		_wasMove = false;
		
		_side = 0;
	}
	
	public override void Release(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		// A click needs no drag, a whole-number position and a hit. The centre zone is ±171 px;
		// beyond ±260 px the target steps, and between those zones nothing happens. Otherwise the
		// target snaps by _side: 1.3 goes to 2 if positive, 1 if negative, and 1 if zero.
		if (!_wasMove && _currentLocation == Mathf.Round(_currentLocation) && HitTest(position))
		{
			var deltaX = Mathf.Abs(position.x - _center.x);
			// CLICK on the CENTRAL BUTTON
			if (deltaX <= 342*0.5f)
			{
				// Tapping location 1 or 2 while its lock panel is active does nothing unless
				// CONST.UNLOCK_ALL_LEVELS is set. Otherwise the action is 3 plus the index, so
				// location 2 sends 5.
				if (_currentLocation >= 1 && _currentLocation <= 2
				 && lockProgress[(int)(_currentLocation-1)].transform.parent.parent.gameObject.active == true && CONST.UNLOCK_ALL_LEVELS == false)
				{}
				else
					(inputManager as LevelSelectMenu).ClickButton((LEVEL_SELECT_ACTION)(3 + Mathf.RoundToInt(_currentLocation)));
			}
			else
			// CLICK on the RIGHT BUTTON
			if (position.x > _center.x + 260)
			{
				// Steps from the target rather than the current position, clamped to the valid
				// range.
				_targetLocation = Mathf.Clamp(_targetLocation + 1, 0, locations.Length-1);
			}
			else
			// CLICK on the LEFT BUTTON
			if (position.x < _center.x - 260)
			{
				_targetLocation = Mathf.Clamp(_targetLocation - 1, 0, locations.Length-1);
			}
		}
		else
		if (_side > 0)
			_targetLocation = Mathf.Clamp(Mathf.Ceil(_currentLocation), 0, locations.Length-1);
		else
		if (_side < 0)
			_targetLocation = Mathf.Clamp(Mathf.Floor(_currentLocation), 0, locations.Length-1);
		else
			_targetLocation = Mathf.Clamp(Mathf.Round(_currentLocation), 0, locations.Length-1);
		// Runs on every release, whether tap or drag.
		inputManager.Reset(this);
	}
	#endregion
}
