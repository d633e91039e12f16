/*
 * The level select menu's ClickButton decides first; the normal button click runs only when it
 * returns true.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelectButton : AMButton {

    public LEVEL_SELECT_ACTION action     = LEVEL_SELECT_ACTION.NONE;
    
    protected override void Click() {
    
        if((AMInputElementBase.inputManager as LevelSelectMenu).ClickButton(action))
            base.Click();
    }
    
}
