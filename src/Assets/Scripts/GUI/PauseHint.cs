/*
 * Shows a localized hint text. Enabling shows the general hint, and ActivateHint(n) shows HINT +
 * n, so 2 gives HINT + 2, while 9 and above give the all-bombs hint. Without a text nothing is
 * shown.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseHint : MonoBehaviour {

    public AMFont text;
    
    public virtual void OnEnable() {
    
        ShowText(TEXT_ID.HINT);
    }
    
    public virtual void ActivateHint(int number) {
    
        ShowText(number < 9 ? (TEXT_ID)((int)TEXT_ID.HINT + number) : TEXT_ID.HINT_ALL_BOMB);
    }
    
    private void ShowText(TEXT_ID id) {
    
        if(text == null)
            return;
        text.text = Localization.GetText(id);
        text.SetText(text.text);
    }
    
}
