/*
 * Shows up to two level-goal conditions, each with icons, help buttons and result markers, and
 * each slot drives arrays of GUI elements that are updated together. Setup fills the two slots in
 * a fixed priority (green zones, red zones, height, all bombs) and hides the layout that does not
 * match the count. SetLose takes the outcome flags, colours each slot by whether its goal held,
 * and starts a two-second blink in Update. After the blink the check or cross marks appear.
 */
using System;
using UnityEngine;

[Serializable]
public class ConditionsMenu : MonoBehaviour {
    public int conditionsCount;
    
    public CONDITION firstCondition         = CONDITION.NONE;
    public CONDITION secondCondition        = CONDITION.NONE;

    public GameObject[] oneCondition;
    public GameObject[] twoCondition;
    
    public AMInputElementGuiMultiTexture1x1[] firstConditionIcon;
    public AMInputElementGuiMultiTexture1x1[] secondConditionIcon;
    
    public AMInputElementGuiTexture1x1[] firstConditionSucces;
    public AMInputElementGuiTexture1x1[] secondConditionSucces;
    
    public AMInputElementGuiMultiTexture1x1[] firstConditionCheck;
    public AMInputElementGuiMultiTexture1x1[] secondConditionCheck;

    public AMFont[] greenValue;

    public InGameButton[] firstConditionButton;
    public InGameButton[] secondConditionButton;

    /// <summary>
    /// Per-slot results from SetLose; Update reads them to choose red or green while blinking.
    /// </summary>
    private bool[] _condSuc                 = new bool[] { true, true };
    
    /// <summary>
    /// Remaining blink time in seconds; SetLose sets it to 2.
    /// </summary>
    private float _time                     = 0;
    
    /// <summary>
    /// All four colours have alpha 0.5, and Update's blend weights always sum to one, so blinking
    /// never changes alpha.
    /// </summary>
    private Color _colorGreen               = new Color(0.047f, 0.792f, 0.027f, 0.5f);
    private Color _colorRed                 = new Color(0.913f, 0.117f, 0.156f, 0.5f);
    private Color _colorCyan                = new Color(0.023f, 0.835f, 0.702f, 0.5f);
    private Color _colorWhite               = new Color(1f, 1f, 1f, 0.5f);
    
    public virtual void Setup(bool isRedZones, int requiredGreenZones, bool isHeight, bool allBombs) {
    
        conditionsCount     = 0;  
        firstCondition      = CONDITION.NONE;
        secondCondition     = CONDITION.NONE;
        
        // Green zones are checked first, so a green condition can only land in the first slot.
        if(requiredGreenZones > 0) {
        
            firstCondition  = CONDITION.GREEN_ZONE;
            ++conditionsCount;
            
            foreach(var text in greenValue)
                text.SetText(requiredGreenZones.ToString());
        }
                
        if(isRedZones) {
        
            // At most one condition comes before this one, so no overflow check is needed here.
            if(conditionsCount == 0)
                firstCondition = CONDITION.RED_ZONE;
            else
                secondCondition = CONDITION.RED_ZONE;
            
            ++conditionsCount;
        }
                
        if(isHeight) {
            
            if(conditionsCount == 0)
                firstCondition = CONDITION.HEIGHT;
            else if (conditionsCount == 1)
                secondCondition = CONDITION.HEIGHT;
            else
                Debug.LogError("LEVEL ERROR: TOO MUCH CONTITIONS!!!");
                            
            // A third or fourth condition is logged but still counted, so conditionsCount can
            // reach 3 or 4; at those counts HideUnused hides neither layout.
            ++conditionsCount;
        }
                
        if(allBombs) {
            
            if(conditionsCount == 0)
                firstCondition = CONDITION.ALL_BOMBS;
            else if (conditionsCount == 1)
                secondCondition = CONDITION.ALL_BOMBS;
            else
                Debug.LogError("LEVEL ERROR: TOO MUCH CONTITIONS!!!");
                            
            ++conditionsCount;
        }
        
        if(conditionsCount > 0) {
            // The icon frame is the CONDITION value minus one; the second slot is set only when it
            // is in use.
            foreach(var icon in firstConditionIcon)
                icon.SetIndex((int)firstCondition - 1);
        }
        
        if(conditionsCount > 1) {
            foreach(var icon in secondConditionIcon)
                icon.SetIndex((int)secondCondition - 1);
        }
        
        
        var action=0;
        foreach(var button in firstConditionButton) {
        
            // The action is CONDITION_GREEN_ZONE shifted by the condition value minus one, so it
            // depends on both enums listing the conditions in the same order; buttons of an unused
            // slot get an action computed from NONE.
            action = (int)firstCondition;
            action += (int)IN_GAME_BUTTON_ACTION.CONDITION_GREEN_ZONE;
        
            button.action = (IN_GAME_BUTTON_ACTION)(action - 1);
        }
       
        foreach(var button in secondConditionButton) {
        
            action = (int)secondCondition;
            action += (int)IN_GAME_BUTTON_ACTION.CONDITION_GREEN_ZONE;
        
            button.action = (IN_GAME_BUTTON_ACTION)(action - 1);
        }
        
        HideUnused();
    }
    
    public virtual void HideUnused() {
    
        // One condition keeps only the single-condition layout, two keep only the double layout,
        // and none hides both.
        if(conditionsCount == 1) {
            foreach(var obj in twoCondition)
                obj.SetActiveRecursively(false);
        }
                
        if(conditionsCount == 2) {
            foreach(var obj in oneCondition)
                obj.SetActiveRecursively(false);
        }
        
        
        if(conditionsCount <= 0) {
            foreach(var obj in twoCondition)
                obj.SetActiveRecursively(false);
            foreach(var obj in oneCondition)
                obj.SetActiveRecursively(false);
        }
        
        // The required-count text applies only when the first slot is the green-zone goal.
        if(firstCondition != CONDITION.GREEN_ZONE)
            foreach(var text in greenValue)
                text.gameObject.SetActiveRecursively(false);
        
    }
    
    public virtual void SetLose(bool greenZonesOk, bool redZonesOk, bool heightOk, bool bombsOk) {
        
        var firstConditionOk = true;
        
        // A slot left as NONE matches no case and counts as met.
        switch(firstCondition) {
        
            case CONDITION.GREEN_ZONE:
                firstConditionOk &= greenZonesOk;
                break;
                
            case CONDITION.RED_ZONE:
                firstConditionOk &= redZonesOk;
                break;
            
            case CONDITION.HEIGHT:
                firstConditionOk &= heightOk;
                break;
                
            case CONDITION.ALL_BOMBS:
                firstConditionOk &= bombsOk;
                break;
        }
        
        foreach(var image in firstConditionSucces) {
            image.SetColor(!firstConditionOk ? _colorRed : _colorGreen);
            // baseColor also takes the result colour, while Update overwrites the displayed colour
            // during the blink.
            image.baseColor = !firstConditionOk ? _colorRed : _colorGreen;
        }
        
        foreach(var image in firstConditionCheck) {
            // Marks are prepared now (frame 0 met, frame 1 failed) but stay hidden until the blink
            // ends.
            image.renderer.enabled = false;
            image.SetIndex(firstConditionOk ? 0 : 1);
        }
        
        _condSuc[0] = firstConditionOk;
        
        var secondConditionOk = true;
        
        switch(secondCondition) {
        
            case CONDITION.GREEN_ZONE:
                secondConditionOk &= greenZonesOk;
                break;
                
            case CONDITION.RED_ZONE:
                secondConditionOk &= redZonesOk;
                break;
                
            case CONDITION.HEIGHT:
                secondConditionOk &= heightOk;
                break;
                
            case CONDITION.ALL_BOMBS:
                secondConditionOk &= bombsOk;
                break;
        }
        
        foreach(var image in secondConditionSucces) {
            image.SetColor(!secondConditionOk ? _colorRed : _colorGreen);
            image.baseColor = !secondConditionOk ? _colorRed : _colorGreen;
        }
        
        foreach(var image in secondConditionCheck) {
            image.renderer.enabled = false;
            image.SetIndex(secondConditionOk ? 0 : 1);
        }
        
        _condSuc[1] = secondConditionOk;
        
        _time = 2;
        
    }
    
    public virtual void Update() {
    
        if(_time <= 0)
            return;
        
        _time -= Time.deltaTime;

        // k = -cos(3πt) swings between -1 and 1 three times over the two seconds: at t = 2 k is -1
        // (cyan), near t = 1.83 k is 0 (white), and at t = 5/3 k is 1 (green or red).
        var k = -Mathf.Cos(_time*Mathf.PI*3f);
        
        // Negative k blends cyan with white; positive k blends the result colour with white.
        var colGreen    = k <= 0 ? _colorCyan*(-k) + (1 + k)*_colorWhite : _colorGreen*k +(1-k)*_colorWhite;
        var colRed      = k <= 0 ? _colorCyan*(-k) + (1 + k)*_colorWhite : _colorRed*k +(1-k)*_colorWhite;
        
        foreach(var image in firstConditionSucces) {
            image.SetColor(!_condSuc[0] ? colRed : colGreen);
        }
        
        foreach(var image in secondConditionSucces) {
            image.SetColor(!_condSuc[1] ? colRed : colGreen);
        }
        
        // When the blink ends the marks appear and every result image settles on cyan, the colour
        // the cycle started from.
        if(_time <= 0) {
        
            foreach(var image in firstConditionCheck) {
                image.renderer.enabled = true;
            }
            
            foreach(var image in secondConditionCheck) {
                image.renderer.enabled = true;
            }
            
            foreach(var image in firstConditionSucces) {
                image.SetColor(_colorCyan);
            }
        
            foreach(var image in secondConditionSucces) {
                image.SetColor(_colorCyan);
            }
        }
        
        
    }
    
}
