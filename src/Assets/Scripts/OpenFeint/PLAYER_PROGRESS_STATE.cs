using UnityEngine;

/// <summary>
/// Player progress states; the numbering skips 1, so WAIT is 2 and UPLOAD_BLOB is 6.
/// </summary>
[System.Serializable]
public enum PLAYER_PROGRESS_STATE
{
    OFFLINE = 0,
    WAIT = 2,
    DOWNLOAD_BLOB,
    SUBMIT_HIGHT_SCORE,
    UNLOCK_ACHIEVEMENT,
    UPLOAD_BLOB
}
