using UnityEngine;

/// <summary>
/// Star counts: LOCKED at zero, then SKIP, ONE, TWO, THREE and SUPER.
/// </summary>
[System.Serializable]
public enum STAR_COUNT
{
    LOCKED = 0,
	SKIP,
	ONE,
	TWO,
	THREE,
	SUPER
}
