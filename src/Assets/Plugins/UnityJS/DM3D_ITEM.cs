/*
 * Store products; BuyItem sends each member's name in lower case as the product id.
 */
using UnityEngine;

[System.Serializable]
public enum DM3D_ITEM
{
	BCOINS1 = 0,
	BCOINS2,
	BCOINS3,
	BCOINS4,
	BCOINS5,
	BCOINS6,
	GAME_UPGRADE,
	FUNLAND,
	DREAM_ISLAND
}
