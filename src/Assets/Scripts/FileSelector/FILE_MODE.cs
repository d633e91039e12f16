using UnityEngine;

/// <summary>
/// File modes from DEFAULT at zero; TOTAL equals the count of the entries before it.
/// </summary>
[System.Serializable]
public enum FILE_MODE
{
	DEFAULT = 0,
	CAMERA,
	BOMBS,
	HEIGHT,
	BEAMS,
	ZONES,
	ZONES_COUNT,
	ZONE_OBJ,
	PILES,
	DECOR,
	POINTS,
	TOTAL
}
