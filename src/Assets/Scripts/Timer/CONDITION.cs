using UnityEngine;

/// <summary>
/// Five conditions: NONE at zero, then green zone, red zone, height and all bombs.
/// </summary>
[System.Serializable]
public enum CONDITION
{
	NONE = 0,
	GREEN_ZONE,
	RED_ZONE,
	HEIGHT,
	ALL_BOMBS
}
