/*
 * An in-game button whose constructor presets the skip level action.
 */
using System;
using UnityEngine;

[Serializable]
public class SkipButton : InGameButton {

    public SkipButton() {
    
        action = IN_GAME_BUTTON_ACTION.SKIP_LEVEL;
    }
    
}
