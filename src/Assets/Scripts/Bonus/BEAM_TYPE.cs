/*
 * Serializable enum of four beam kinds, with WOOD at zero.
 */
using UnityEngine;

[System.Serializable]
public enum BEAM_TYPE
{
	WOOD 		 = 0,
	STEEL,
	UNBREAKABLE,
	TNT
}
