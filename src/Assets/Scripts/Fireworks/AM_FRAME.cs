/*
 * Four frame directions, numbered explicitly from UP at 0 to RIGHT at 3.
 */
using UnityEngine;

[System.Serializable]
public enum AM_FRAME
{
	UP 		= 0,
	DOWN 	= 1,
	LEFT 	= 2,
	RIGHT 	= 3
}
