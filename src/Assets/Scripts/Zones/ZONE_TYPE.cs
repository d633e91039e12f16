using UnityEngine;

/// <summary>
/// Two zone colours: RED at zero and GREEN at one.
/// </summary>
[System.Serializable]
public enum ZONE_TYPE
{
 	RED = 0,
    GREEN
}
