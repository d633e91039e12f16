/*
 * Drives the in-game tutorial from the _steps table. Reset picks the first row matching the
 * current location and level, and SetStep copies that row into the static flags other code reads
 * (canMoveBomb, canExplode, isOnScreen) and into the awaited task and the pointer target. A step
 * advances when a bomb is set up on a beam (StopSetupBomb) or when a task is clicked (TaskClick),
 * and -1 ends the tutorial. Update fades the text in and then bobs the click pointer over the
 * target element. The super bomb step is skipped once UseSuperBomb has stored its PlayerPrefs
 * flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour {

    [NonSerialized]
    public static bool canMoveBomb          = true;
    [NonSerialized]
    public static bool canExplode           = true;
    [NonSerialized]
    public static bool isOnScreen           = false;
    
    [NonSerialized]
    private static Tutorial _this;
    
    [NonSerialized]
    private static string _keySuperBomb     = "am_d3d_tutorial_super";
    
    //location, level, text, can move bomb, can explode, awaited task, pointed element
    [NonSerialized]
    private static int[][] _steps           = new int[][] {
        new int[] { 0, 0, (int)TEXT_ID.TUTORIAL_BOMB,       1, 0, -1,  0 },
        new int[] { 0, 0, (int)TEXT_ID.TUTORIAL_EXPLODE,    0, 1, -1,  1 },
        new int[] { 0, 1, (int)TEXT_ID.TUTORIAL_FIREWORK,   0, 0,  1,  2 },
        new int[] { 0, 9, (int)TEXT_ID.TUTORIAL_SUPER,      1, 1, -1,  4 }
    };
    
    public AMFont text;
    public GameObject click;
    //bomb button, explode button, first task, second task, superbomb button
    public AMInputElementGuiBase[] clickTarget;
    
    public int taskWait                     = -1;
    
    private int _first                      = -1;
    /// <summary>
    /// -1 means no tutorial is showing. _first is the first row for this level, so GetNumber counts
    /// from 0.
    /// </summary>
    private int _step                       = -1;
    private int _target                     = -1;
    private float _time                     = 0;
    
    public virtual void Awake() {
    
        _this = this;
    }
    
    public virtual void OnDestroy() {
    
        if(_this == this)
            _this = null;
    }
    
    public static bool CanMoveBomb() {
    
        return canMoveBomb;
    }
    
    public static void StopSetupBomb(int beamIndex) {
    
        // Advances only from the place-a-bomb step, for a valid beam index and with at least one
        // bomb existing.
        if(_this != null && _this._step >= 0 && _steps[_this._step][2] == (int)TEXT_ID.TUTORIAL_BOMB &&
           beamIndex >= 0 && BombClass.allBombs.length > 0)
            _this.SetStep(_this._step + 1);
    }
    
    public virtual void Reset() {
    
        _first = -1;
        // Going backwards leaves _first at the lowest matching row: location 0, level 0 matches
        // rows 1 and 0 and ends at row 0.
        for(int i = _steps.Length - 1; i >= 0; i--) {
            if(_steps[i][0] == PlayerProgressDM3D.GetCurrentLocation() && _steps[i][1] == PlayerProgressDM3D.GetCurrentLevel())
                _first = i;
        }
        SetStep(_first);
    }
    
    public virtual void Restart() {
    
        Reset();
        // On restart with bombs already placed, the place-a-bomb step is passed over at once.
        if(BombClass.allBombs.length > 0)
            StopSetupBomb(0);
    }
    
    public virtual int GetNumber() {
    
        return _step >= 0 ? _step - _first : -1;
    }
    
    public virtual bool UsedSuperBomb() {
    
        return PlayerPrefs.GetInt(_keySuperBomb, 0) != 0;
    }
    
    public virtual void UseSuperBomb() {
    
        PlayerPrefs.SetInt(_keySuperBomb, 1);
        SetStep(-1);
    }
    
    public virtual void TaskClick() {
    
        // Waiting for the first task when the level has more than one condition: the tutorial now
        // waits for the second task and the pointer goes to clickTarget 3, where Update shows it
        // again. Any other task click ends the tutorial.
        if(taskWait == 1 && (AMInputElementBase.inputManager as InGameMenu).conditions.conditionsCount > 1) {
            taskWait = 2;
            _target = 3;
            click.SetActiveRecursively(false);
        } else if(taskWait > 0) {
            SetStep(-1);
        }
    }
    
    private void SetStep(int step) {
    
        // The super bomb step drops out once it has been used, and a step waiting for a task drops
        // out when the level has no conditions.
        if(step >= 0 && _steps[step][2] == (int)TEXT_ID.TUTORIAL_SUPER && UsedSuperBomb())
            step = -1;
        if(step >= 0 && _steps[step][5] > 0 && (AMInputElementBase.inputManager as InGameMenu).conditions.conditionsCount <= 0)
            step = -1;
        
        _step = step;
        _time = 0;
        canMoveBomb = step < 0 || _steps[step][3] != 0;
        canExplode = step < 0 || _steps[step][4] != 0;
        // Column 5 is the awaited task: -1 for none, 1 for the first task.
        taskWait = step >= 0 ? _steps[step][5] : -1;
        _target = step >= 0 ? _steps[step][6] : -1;
        isOnScreen = step >= 0;
        
        text.text = step >= 0 ? Localization.GetText((TEXT_ID)_steps[step][2]) : "";
        text.SetText(text.text);
        // The text starts transparent and the pointer hidden; Update fades the text in from _time
        // 0.
        text.SetColor(Color.clear);
        click.SetActiveRecursively(false);
    }
    
    public virtual void Update() {
    
        if(_step < 0)
            return;
        
        _time += Time.deltaTime;
        var show = !LevelGame.IsDestruction();
        
        var color = text.color;
        // Alpha is scaled by min(_time / TUTRIAL_FADE_TIME, 1), and by 0 while
        // LevelGame.IsDestruction() is true.
        color.a *= show ? Mathf.Min(_time / CONST.TUTRIAL_FADE_TIME, 1f) : 0;
        text.SetColor(color);
        
        // The pointer appears only after the fade, and only for a target index inside clickTarget
        // whose element is set.
        var pointing = show && _time >= CONST.TUTRIAL_FADE_TIME && _target >= 0 && _target < clickTarget.Length && clickTarget[_target] != null;
        if(click.active != pointing)
            click.SetActiveRecursively(pointing);
        if(pointing) {
            var element = clickTarget[_target];
            // The pointer sits at the element's centre, converted from GUI to world units, plus a
            // lift between 0 and 0.1; |sin(t·π/W)| repeats every TUTRIAL_WAVE_TIME.
            click.transform.position = element.transform.position + AMInputManager.ScreenToWorld(element.center) +
                                       Vector3.up * 0.1f * Mathf.Abs(Mathf.Sin(_time * Mathf.PI / CONST.TUTRIAL_WAVE_TIME));
        }
    }
    
}
