/*
 * Reports the button's click to the in-game menu as its action, and the base click runs only if
 * the menu accepts it.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameButton : AMButton {

    public IN_GAME_BUTTON_ACTION action     = IN_GAME_BUTTON_ACTION.NONE;
    
    protected override void Click() {
    
        if((AMInputElementBase.inputManager as InGameMenu).ClickButton(action))
            base.Click();
    }
    
}
