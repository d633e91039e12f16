using UnityEngine;

/// <summary>
/// Four touch states: DEFAULT, waiting for the first or second finger, and camera rotation.
/// </summary>
[System.Serializable]
public enum TOUCH_STATE
{
    DEFAULT = 0,
    WAIT_FOR_FIRST_FINGER,
    WAIT_FOR_SECOND_FINGER,
    WAIT_FOR_ROTATE_CAMERA
}
