/*
 * Drives the in-game HUD. ClickButton turns each button action into calls on the level, tutorial,
 * bombs, camera and hint menu. ActivateMenu switches menus and also refreshes the super-bomb
 * counter, shop buttons and ad banner. Three flags, set through SetCameraCapabilities and read
 * through the Can... methods, control whether the camera may rotate or zoom and whether bombs may
 * be placed. A level is entered by StartLoadLevel and then EndLoadLevel, which needs the camera
 * start position. Update slides the task panels, ends the post-loss view countdown and runs
 * WinUpdate, which reveals score, stars, medals and high score on a timer that WinLevel sets.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameMenu : AMInputManager
{
	/// <summary>
	/// These flags change only in SetCameraCapabilities. All three are false while loading, paused
	/// or on the win menu. Rotate and zoom stay on without bomb placement while viewing or after an
	/// explosion, and only rotate stays on after a super bomb.
	/// </summary>
	private bool _canRotateCamera;
	private bool _canZoomCamera;
	private bool _canSetupBomb;

	public AMMenu loadingMenu;
	public Tutorial tutorial;
	private CameraStartPosition _csp;
	public ConditionsMenu conditions;

	public BombButton[] bombButton;
	public GameObject[] bombButtonHL;

	public InGameButtonEx boomButton;

	public AMFont[] cupText;

	public InGameZoom zoom;
	public PauseHint pauseHint;
	public LevelGame level;

	/// <summary>
	/// Condition whose text the task panel shows. It is NONE after ShowTask's toggle has closed the
	/// panel, so clicking the same task twice hides it.
	/// </summary>
	private CONDITION prevCondition;

	public AMMenu winMenu;
	public GameObject[] stars;
	public GameObject[] starsFX;
	public GameObject[] medals;

	public AMMenu loseMenu;

	public AMMenu viewMenu;

	public SkipButton skipButton;

	public AMFont points;
	public AMFont[] record;
	public GameObject highScore;

	public AMMenu cupsMenu;
	public AMInputElementGuiMultiTexture1x1 cupIcon;

	/// <summary>
	/// Win results are stored by WinLevel and read frame by frame in WinUpdate. _winTime is the
	/// countdown that drives the reveal and _winMinTime is where it ends.
	/// </summary>
	private int _points;
	private int _total;
	private int _starCount;
	private float _winTime;
	private float _winMinTime;
	private bool _bombMedal;
	private bool _zoneMedal;

	public AudioClip[] winSound;
	public AudioSource[] audios;

	public AMFont[] superBombCount;
	public GameObject[] shopButton;

	/// <summary>
	/// World x of the condition panels, which Update keeps within [-1, 0].
	/// </summary>
	private float _taskPosition;

	private bool _showTask;
	public AMButton[] taskButton;
	public AMFont taskText;

	/// <summary>
	/// Seconds left on the view menu after a loss before the lose menu opens; 0 means no countdown
	/// is running.
	/// </summary>
	private float _viewTime;

	/// <summary>
	/// Starts with every camera gate open, no condition shown, both medals set and both win timers
	/// at -100. WinLevel overwrites the win fields before any win animation.
	/// </summary>
	public InGameMenu()
	{
		_canRotateCamera = true;
		_canZoomCamera = true;
		_canSetupBomb = true;
		prevCondition = CONDITION.NONE;
		_winTime = -100.0f;
		_winMinTime = -100.0f;
		_bombMedal = true;
		_zoneMedal = true;
	}

	public virtual bool CanRotateCamera()
	{
		return _canRotateCamera;
	}

	public virtual bool CanZoomCamera()
	{
		return _canZoomCamera;
	}

	public virtual bool CanSetupBomb()
	{
		return _canSetupBomb;
	}

	private void SetCameraCapabilities(bool canRotateCamera, bool canZoomCamera, bool canSetupBomb)
	{
		_canRotateCamera = canRotateCamera;
		_canZoomCamera = canZoomCamera;
		_canSetupBomb = canSetupBomb;
	}

	public virtual void StartLoadLevel()
	{
		// The camera input element is hidden and every gate closed while the loading menu shows;
		// EndLoadLevel undoes both.
		defaultElement.gameObject.active = false;
		ActivateMenu(loadingMenu);
		SetCameraCapabilities(false, false, false);
	}

	public virtual void EndLoadLevel(CameraStartPosition cameraStartPosition)
	{
		// The start position is kept so REMOVE_ALL_BOMBS can return the camera to it. Here and at
		// every other cast, defaultElement must be an InGameCamera.
		_csp = cameraStartPosition;
		(defaultElement as InGameCamera).SetStartPosition(_csp);
		defaultElement.gameObject.active = true;
		SetCameraCapabilities(true, true, true);
		// Loops over BombClass.TYPE_COUNT entries, so bombButton needs at least that many.
		for (byte i = 0; i < BombClass.TYPE_COUNT; i ++)
		{
			bombButton[i].HideUnused();
		}
		boomButton.Disable();
		tutorial.Reset();
		ActivateMenu(startMenu);
		// A null target makes the highlight show BombClass's next bomb type.
		SetTarget(null);
	}

	public virtual void SetupConditions(bool isRedZones, int requiredGreenZones, bool isHeight, bool allBombs)
	{
		conditions.Setup(isRedZones, requiredGreenZones, isHeight, allBombs);
		// Task buttons start shown only when the level has at least one condition.
		SetShowTask(conditions.conditionsCount > 0);
	}

	public virtual void SetBombHL(int type)
	{
		// Only the button that matches type keeps its highlight renderer. A type outside
		// 0..TYPE_COUNT-1 turns every highlight off, and null entries are skipped.
		for (int i = 0; i < BombClass.TYPE_COUNT; i ++)
		{
			if (bombButtonHL[i] != null)
			{
				bombButtonHL[i].GetComponent<Renderer>().enabled = (i == type);
			}
		}
	}

	public virtual void StartMoveBomb(BombClass bomb, int fingerId, Vector2 position)
	{
		// Marks this finger's touch as processed and makes the bomb type's button the base
		// manager's processing element. It then hands the bomb and position to that button.
		_processingElement = bombButton[(int) bomb.type];
		_processedTouch[fingerId] = true;
		bombButton[(int) bomb.type].StartMove(bomb, fingerId, position);
	}

	public virtual void SetTarget(Transform transform)
	{
		(defaultElement as InGameCamera).currentTarget = transform;
		// When the selected beam holds a bomb, the highlight follows that bomb's type. A non-null
		// transform with no BeamClass or no bomb leaves the highlight as it is. Null falls back to
		// the next type to place.
		if (transform != null)
		{
			BeamClass beam = transform.GetComponent<BeamClass>();
			if (beam != null && beam.bomb != null)
			{
				SetBombHL((int) beam.bomb.type);
			}
		}
		else
		{
			SetBombHL(BombClass.GetNextType());
		}
	}

	/// <summary>
	/// Awake installs this as BombClass.setCountCallBack. The button test uses Unity's object truth
	/// check, so a missing or destroyed button is skipped. Calling SetTarget with the current
	/// target then refreshes the highlight after the count changes.
	/// </summary>
	private void SetBombCount(BOMB_TYPE type, int value)
	{
		if (bombButton[(byte) type])
		{
			bombButton[(int) type].SetCount(value);
		}
		SetTarget((defaultElement as InGameCamera).currentTarget);
	}

	public override void Awake()
	{
		Tutorial.isOnScreen = true;
		base.Awake();
		BombClass.setCountCallBack = SetBombCount;
		zoom.gameObject.SetActiveRecursively(false);
		// Splits the localized cup text at newlines. The first line goes to cupText[0] and the
		// rest, rejoined with newlines, to cupText[1]; for example "A\nB\nC" gives "A" and "B\nC".
		// vals[1] is read unconditionally, so the text needs at least one newline.
		var text = Localization.GetText(TEXT_ID.CUP);
		string[] vals = System.Text.RegularExpressions.Regex.Split(text, "\n");
		cupText[0].SetText(vals[0]);
		text = vals[1];
		for (int i = 2; i < vals.Length; i ++)
		{
			text += "\n" + vals[i];
		}
		cupText[1].SetText(text);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Clears the static callback so BombClass no longer calls into this menu after it is
		// destroyed.
		BombClass.setCountCallBack = null;
	}

	/// <summary>
	/// true starts the level's super-bomb explosion coroutine. false means no bomb could be used,
	/// so the shop scene loads with returnToGame set.
	/// </summary>
	private void UseAeroBombCallBack(bool result)
	{
		Debug.Log("UseAeroBombCallBack " + result);
		if (result)
		{
			level.StartCoroutine(level.ExplodeAeroBombLevel());
		}
		else
		{
			ActivateMenu(loadingMenu);
			ShopMenu.returnToGame = true;
			Application.LoadLevelAsync("Shop");
			Flurry.LogEvent("Shop_visit_sbomb");
		}
	}

	public virtual bool ClickButton(IN_GAME_BUTTON_ACTION action)
	{
		Debug.Log(action);
		// Every action plays the click sound winSound[3] on audios[1] when sound is on, including
		// a SHOW_TASK that is then refused.
		if (SoundMusic.IsOnSound())
		{
			audios[1].clip = winSound[3];
			audios[1].Play();
		}
		switch (action)
		{
			case IN_GAME_BUTTON_ACTION.NONE:
				break;
			case IN_GAME_BUTTON_ACTION.MAIN_MENU:
				LevelSelectMenu.openLevels = true;
				ActivateMenu(loadingMenu);
				Application.LoadLevelAsync("01_main_env");
				// Before leaving, the win timer goes back to -100 and both audio sources stop;
				// RESTART and NEXT_LEVEL do the same.
				_winTime = -100.0f;
				audios[0].Stop();
				audios[1].Stop();
				break;
			case IN_GAME_BUTTON_ACTION.RESTART:
				level.RetryLevel();
				SetCameraCapabilities(true, true, true);
				tutorial.Restart();
				_winTime = -100.0f;
				audios[0].Stop();
				audios[1].Stop();
				break;
			case IN_GAME_BUTTON_ACTION.PAUSE:
				SetCameraCapabilities(false, false, false);
				break;
			case IN_GAME_BUTTON_ACTION.RESUME:
				SetCameraCapabilities(true, true, true);
				break;
			case IN_GAME_BUTTON_ACTION.EXPLODE:
				// Bomb buttons in the middle of a move-back are reset before the explosion. Bomb
				// placement stays off until another action reopens it.
				for (int i = 0; i < bombButton.Length; i ++)
				{
					bombButton[i].ResetMoveBack();
				}
				SetCameraCapabilities(true, true, false);
				(defaultElement as InGameCamera).currentTarget = null;
				level.ExplodeLevel();
				break;
			case IN_GAME_BUTTON_ACTION.SUPER:
				// Scripted tutorial step: at location 0, level 9 and tutorial number 0, the first
				// super bomb is free and explodes without calling DM3D_Purchase. ActivateMenu
				// shows a count of 1 for the same case.
				if (PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() == 9 &&
				    tutorial.GetNumber() == 0 && !tutorial.UsedSuperBomb())
				{
					tutorial.UseSuperBomb();
					UseAeroBombCallBack(true);
				}
				else
				{
					for (int i = 0; i < bombButton.Length; i ++)
					{
						bombButton[i].ResetMoveBack();
					}
					SetCameraCapabilities(true, false, false);
					// Otherwise DM3D_Purchase.UseAerobomb decides: success explodes, failure sends
					// the player to the shop.
					UseAeroBombCallBack(DM3D_Purchase.UseAerobomb());
				}
				break;
			case IN_GAME_BUTTON_ACTION.BOMB_1:
				ChangeBomb(BOMB_TYPE.NORMAL);
				break;
			case IN_GAME_BUTTON_ACTION.BOMB_2:
				ChangeBomb(BOMB_TYPE.DOUBLE);
				break;
			case IN_GAME_BUTTON_ACTION.BOMB_3:
				ChangeBomb(BOMB_TYPE.VACUUM);
				break;
			case IN_GAME_BUTTON_ACTION.REMOVE_ALL_BOMBS:
				SetCameraCapabilities(true, true, true);
				BombClass.RemoveAll();
				boomButton.Disable();
				SetTarget(null);
				tutorial.Reset();
				(defaultElement as InGameCamera).SetStartPosition(_csp);
				SetShowTask(conditions.conditionsCount > 0);
				break;
			case IN_GAME_BUTTON_ACTION.NEXT_LEVEL:
				level.NextLevel();
				_winTime = -100.0f;
				audios[0].Stop();
				audios[1].Stop();
				break;
			case IN_GAME_BUTTON_ACTION.SKIP_LEVEL:
				level.SkipLevel();
				break;
			case IN_GAME_BUTTON_ACTION.HINT_SUPER:
				// Hint actions map to pauseHint indices 1 to 9 in the order listed here.
				pauseHint.ActivateHint(1);
				break;
			case IN_GAME_BUTTON_ACTION.HINT_BOMB_1:
				pauseHint.ActivateHint(2);
				break;
			case IN_GAME_BUTTON_ACTION.HINT_BOMB_2:
				pauseHint.ActivateHint(3);
				break;
			case IN_GAME_BUTTON_ACTION.HINT_BOMB_3:
				pauseHint.ActivateHint(4);
				break;
			case IN_GAME_BUTTON_ACTION.HINT_EXPLODE:
				pauseHint.ActivateHint(5);
				break;
			case IN_GAME_BUTTON_ACTION.CONDITION_GREEN_ZONE:
				pauseHint.ActivateHint(6);
				break;
			case IN_GAME_BUTTON_ACTION.CONDITION_RED_ZONE:
				pauseHint.ActivateHint(7);
				break;
			case IN_GAME_BUTTON_ACTION.CONDITION_HEIGHT:
				pauseHint.ActivateHint(8);
				break;
			case IN_GAME_BUTTON_ACTION.CONDITION_ALL_BOMB:
				pauseHint.ActivateHint(9);
				break;
			case IN_GAME_BUTTON_ACTION.VIEW:
				// VIEW and VIEW_BACK both set _viewTime to 0, which cancels the post-loss
				// countdown in Update.
				SetCameraCapabilities(true, true, false);
				_viewTime = 0;
				break;
			case IN_GAME_BUTTON_ACTION.VIEW_BACK:
				SetCameraCapabilities(false, false, false);
				_viewTime = 0;
				break;
			case IN_GAME_BUTTON_ACTION.SHOW_TASK:
				// While the tutorial waits for a task click, the toggle is refused and ClickButton
				// returns false, its only false result.
				if (tutorial.taskWait > 0)
				{
					return false;
				}
				SetShowTask(!_showTask);
				break;

			case IN_GAME_BUTTON_ACTION.CUPS_NO:
				// Moving from the cup prompt to the win menu hides stars, medals and high score
				// again. WinUpdate only advances while winMenu is active, so the reveal set up by
				// WinLevel plays from this point.
				ActivateMenu(winMenu);
				highScore.active = false;
				medals[0].active = false;
				medals[1].active = false;
				SetCameraCapabilities(false, false, false);
				for (byte i = 0; i < 3; i ++)
				{
					stars[i].active = false;
					starsFX[i].active = false;
				}
				break;
			case IN_GAME_BUTTON_ACTION.CUPS_YES:
				LevelSelectMenu.openCups = true;
				ActivateMenu(loadingMenu);
				Application.LoadLevelAsync("01_main_env");
				break;
			case IN_GAME_BUTTON_ACTION.SHOP:
				// The analytics event records which menu the shop was opened from.
				if (winMenu.gameObject.active)
				{
					Flurry.LogEvent("Shop_visit_win");
				}
				else if (loseMenu.gameObject.active)
				{
					Flurry.LogEvent("Shop_visit_lose");
				}
				else
				{
					Flurry.LogEvent("Shop_visit_pause");
				}
				ActivateMenu(loadingMenu);
				ShopMenu.returnToGame = true;
				Application.LoadLevelAsync("Shop");
				break;
			case IN_GAME_BUTTON_ACTION.FIRST_TASK:
				// Allowed when the tutorial waits for this first task (1) or for none (negative).
				// The panel sits at y 0 with two conditions and at -0.7 with one; SECOND_TASK uses
				// -1.4.
				if (tutorial.taskWait == 1 || tutorial.taskWait < 0)
				{
					ShowTask(conditions.firstCondition);
					float position = conditions.conditionsCount > 1 ? 0 : -0.7f;
					Vector3 newPos = taskText.transform.parent.position;
					newPos.y = position;
					taskText.transform.parent.position = newPos;
					tutorial.TaskClick();
				}
				break;
			case IN_GAME_BUTTON_ACTION.SECOND_TASK:
				if (tutorial.taskWait == 2 || tutorial.taskWait < 0)
				{
					ShowTask(conditions.secondCondition);
					Vector3 newPos = taskText.transform.parent.position;
					newPos.y = -1.4f;
					taskText.transform.parent.position = newPos;
					tutorial.TaskClick();
				}
				break;
		}
		return true;
	}

	private void ShowTask(CONDITION condition)
	{
		// Works as a toggle: asking for the same condition again hides the panel and resets
		// prevCondition to NONE.
		if (condition == prevCondition)
		{
			taskText.transform.parent.gameObject.SetActiveRecursively(false);
			prevCondition = CONDITION.NONE;
		}
		else
		{
			prevCondition = condition;
			// Deactivating before activating restarts the panel's children even when the panel was
			// already visible.
			taskText.transform.parent.gameObject.SetActiveRecursively(false);
			taskText.transform.parent.gameObject.SetActiveRecursively(true);

			string text = null;
			switch (condition)
			{
				case CONDITION.GREEN_ZONE:
					text = Localization.GetText(TEXT_ID.HINT_GREEN_ZONES);
					break;
				case CONDITION.RED_ZONE:
					text = Localization.GetText(TEXT_ID.HINT_RED_ZONES);
					break;
				case CONDITION.HEIGHT:
					text = Localization.GetText(TEXT_ID.TASK_HEIGHT);
					break;
				case CONDITION.ALL_BOMBS:
					text = Localization.GetText(TEXT_ID.HINT_ALL_BOMB);
					break;
			}
			AMInputElementGuiTexture3X1 element = taskText.transform.parent.GetComponent<AMInputElementGuiTexture3X1>();
			// Panel width is the rendered text width plus 60; for example, text 200 wide gives a
			// panel 260 wide. A condition missing from the switch leaves text null.
			element.SetSizeX(taskText.SetText(text).x + 60);
			taskText.SetColor(Color.clear);
		}
	}

	public virtual void Click(Ray ray)
	{
		// Taps are ignored while the tutorial forbids moving bombs.
		if (!Tutorial.canMoveBomb)
		{
			return;
		}
		// GetBeam gets the current target as well as the ray. Its result, which may be null,
		// becomes the new target.
		Transform beam = BeamClass.GetBeam(ray, (defaultElement as InGameCamera).currentTarget);
		SetTarget(beam);
		if (BombClass.allBombs.length > 0 && Tutorial.canExplode)
		{
			boomButton.Enable();
		}

		if (beam != null)
		{
			Tutorial.StopSetupBomb(0);
			if (BombClass.allBombs.length >= 1 && Tutorial.canExplode)
			{
				boomButton.Enable();
			}
		}
		// With exactly one bomb that has no parent transform, the explode button is disabled again
		// even if it was enabled above.
		if (BombClass.allBombs.length == 1)
		{
			var bomb = (BombClass) BombClass.allBombs[0];
			if (bomb.transform.parent == null)
			{
				boomButton.Disable();
			}
		}
	}
	
	public virtual void ChangeBomb(BOMB_TYPE type)
	{
		// With a beam selected, its bomb is swapped only when it holds a bomb of another type; a
		// beam without a bomb ignores the choice. Without a target, the type becomes the next one
		// to place, and SetNextType's return value is highlighted.
		if ((defaultElement as InGameCamera).currentTarget != null)
		{
			var beam = (defaultElement as InGameCamera).currentTarget.GetComponent<BeamClass>();
			if (beam != null && beam.bomb != null && beam.bomb.type != type)
			{
				BombClass.ChangeBomb(beam.bomb, type);
				SetBombHL((int) beam.bomb.type);
			}
		}
		else
		{
			SetBombHL(BombClass.SetNextType((int) type));
		}
	}

	public virtual void LoseLevel(bool greenZonesOk, bool redZonesOk, bool heightOk, bool bombsOk, int total)
	{
		// After a loss, the camera may rotate and zoom on the view menu for 3 seconds. Update then
		// fires VIEW_BACK and shows loseMenu.
		_viewTime = 3;
		ActivateMenu(viewMenu);
		SetCameraCapabilities(true, true, false);
		foreach (AMFont font in record)
		{
			// The record is padded to five digits; for example, 742 becomes "00742".
			font.SetText(Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new []{total.ToString("00000")}));
		}
		conditions.SetLose(greenZonesOk, redZonesOk, heightOk, bombsOk);
	}

	public virtual void WinLevel(int points, int total, int starCount, bool zoneMedal, bool bombMedal, int mustShowCup)
	{
		// A non-negative mustShowCup is the cup icon index and shows the cup prompt first. CUPS_NO
		// later moves on to the win menu.
		if (mustShowCup >= 0)
		{
			ActivateMenu(cupsMenu);
			cupIcon.SetIndex(mustShowCup);
		}
		else
		{
			ActivateMenu(winMenu);
		}
		for (byte i = 0; i < 3; i ++)
		{
			stars[i].active = false;
			starsFX[i].active = false;
		}
		this.points.SetText(Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new []{points.ToString("00000")}));
		foreach (AMFont font in record)
		{
			font.SetText(Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new []{total.ToString("00000")}));
		}
		highScore.active = false;
		medals[0].active = false;
		medals[1].active = false;
		SetCameraCapabilities(false, false, false);
		_points = points;
		_starCount = starCount;
		// _winTime starts at the star count and counts down in WinUpdate.
		_winTime = starCount;
		_total = total;
		_bombMedal = bombMedal;
		_zoneMedal = zoneMedal;
		// The end point moves 0.5 lower for each extra reveal: bomb medal, zone medal and new high
		// score. With all three it is -1.5, and the animation stops at -2.0.
		_winMinTime = -0.5f * (0 +
							   (_bombMedal ? 1 : 0) + 
							   (_zoneMedal ? 1 : 0) + 
							   (_points >= _total ? 1 : 0));
		conditions.SetLose(true, true, true, true);
	}

	public virtual void WinUpdate()
	{
		// Runs only while the win menu is visible and the timer is above _winMinTime - 0.5. The
		// timer falls at double speed while positive, so 3 stars reach 0 in 1.5 seconds. After
		// that it falls at normal speed and is clamped at the end point.
		if (_winTime > _winMinTime - 0.5f && winMenu.gameObject.active)
		{
			_winTime = Mathf.Max(_winTime - (_winTime > 0 ? Time.deltaTime * 2 : Time.deltaTime), _winMinTime - 0.5f);
			// The shown score counts up as the timer falls. With 3 stars and 900 points, _winTime
			// 1.5 shows 450 and 0 shows 900.
			points.SetText(Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new []{(_points * (1 - Mathf.Max(_winTime, 0) / _starCount)).ToString("00000")}));
			
			// Star i appears at starCount - (i + 0.5), and its particles and sound at starCount -
			// (i + 1). For 3 stars that is 2.5 and 2, then 1.5 and 1, then 0.5 and 0. Stars beyond
			// the count never show.
			if (_starCount > 0 && _winTime <= _starCount - 0.5f && !stars[0].active)
			{
				stars[0].active = true;
				stars[0].GetComponent<Animation>().Play();
			}
			if (_starCount > 0 && _winTime <= _starCount - 1f && !starsFX[0].active)
			{
				starsFX[0].active = true;
				((ParticleEmitter) starsFX[0].GetComponent(typeof(ParticleEmitter))).Emit();
				if (SoundMusic.IsOnSound())
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}
			if (_starCount > 1 && _winTime <= _starCount - 1.5f && !stars[1].active)
			{
				stars[1].active = true;
				stars[1].GetComponent<Animation>().Play();
			}
			if (_starCount > 1 && _winTime <= _starCount - 2f && !starsFX[1].active)
			{
				starsFX[1].active = true;
				((ParticleEmitter) starsFX[1].GetComponent(typeof(ParticleEmitter))).Emit();
				if (SoundMusic.IsOnSound())
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}
			if (_starCount > 2 && _winTime <= _starCount - 2.5f && !stars[2].active)
			{
				stars[2].active = true;
				stars[2].GetComponent<Animation>().Play();
			}
			if (_starCount > 2 && _winTime <= _starCount - 3f && !starsFX[2].active)
			{
				starsFX[2].active = true;
				((ParticleEmitter) starsFX[2].GetComponent(typeof(ParticleEmitter))).Emit();
				if (SoundMusic.IsOnSound())
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}
			// Medals follow the stars: the bomb medal at 0, and the zone medal at -0.5, or at 0
			// when there is no bomb medal. Each medal object is activated only if it was earned,
			// and its sound plays only then.
			if (_winTime <= 0 && !medals[0].active)
			{
				medals[0].active = _bombMedal;
				medals[0].GetComponent<Animation>().Play();
				if (SoundMusic.IsOnSound() && _bombMedal)
				{
					audios[1].clip = winSound[1];
					audios[1].Play();
				}
			}
			if (_winTime <= (_bombMedal ? -0.5f : 0) && !medals[1].active)
			{
				medals[1].active = _zoneMedal;
				medals[1].GetComponent<Animation>().Play();
				if (SoundMusic.IsOnSound() && _zoneMedal)
				{
					audios[1].clip = winSound[1];
					audios[1].Play();
				}
			}
			// The high score appears at _winMinTime + 0.5, and only when points reach the record
			// total.
			if (_winTime <= _winMinTime + 0.5f && !highScore.active)
			{
				highScore.active = _points >= _total;
				highScore.GetComponent<Animation>().Play();
			}
			if (_winTime <= _winMinTime + 0.4f && highScore.active && SoundMusic.IsOnSound() && GetComponent<AudioSource>().clip != winSound[2])
			{
				audios[0].clip = winSound[2];
				audios[0].Play();
			}
		}
	}

	public override void ActivateMenu(AMMenu activeMenu)
	{
		base.ActivateMenu(activeMenu);
		
		// Every menu switch hides the task text panel and the unused condition entries.
		taskText.transform.parent.gameObject.SetActiveRecursively(false);

		conditions.HideUnused();

		// At the scripted tutorial step, a super-bomb count of zero is shown as 1 to match the
		// free bomb in ClickButton.
		int count = DM3D_Purchase.superBombCount;
		if (PlayerProgressDM3D.version != GAME_VERSION.AndroidMarket)
		{
			if (count == 0 && PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() == 9 &&
			    tutorial.GetNumber() == 0 && !tutorial.UsedSuperBomb())
			{
				count = 1;
			}
			if (count > 0)
			{
				foreach (AMFont font in superBombCount)
				{
					font.SetText(count.ToString("000"));
				}
			}
			else
			{
				foreach (AMFont font in superBombCount)
				{
					font.transform.parent.parent.gameObject.SetActiveRecursively(false);
				}
			}
			foreach (GameObject element in shopButton)
			{
				element.active = false;
			}
		}
		else
		{
			// On AndroidMarket the counter shows from the scripted tutorial step onward, meaning
			// past level 9 of location 0 or in any later location, or whenever bombs are owned.
			// Otherwise it is hidden, and the shop buttons are hidden on the win and lose menus
			// only. This method only ever hides shop buttons.
			if (PlayerProgressDM3D.GetCurrentLocation() > 0 || (PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() > 9) ||
				(PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() == 9 &&
			    tutorial.GetNumber() == 0 && !tutorial.UsedSuperBomb()) || count > 0)
			{
				if (count == 0 && PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() == 9 &&
				    tutorial.GetNumber() == 0 && !tutorial.UsedSuperBomb())
				{
					count = 1;
				}
				foreach (AMFont font in superBombCount)
				{
					font.SetText(count.ToString("000"));
				}
			}
			else
			{
				foreach (AMFont font in superBombCount)
				{
					font.transform.parent.parent.gameObject.SetActiveRecursively(false);
				}
				if (activeMenu == winMenu || activeMenu == loseMenu)
				{
					foreach (GameObject element in shopButton)
					{
						element.active = false;
					}
				}
			}
		}
		// The explode button is forced off whenever the tutorial does not allow explosions.
		if (!Tutorial.canExplode)
		{
			boomButton.Disable();
		}
		tutorial.click.SetActiveRecursively(false);

		// Banner placement: on the start menu it is hidden while the tutorial is on screen and
		// centered otherwise. It is hidden on the pause hint and loading menus and placed on the
		// left for every other menu.
		if (activeMenu == startMenu)
		{
			if(Tutorial.isOnScreen)
				MobclixAdapter.Hide();
			else
				MobclixAdapter.Show(BANNER_POSITION.MIDDLE);
        }
		else if (activeMenu == (AMMenu) pauseHint.GetComponent(typeof(AMMenu)) ||
                 activeMenu == loadingMenu)
		{
			MobclixAdapter.Hide();
		}
		else
		{
			MobclixAdapter.Show(BANNER_POSITION.LEFT);
		}
	}

	public virtual void SetShowTask(bool value)
	{
		_showTask = value;
		// Needs five task buttons. The first four are usable only while tasks show; the fifth is
		// enabled exactly when they are not.
		if (!_showTask)
		{
			taskButton[0].Disable();
			taskButton[1].Disable();
			taskButton[2].Disable();
			taskButton[3].Disable();
			taskButton[4].Enable();
			taskText.transform.parent.gameObject.SetActiveRecursively(false);
		}
		else
		{
			taskButton[0].Enable();
			taskButton[1].Enable();
			taskButton[2].Enable();
			taskButton[3].Enable();
			taskButton[4].Disable();
		}
	}

	public override void Update()
	{
		base.Update();

		// The height plane shows its condition only on the start menu with tasks shown.
		if (startMenu.gameObject.active && _showTask)
		{
			HeightPlaneClass.showCondition = true;	
		}
		else
		{
			HeightPlaneClass.showCondition = false;	
		}
		// Panels slide toward x 0 when tasks show, the tutorial waits on a task, or the start menu
		// is not active; otherwise they slide toward -1. The speed is 3 units per second, so a
		// full slide takes a third of a second.
		if (_showTask || tutorial.taskWait > 0 || !startMenu.gameObject.active)
		{
			_taskPosition = Mathf.Min(0, _taskPosition + Time.deltaTime * 3f);
		}
		else
		{
			_taskPosition = Mathf.Max(-1, _taskPosition - Time.deltaTime * 3f);
		}
		// The same x is written to every element in both condition layouts, and their y and z are
		// kept.
		foreach (GameObject element in conditions.oneCondition)
		{
			var parentPosition = _taskPosition;
			var position = element.transform.position;
			position.x = parentPosition;
			element.transform.position = position;
		}
		foreach (GameObject element in conditions.twoCondition)
		{
			var parentPosition = _taskPosition;
			var position = element.transform.position;
			position.x = parentPosition;
			element.transform.position = position;
		}

		// Countdown set by LoseLevel; VIEW and VIEW_BACK clicks set it to 0.
		if (viewMenu.gameObject.active && _viewTime > 0)
		{
			_viewTime -= Time.deltaTime;
			if (_viewTime <= 0)
			{
				ClickButton(IN_GAME_BUTTON_ACTION.VIEW_BACK);
				ActivateMenu(loseMenu);
			}
		}

		// The win animation is stepped every frame, and WinUpdate itself checks whether the win
		// menu is active.
		WinUpdate();
	}
}
