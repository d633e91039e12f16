/*
 * Banner states: NO at zero, then hide and show for each of three positions.
 */
using UnityEngine;

[System.Serializable]
public enum BANNER_STATE
{
	NO = 0,
	HIDE_LEFT,
	HIDE_MIDDLE,
	HIDE_RIGHT,
	SHOW_LEFT,
	SHOW_MIDDLE,
	SHOW_RIGHT
}
