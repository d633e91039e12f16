/*
 * Serializable enum of three height plane kinds, with DEFAULT at zero.
 */
using UnityEngine;

[System.Serializable]
public enum HEIGHT_PLANE_TYPE
{
	DEFAULT = 0,
	GREEN,
	GOLD
}
