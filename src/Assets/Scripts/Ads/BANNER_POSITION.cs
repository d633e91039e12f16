/*
 * Serializable enum of three banner positions, LEFT, MIDDLE and RIGHT, numbered from zero.
 */
using UnityEngine;

[System.Serializable]
public enum BANNER_POSITION
{
	LEFT = 0,
	MIDDLE,
	RIGHT
}
