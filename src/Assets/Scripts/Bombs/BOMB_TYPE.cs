/*
 * Serializable enum of five bomb kinds, with NORMAL at zero.
 */
using UnityEngine;

[System.Serializable]
public enum BOMB_TYPE
{
	NORMAL = 0,
	DOUBLE,
	VACUUM,
	DEEP,
	NUCLEAR
}
