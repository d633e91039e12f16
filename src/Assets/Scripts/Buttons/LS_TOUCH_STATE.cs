using UnityEngine;

/// <summary>
/// Four touch states: DEFAULT at zero, waiting for down, waiting for up, and SLIDE.
/// </summary>
[System.Serializable]
public enum LS_TOUCH_STATE
{
    DEFAULT = 0,
    WAIT_FOR_DOWN,
    WAIT_FOR_UP,
    SLIDE
}
