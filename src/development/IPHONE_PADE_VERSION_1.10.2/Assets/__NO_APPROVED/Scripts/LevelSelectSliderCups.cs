/*
 * Shows a swipeable carousel of three cups, one per location, with the same drag, easing and tap
 * rules as the location slider; the index is saved under "cups_slider". OnEnable sets each cup's
 * second material from achievements, using gold, then silver, then none, and hides the cup's back
 * when neither is held. It also emits particles when LevelSelectMenu.openCups is set and hides the
 * hint. Tapping the centre calls ShowHint, which shows localized text for the current cup and
 * sizes its background to fit. Any new press hides the hint again.
 */
using System;

using UnityEngine;


[Serializable]
public class LevelSelectSliderCups : AMInputElementGuiBase
{
	public GameObject[] locations;
	/// <summary>
	/// One entry per cup; an entry is deactivated when that cup has neither achievement.
	/// </summary>
	public GameObject[] cupBacks;
	public GameObject[] points;

	float _currentLocation;
	float _targetLocation;
	float _direction = 1;
	
	/// <summary>
	/// Index 2 is used for the first achievement checked, 1 for the second, and 0 when neither is
	/// held.
	/// </summary>
	public Material[] cupMaterials;
	public ParticleEmitter[] fxs;
	
	public AMFont hintText;
	
	#region Public methods
	public virtual void OnEnable()
	{
		// Both fields take the saved index, so the carousel opens at rest.
		_currentLocation = _targetLocation = AM_Code.GetInt(PlayerProgressDM3D._PREFIX + "cups_slider", 0);
		
		UpdatePosition();
		
		// Renderer.materials returns an array copy, so the change only takes effect once it is
		// assigned back. Each cup needs at least two materials.
		var materials = locations[0].renderer.materials;
		// Gold is checked first, so it wins when both achievements are held.
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldSnowman))
			materials[1] = cupMaterials[2];
		else
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman))
			materials[1] = cupMaterials[1];
		else
		{
			materials[1] = cupMaterials[0];
			cupBacks[0].active = false;
		}
		locations[0].renderer.materials = materials;
		
		materials = locations[1].renderer.materials;
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel))
			materials[1] = cupMaterials[2];
		else
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel))
			materials[1] = cupMaterials[1];
		else
		{
			materials[1] = cupMaterials[0];
			cupBacks[1].active = false;
		}
		locations[1].renderer.materials = materials;
		
		materials = locations[2].renderer.materials;
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldPalm))
			materials[1] = cupMaterials[2];
		else
		if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.LonelyPalm))
			materials[1] = cupMaterials[1];
		else
		{
			materials[1] = cupMaterials[0];
			cupBacks[2].active = false;
		}
		locations[2].renderer.materials = materials;
		
		if (LevelSelectMenu.openCups)
			foreach (var fx in fxs)
				fx.Emit();
		
		hintText.transform.parent.gameObject.SetActiveRecursively(false);
	}
	
	void UpdatePosition()
	{
		_currentLocation = Mathf.Clamp(_currentLocation, 0, locations.Length-1);
		
		for (var i = 0; i < locations.Length; ++i)
		{
			var offset = (i - _currentLocation)*4.0f;
			var pos = locations[i].transform.position;
			pos.x = offset;
			locations[i].transform.position = pos;
			
			var scale = 0.8f + 0.2f*Mathf.Max(0, 1 - Mathf.Pow(i - _currentLocation, 2));
			// Cups are scaled by an extra factor of 12: 12 at the centre and 9.6 far from it.
			locations[i].transform.localScale = Vector3.one * scale*12;
			points[i].transform.localScale = Vector3.one * scale*scale;
		}
	}
	
	public virtual void Update()
	{
		if (_latchedFingerID < 0 && _currentLocation != _targetLocation)
		{
			var distance = _currentLocation - _targetLocation;
			if (distance != 0)
			{
				var sign = distance <= 0 ? 1 : -1;
				// Same easing as the location slider: 4 units per second when far, slowing to 0.4
				// near the target.
				var step = Time.deltaTime*4*sign*(0.1f + 1.8f*Mathf.Min(Mathf.Abs(distance), 0.5f));
				if (Mathf.Abs(step) >= Mathf.Abs(distance))
				{
					_currentLocation = _targetLocation;
					AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "cups_slider", (int)_currentLocation);
				}
				else
					_currentLocation += step; 
			}
			
			UpdatePosition();
		}
	}
	
	protected override bool HitTest(Vector2 position)
	{
		return position.x > _center.x - size.x*0.5f
			&& position.x < _center.x + size.x*0.5f
			&& position.y > _center.y - size.y*0.5f
			&& position.y < _center.y + size.y*0.5f;
	}
	
	protected int _latchedFingerID = -1;
	Vector2 _startTouchPosition = Vector2.zero;
	bool _wasMove;
	int _side = 0;
	public override bool Press(int fingerId, Vector2 position)
	{
		if (_latchedFingerID < 0)
		{
			_latchedFingerID = fingerId;
			// Any new touch hides a hint that is showing.
			hintText.transform.parent.gameObject.SetActiveRecursively(false);
			_startTouchPosition = position;
			
			return true;
		}
		
		return false;
	}
	
	public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition)
	{
		if (!_wasMove && Mathf.Abs(position.x - _startTouchPosition.x) <= Screen.height*0.015f)
			return true;
		
		if (previousPosition.x > position.x)
			_side = Mathf.Min(_side + 1, 3);
		else
			_side = Mathf.Max(_side - 1, -3);
		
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
		// Same tap zones and drag snapping as the location slider, but a tap on the centre shows
		// the current cup's hint.
		if (!_wasMove && _currentLocation == Mathf.Round(_currentLocation) && HitTest(position))
		{
			var deltaX = Mathf.Abs(position.x - _center.x);
			// CLICK on the CENTRAL BUTTON
			if (deltaX <= 342*0.5f)
				ShowHint((int)_currentLocation);
			else
			// CLICK on the RIGHT BUTTON
			if (position.x > _center.x + 260)
			{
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
		inputManager.Reset(this);
	}
	
	void ShowHint(int id)
	{
		hintText.transform.parent.gameObject.SetActiveRecursively(false);
	
		hintText.transform.parent.gameObject.SetActiveRecursively(true);
		// The hint's parent must carry an AMInputElementGuiTexture3X1, which serves as its
		// background.
		var backGround = (AMInputElementGuiTexture3X1)hintText.transform.parent.GetComponent(typeof(AMInputElementGuiTexture3X1));
		
		var cupText = string.Empty;
		// Indexes 0 to 2 pick gold, silver or none text for each cup, with gold checked first.
		switch (id)
		{
			case 0:
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldSnowman))
					cupText = Localization.GetText(TEXT_ID.CUP_GOLD_ALPENVILLE);
				else
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.SilverSnowman))
					cupText = Localization.GetText(TEXT_ID.CUP_SILVER_ALPENVILLE);
				else
					cupText = Localization.GetText(TEXT_ID.CUP_NO_ALPENVILLE);
				break;
			case 1:
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldWheel))
					cupText = Localization.GetText(TEXT_ID.CUP_GOLD_FUNLAND);
				else
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.CheerfulCarousel))
					cupText = Localization.GetText(TEXT_ID.CUP_SILVER_FUNLAND);
				else
					cupText = Localization.GetText(TEXT_ID.CUP_NO_FUNLAND);
				break;
			case 2:
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.GoldPalm))
					cupText = Localization.GetText(TEXT_ID.CUP_GOLD_DREAMISLAND);
				else
				if (PlayerProgressDM3D.IsAchievementUnlock(ACHIEVEMENT.LonelyPalm))
					cupText = Localization.GetText(TEXT_ID.CUP_SILVER_DREAMISLAND);
				else
					cupText = Localization.GetText(TEXT_ID.CUP_NO_DREAMISLAND);
				break;
			default:
				// For index 3 or more the hint is hidden again and cupText stays empty.
				if (id >= 3)
					hintText.transform.parent.gameObject.SetActiveRecursively(false);
				break;
		}
		
		// Background width is 0.7 times the x of SetText's result plus 60; an x of 400 gives 340.
		backGround.SetSizeX(hintText.SetText(cupText).x*0.7f+60);
		hintText.SetColor(Color.clear);
	}
	#endregion
}
