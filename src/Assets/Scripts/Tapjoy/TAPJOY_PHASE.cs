using UnityEngine;

/// <summary>
/// Five phases: NO at zero, then start and running phases for getting and spending points.
/// </summary>
[System.Serializable]
public enum TAPJOY_PHASE
{
    NO = 0,
    START_GET_POINTS,
    GET_POINTS,
    START_SPEND_POINTS,
    SPEND_POINTS
}
