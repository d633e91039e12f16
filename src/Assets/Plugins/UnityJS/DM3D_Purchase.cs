/*
 * Keeps the player's coin and super bomb balances in PlayerPrefs under the dm3d_ prefix and spends
 * coins on super bomb packs. BuyItem and Restore start a store request through AM_Purchase, and
 * ItemWasPurchase turns a paid item into coins, bombs or location unlocks.
 */
using UnityEngine;

[System.Serializable]
public class DM3D_Purchase
{
	[System.NonSerialized]
	private static int[] COIN_PACKS = new int[] { 500, 1800, 3500, 8000, 20000, 50000 };

	[System.NonSerialized]
	private static int[] SUPER_BOMB_PACKS = new int[] { 1, 5, 10, 25 };

	[System.NonSerialized]
	private static int[] SUPER_BOMB_PRICES = new int[] { 300, 1250, 2250, 5000 };

	public static int superBombCount
	{
		get { return AM_Code.GetInt(PlayerProgressDM3D._PREFIX + "super_bombs", 0); }
		private set { AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "super_bombs", value); }
	}

	public static int demolitionCoinCount
	{
		get { return AM_Code.GetInt(PlayerProgressDM3D._PREFIX + "coins", 0); }
		private set { AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "coins", value); }
	}

	public static bool WasUpgrade()
	{
		return AM_Code.GetInt(PlayerProgressDM3D._PREFIX + "upgrade", 0) != 0;
	}

	public static bool UseAerobomb()
	{
		if (superBombCount <= 0)
		{
			return false;
		}
		superBombCount = superBombCount - 1;
		return true;
	}

	public static bool PurchaseSuperBomb(int pack)
	{
		// The pack index is shared by the price and size tables. Pack 1 costs 1250 coins and gives
		// 5 bombs; an index outside 0 to 3 throws.
		if (demolitionCoinCount < SUPER_BOMB_PRICES[pack])
		{
			return false;
		}
		demolitionCoinCount = demolitionCoinCount - SUPER_BOMB_PRICES[pack];
		superBombCount = superBombCount + SUPER_BOMB_PACKS[pack];
		return true;
	}

	internal static void AddCoins(int count)
	{
		demolitionCoinCount = demolitionCoinCount + count;
	}

	public static AM_BUY_ERROR BuyItem(DM3D_ITEM item, AM_Purchase.DeferredResultDelegate callback)
	{
		return AM_Purchase.Request(item.ToString().ToLower(), callback);
	}

	public static AM_BUY_ERROR Restore(AM_Purchase.DeferredResultDelegate callback)
	{
		// Restoring asks the store for the game upgrade product again.
		return AM_Purchase.Request(DM3D_ITEM.GAME_UPGRADE.ToString().ToLower(), callback);
	}

	public static void ItemWasPurchase(DM3D_ITEM item)
	{
		// BCOINS1 to BCOINS6 map by their value onto COIN_PACKS: BCOINS3 adds 3500 coins.
		if (item <= DM3D_ITEM.BCOINS6)
		{
			AddCoins(COIN_PACKS[(int)item]);
		}
		else if (item == DM3D_ITEM.GAME_UPGRADE)
		{
			// The upgrade is granted once only: 300 coins, one super bomb and both extra
			// locations.
			if (!WasUpgrade())
			{
				AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "upgrade", 1);
				AddCoins(300);
				superBombCount = superBombCount + 1;
				BuyLocation(1);
				BuyLocation(2);
			}
		}
		else
		{
			BuyLocation((item == DM3D_ITEM.FUNLAND) ? 1 : 2);
		}
	}

	private static void BuyLocation(int location)
	{
		// Writes -1, the value MustLocationUnlock looks for, and only when the location is not
		// already unlocked (1).
		if (!PlayerProgressDM3D.IsLocationUnlock(location))
		{
			AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "location_lock_" + location, -1);
		}
	}
}
