/*
 * Slot for one bomb type in the in-game GUI: it shows how many bombs remain, and a drag creates a
 * bomb that follows the finger's ray until it is released, either on a beam or sent back. Press,
 * Move and Release share _moving, _bomb, _moveBack and _time. Release sets _time to 1, and Update
 * counts it down to either slide the icon home and destroy an unplaced bomb, or fade the icon back
 * in after a placement. StartMove lets a bomb that already exists be dragged through this button,
 * and a release without a drag acts as a tap.
 */
using UnityEngine;
using System;

[Serializable]
public class BombButton : InGameButton {

    public AMInputElementGuiTexture1x1      icon;

    public AMFont conntText;

    private bool _moving                    = false;

    /// <summary>
    /// -1 means no type is set; HideUnused indexes a three-entry table with this value, so it must
    /// be 0, 1 or 2 whenever bombs of this type remain.
    /// </summary>
    public BOMB_TYPE bombType               = (BOMB_TYPE)(-1);
    public InGameZoom zoom;

    /// <summary>
    /// Bomb being dragged or returning; cleared after a placement so later code never destroys a
    /// bomb left on a beam.
    /// </summary>
    private BombClass _bomb;

    private bool _moveBack;
    private Vector3 _moveBackPos            = Vector3.zero;
    /// <summary>
    /// Animation progress running from 1 down to 0; any value above 0 means a return slide or
    /// fade-in is still running.
    /// </summary>
    private float _time;
    public InGameButton hintButton;

    /// <summary>
    /// A touch counts only inside the base area, with at least one bomb of this type left, and
    /// while the tutorial allows moving bombs.
    /// </summary>
    protected override bool HitTest(Vector2 position) {
        var result = base.HitTest(position);
        
        if(result)
            result = BombClass.GetCount(bombType) > 0;
            
        if(result)
            result = Tutorial.canMoveBomb;
            
        return result;
       
    }
    
    public virtual void SetCount(int value) {
    
        conntText.SetText(value.ToString());
        // A count of zero or less hides the icon instead of showing an empty slot.
        if(icon != null)
            icon.renderer.enabled = value > 0;
    }

    public override bool Press(int fingerId, Vector2 position) {
    
        var result = BombClass.GetCount(bombType) > 0;
        
        if(result)
            result = base.Press(fingerId, position);
        
        if(result) {
           
            // A new press cancels an unfinished return: the returning bomb object is destroyed and
            // the icon snaps back to its home position and colour.
            if(!(_time <= 0) && _moveBack)
                GameObject.Destroy(_bomb.gameObject);
            _time = 0;
            icon.transform.localPosition = Vector2.zero;
            icon.SetColor(icon.baseColor);
            
        }
        
        return result;
    }

    public override bool Move(int fingerId, Vector2 position, Vector2 previousPosition) {
        
        var result = base.Move(fingerId, position, previousPosition);
        
        if(result) {
            
            // The bomb is created on the first move while _over is false, starts inactive, and
            // beams are filtered with no current beam given.
            if(!_moving && !_over) {
                _moving = true;
                _bomb = BombClass.Create(bombType, true);
                _bomb.gameObject.SetActiveRecursively(false);
                BeamClass.HideUnsuitable(null);
            }
            
            if(_moving) {
            
			    // The icon tracks the finger in world space, shifted -0.3 along z.
			    icon.transform.localPosition = AMInputManager.ScreenToWorld(position - icon.center) - 0.3f*Vector3.forward ;
			    
			    
			    // _bomb.Move reports whether the ray lands on a beam, and the icon is hidden while
			    // it does.
			    var onBeam = _bomb.Move(AMInputManager.GetRay(position));
			    icon.renderer.enabled = !onBeam;
			    zoom.UpdateShow(onBeam, _bomb);
			    
			    // The explode button is enabled only while over a beam, with more than one bomb in
			    // play and explosions allowed by the tutorial.
			    if(onBeam && BombClass.allBombs.length > 1 && Tutorial.canExplode == true ) {
			        (AMInputElementBase.inputManager as InGameMenu).boomButton.Enable();
			    } else {
			        (AMInputElementBase.inputManager as InGameMenu).boomButton.Disable();
			    }
			
			}
        }
        
        return result;
    }
    
    /// <summary>
    /// Ends any drag with a release at the origin, on both pause and resume, so no bomb stays
    /// attached to a finger.
    /// </summary>
    public virtual void OnApplicationPause(bool pause) {
        if(_moving)
            Release(0, Vector2.zero, Vector2.zero);
    }

    public override void Release(int fingerId, Vector2 position, Vector2 previousPosition) {
        
        if(_moving) {

            zoom.gameObject.SetActiveRecursively(false);
            BeamClass.UnhideAll();
            
            _moving = false;
            // Off a beam the bomb returns; on a beam it stays, and the icon fades in from
            // transparent if bombs of this type remain, or stays hidden with no animation if none
            // remain.
            _moveBack = !_bomb.IsOnBeam();
            _time = 1;
			int bombIndex = -1;
            if(!_moveBack) {
                icon.transform.localPosition = Vector3.zero;
                
                if(BombClass.GetCount(bombType) > 0) {
                    icon.SetColor(Color.clear);
                    icon.renderer.enabled = true;
                } else {
                    icon.SetColor(icon.baseColor);
                    icon.renderer.enabled = false;
                    _time = 0;
                }
                (AMInputElementBase.inputManager as InGameMenu).SetTarget(_bomb.GetBeam().transform);
				// Keeps the beam index for the tutorial, then drops the reference; after a return
				// bombIndex stays -1.
				bombIndex = _bomb.GetBeam().index;
				_bomb = null;
            } else {
                // Start offset for the slide home, which Update scales toward zero.
                _moveBackPos = icon.transform.localPosition;
                (AMInputElementBase.inputManager as InGameMenu).SetTarget(null);
            }
			
			Tutorial.StopSetupBomb(bombIndex);
			// A returning bomb needs one more bomb in play than a placed one; its object is only
			// destroyed later, in Update.
			if((_moveBack && BombClass.allBombs.length > 1) || !_moveBack && BombClass.allBombs.length >= 1) {
			    
			    if( Tutorial.canExplode == true ) {
			    (AMInputElementBase.inputManager as InGameMenu).boomButton.Enable();                        
                }
            }
        } else if(BombClass.GetCount(bombType) > 0) {
            Click();
        }
        Reset();
    }
    
    public override bool ClickEsc() {
        return true;
    }
    
    /// <summary>
    /// Ends any running animation at once: a returning bomb is destroyed immediately and the icon
    /// snapped home, or a fade-in jumps to full colour.
    /// </summary>
    public virtual void ResetMoveBack() {
    
        if(!(_time <= 0)) {
        
            if(_moveBack) {
            
                icon.transform.localPosition = Vector3.zero;
            
                GameObject.DestroyImmediate(_bomb.gameObject);
            } else
                icon.SetColor(icon.baseColor);
            
            _time = 0;
        }
        
        
    }
    
    public virtual void Update() {
    
        if(!(_time <= 0)) {
        
            // _time drops by deltaTime/BOMB_BACK_TIME, so each animation lasts BOMB_BACK_TIME
            // seconds.
            _time = Mathf.Max(0, _time - Time.deltaTime/CONST.BOMB_BACK_TIME);
            
            
            if(_moveBack) {
                // Cubic easing: at _time 0.5 the icon is one eighth of its drop offset away, so it
                // moves fastest at first and settles gently.
                icon.transform.localPosition = _moveBackPos*_time*_time*_time;
                if(!(_time > 0) && _bomb != null)
                    GameObject.Destroy(_bomb.gameObject);
            } else {
                var color = icon.baseColor;
                // Alpha rises linearly: at _time 0.25 the icon shows 75% of its base alpha.
                color.a *= (1f - _time);
                icon.SetColor(color);
            }
        }
    }
    
    /// <summary>
    /// Hands an existing bomb to this button as if it were dragged from here: cancels any pending
    /// return, latches the finger, and marks the drag active so Move does not create another bomb.
    /// </summary>
    public virtual void StartMove(BombClass bomb, int fingerId, Vector2 position) {
    
        
        if(!(_time <= 0) && _moveBack) {
        
            GameObject.Destroy(_bomb.gameObject);
            _time = 0;
            icon.SetColor(icon.baseColor);
        }
        
        _bomb = bomb;
        _latchedFingerID = fingerId;
        _over = false;
        _moving = true;
        
        icon.transform.localPosition = AMInputManager.ScreenToWorld(position - icon.center);
        icon.renderer.enabled = false;
        
        BeamClass.HideUnsuitable(bomb.GetBeam());
    }
    
    /// <summary>
    /// Walks the whole hierarchy depth-first and toggles every renderer it finds.
    /// </summary>
    static private void SetRendererEnabledRecursively(Transform transform, bool value) {
    
        if(transform.renderer)
            transform.renderer.enabled = value;
            
        foreach(Transform t in transform)
            SetRendererEnabledRecursively(t, value);
    }
    
    public virtual void HideUnused() {
        
        // With no bombs left, the button and its hint are hidden and the hint gets no action.
        SetRendererEnabledRecursively(this.transform, BombClass.GetCount(bombType) > 0);
        SetRendererEnabledRecursively(hintButton.transform, BombClass.GetCount(bombType) > 0);
        
        hintButton.action = BombClass.GetCount(bombType) > 0 ? 
            new IN_GAME_BUTTON_ACTION[3] { IN_GAME_BUTTON_ACTION.HINT_BOMB_1, IN_GAME_BUTTON_ACTION.HINT_BOMB_2, IN_GAME_BUTTON_ACTION.HINT_BOMB_3 }[(int)bombType]
            : IN_GAME_BUTTON_ACTION.NONE;
        
    }
    
}
