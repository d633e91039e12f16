/*
 * Runs the shop screen. It shows the super bomb and coin balances and turns button clicks into
 * super bomb buys, coin and upgrade purchases, menu switches or scene loads. A coin or upgrade
 * purchase goes through BuyItem, which remembers the item and starts a deferred purchase whose
 * outcome comes back through BuyCallback. That callback credits the item, retries any super bomb
 * that failed for lack of coins, and starts GoBack, which moves to backMenu after a one-second
 * pause. The static flags let other code ask for the upgrade menu on open, or for a return to the
 * game scene on resume.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShopMenu : AMInputManager
{
	[NonSerialized]
	public static bool openLevels;

	/// <summary>
	/// Read only by the RESUME action, which clears it and loads the game scene instead of the main
	/// one.
	/// </summary>
	[NonSerialized]
	public static bool returnToGame;

	public AMFont[] bombText;

	public AMFont[] coinText;

	public AMFont[] upgradeText;

	public AMFont[] upgradeTexts;

	public AMFont[] upgradeButtonText;

	public AMInputElementGuiTexture3X1[] tabBack;

	public AMFont needText;

	public ShopButton[] coinScreenButtons;

	public AMMenu[] coinScreenMenus;

	public AMMenu loading;

	public AMFont superBombCount;

	public AMFont demolitionCoinCount;

	public AMFont waitText;

	public GameObject camomile;

	/// <summary>
	/// Indexed 0 to 2 by ClickButton. Index 0 is for the need actions, 1 for COIN_1 to COIN_4 and 2
	/// for COIN_5 and COIN_6, so it needs at least three entries.
	/// </summary>
	public AMMenu[] backMenuList;

	/// <summary>
	/// Menu that GoBack shows once a purchase finishes. When it is null, GoBack falls back to the
	/// UPGRADE_NO action.
	/// </summary>
	public AMMenu backMenu;

	/// <summary>
	/// Checked once in Awake, which clears it and opens upgradeMenu straight away.
	/// </summary>
	[NonSerialized]
	public static bool openUpgrade;

	public AMMenu upgradeMenu;

	public AMMenu backMenuUpgrade;

	/// <summary>
	/// Item of the purchase in flight. The callback only carries a success flag, so BuyCallback
	/// reads this to know what to credit.
	/// </summary>
	private DM3D_ITEM _item;

	/// <summary>
	/// Index 0 to 3 of a super bomb whose purchase failed, or -1 when none is pending. A successful
	/// coin purchase retries that bomb.
	/// </summary>
	private int _mustBuyBomb;

	public ShopMenu()
	{
		_mustBuyBomb = -1;
	}
	/// <summary>
	/// Runs for the listed build versions, or once the upgrade has been bought. It removes the
	/// parent object of each upgrade label and widens each tab background to 512.
	/// </summary>
	private void RemoveUpgrade()
	{
		if (PlayerProgressDM3D.version == GAME_VERSION.iPhonePaid || PlayerProgressDM3D.version == GAME_VERSION.iPadPaid || PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonPaid || PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonFree || PlayerProgressDM3D.version == GAME_VERSION.AndroidGetJar || PlayerProgressDM3D.version == GAME_VERSION.MacOSPaid || PlayerProgressDM3D.version == GAME_VERSION.Windows || DM3D_Purchase.WasUpgrade())
		{
			foreach (AMFont upgradeLabel in upgradeText)
			{
				// Unity's equality makes destroyed objects compare equal to null, so a later call
				// from GoBack skips labels already removed.
				if (upgradeLabel != null)
				{
					UnityEngine.Object.Destroy(upgradeLabel.transform.parent.gameObject);
				}
			}
			foreach (AMInputElementGuiTexture3X1 tab in tabBack)
			{
				tab.SetSizeX(512);
			}
		}
	}
	public override void Awake()
	{
		MobclixAdapter.Hide(true);
		PlayerProgressDM3D.AddPlayerProgressDM3D();
		base.Awake();
		RemoveUpgrade();
		// Only on these versions are the first two coin screen buttons linked to their coin screen
		// menus, so both arrays need at least two entries.
		if (PlayerProgressDM3D.version == GAME_VERSION.iPhonePaid || PlayerProgressDM3D.version == GAME_VERSION.iPadPaid || PlayerProgressDM3D.version == GAME_VERSION.iPhoneFree || PlayerProgressDM3D.version == GAME_VERSION.iPadFree || PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonPaid || PlayerProgressDM3D.version == GAME_VERSION.AndroidAmazonFree || PlayerProgressDM3D.version == GAME_VERSION.AndroidGetJar || PlayerProgressDM3D.version == GAME_VERSION.MacOSPaid || PlayerProgressDM3D.version == GAME_VERSION.MacOSFree || PlayerProgressDM3D.version == GAME_VERSION.Windows)
		{
			byte b = 0;
			while (b < 2)
			{
				coinScreenButtons[b].activeMenu = coinScreenMenus[b];
				b = (byte)(b + 1);
			}
		}
		SoundMusic.PlayMenuMusic();
		SetValues();
		foreach (AMFont bombLabel in bombText)
		{
			bombLabel.SetText(Localization.GetText(TEXT_ID.PURCHASE_BOMB));
		}
		foreach (AMFont coinLabel in coinText)
		{
			coinLabel.SetText(Localization.GetText(TEXT_ID.PURCHASE_COIN));
		}
		foreach (AMFont upgradeLabel in upgradeText)
		{
			if (upgradeLabel != null)
			{
				upgradeLabel.SetText(Localization.GetText(TEXT_ID.PURCHASE_UPGRADE));
			}
		}
		// The localized upgrade text holds one line per label, split on newline. It must yield at
		// least six lines, and upgradeTexts needs six entries.
		string[] upgradeLines = Localization.GetText(TEXT_ID.PURCHASE_UPGRADE_TEXT).Split(new char[]
		{
			"\n"[0]
		});
		for (int i = 0; i < 6; i++)
		{
			upgradeTexts[i].SetText(upgradeLines[i]);
		}
		upgradeButtonText[0].SetText(Localization.GetText(TEXT_ID.PURCHASE_UPGRADE_YES));
		if (openUpgrade)
		{
			openUpgrade = false;
			ActivateMenu(upgradeMenu);
		}
		needText.SetText(Localization.GetText(TEXT_ID.PURCHASE_NEED_COINS));
	}
	/// <summary>
	/// Pads the balances to a fixed width: 7 bombs show as "007" and 1234 coins as "01234". From
	/// 1000 bombs or 100000 coins the text becomes "1K+" or "100K+".
	/// </summary>
	private void SetValues()
	{
		superBombCount.SetText((DM3D_Purchase.superBombCount < 1000) ? DM3D_Purchase.superBombCount.ToString("000") : "1K+");
		demolitionCoinCount.SetText((DM3D_Purchase.demolitionCoinCount < 100000) ? DM3D_Purchase.demolitionCoinCount.ToString("00000") : "100K+");
	}
	/// <summary>
	/// Returns true for most actions. It returns false after a bomb purchase that went through, and
	/// for the early exits (COIN_FREE, UPGRADE, and UPGRADE_NO with a back menu), which also skip
	/// the balance refresh.
	/// </summary>
	public virtual bool ClickButton(SHOP_BUTTON_ACTION action)
	{
		Debug.Log(action);
		if (SoundMusic.IsOnSound())
		{
			audio.Play();
		}
		bool result = true;
		switch (action)
		{
			case SHOP_BUTTON_ACTION.NONE:
				break;
			// The purchase result is inverted, so result is true when the bomb could not be
			// bought. The index is then kept so the bomb is bought once coins arrive.
			case SHOP_BUTTON_ACTION.BOMB_1:
				result = !DM3D_Purchase.PurchaseSuperBomb(0);
				if (result)
				{
					_mustBuyBomb = 0;
				}
				break;
			case SHOP_BUTTON_ACTION.BOMB_2:
				result = !DM3D_Purchase.PurchaseSuperBomb(1);
				if (result)
				{
					_mustBuyBomb = 1;
				}
				break;
			case SHOP_BUTTON_ACTION.BOMB_3:
				result = !DM3D_Purchase.PurchaseSuperBomb(2);
				if (result)
				{
					_mustBuyBomb = 2;
				}
				break;
			case SHOP_BUTTON_ACTION.BOMB_4:
				result = !DM3D_Purchase.PurchaseSuperBomb(3);
				if (result)
				{
					_mustBuyBomb = 3;
				}
				break;
			case SHOP_BUTTON_ACTION.CLOSE_NEED:
				_mustBuyBomb = -1;
				break;
			// Buys the same packs as COIN_1 to COIN_4, but returns to the first back menu.
			case SHOP_BUTTON_ACTION.NEED_1:
				BuyItem(DM3D_ITEM.BCOINS1);
				backMenu = backMenuList[0];
				break;
			case SHOP_BUTTON_ACTION.NEED_2:
				BuyItem(DM3D_ITEM.BCOINS2);
				backMenu = backMenuList[0];
				break;
			case SHOP_BUTTON_ACTION.NEED_3:
				BuyItem(DM3D_ITEM.BCOINS3);
				backMenu = backMenuList[0];
				break;
			case SHOP_BUTTON_ACTION.NEED_4:
				BuyItem(DM3D_ITEM.BCOINS4);
				backMenu = backMenuList[0];
				break;
			case SHOP_BUTTON_ACTION.COIN_1:
				BuyItem(DM3D_ITEM.BCOINS1);
				backMenu = backMenuList[1];
				break;
			case SHOP_BUTTON_ACTION.COIN_2:
				BuyItem(DM3D_ITEM.BCOINS2);
				backMenu = backMenuList[1];
				break;
			case SHOP_BUTTON_ACTION.COIN_3:
				BuyItem(DM3D_ITEM.BCOINS3);
				backMenu = backMenuList[1];
				break;
			case SHOP_BUTTON_ACTION.COIN_4:
				BuyItem(DM3D_ITEM.BCOINS4);
				backMenu = backMenuList[1];
				break;
			case SHOP_BUTTON_ACTION.COIN_5:
				BuyItem(DM3D_ITEM.BCOINS5);
				backMenu = backMenuList[2];
				break;
			case SHOP_BUTTON_ACTION.COIN_6:
				BuyItem(DM3D_ITEM.BCOINS6);
				backMenu = backMenuList[2];
				break;
			case SHOP_BUTTON_ACTION.COIN_FREE:
				TapjoyManager.ShowOffers();
				return false;
			case SHOP_BUTTON_ACTION.UPGRADE:
				ActivateMenu(upgradeMenu);
				return false;
			// With no upgrade back menu, declining leaves the shop through the loading menu and
			// the main scene.
			case SHOP_BUTTON_ACTION.UPGRADE_NO:
				if (backMenuUpgrade)
				{
					ActivateMenu(backMenuUpgrade);
					return false;
				}
				ActivateMenu(loading);
				Application.LoadLevelAsync("01_main_env");
				break;
			// backMenuUpgrade may be null, in which case GoBack ends in UPGRADE_NO and loads the
			// main scene.
			case SHOP_BUTTON_ACTION.UPGRADE_YES:
				BuyItem(DM3D_ITEM.GAME_UPGRADE);
				backMenu = backMenuUpgrade;
				Flurry.LogEvent("Upgrade_shop_click");
				break;
			case SHOP_BUTTON_ACTION.RESUME:
				ActivateMenu(loading);
				if (returnToGame)
				{
					returnToGame = false;
					Application.LoadLevelAsync("02_game");
				}
				else
				{
					Application.LoadLevelAsync("01_main_env");
				}
				break;
			// A restore goes through the same callback as a purchase. _item is set to the upgrade,
			// so a successful restore credits it.
			case SHOP_BUTTON_ACTION.UPGRADE_RESTORE:
				backMenu = backMenuUpgrade;
				_item = DM3D_ITEM.GAME_UPGRADE;
				waitText.SetText(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING));
				if (DM3D_Purchase.Restore(new AM_Purchase.DeferredResultDelegate(BuyCallback)) != AM_BUY_ERROR.NO_ERROR)
				{
					BuyCallback(false);
				}
				break;
		}
		// Refreshes the balances right after the action, so a super bomb bought with coins shows
		// at once. Deferred purchases refresh again in BuyCallback.
		SetValues();
		return result;
	}
	/// <summary>
	/// Only one purchase is tracked at a time: starting another before the callback overwrites
	/// _item.
	/// </summary>
	private void BuyItem(DM3D_ITEM item)
	{
		_item = item;
		waitText.SetText(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING));
		// If the purchase cannot start, BuyCallback(false) runs at once, so the failure text and
		// the return to backMenu happen as for any failed purchase.
		if (DM3D_Purchase.BuyItem(item, new AM_Purchase.DeferredResultDelegate(BuyCallback)) != AM_BUY_ERROR.NO_ERROR)
		{
			BuyCallback(false);
		}
	}
	private void BuyCallback(bool success)
	{
		waitText.SetText((!success) ? Localization.GetText(TEXT_ID.PURCHASE_FAIL) : Localization.GetText(TEXT_ID.PURCHASE_OK));
		if (success)
		{
			// Only the first four coin packs log an event. The suffix tells whether a super bomb
			// was waiting on the coins (popup) or not (shop).
			switch (_item)
			{
				case DM3D_ITEM.BCOINS1:
					Flurry.LogEvent((_mustBuyBomb < 0) ? "Buy_500с_shop" : "Buy_500с_popup");
					break;
				case DM3D_ITEM.BCOINS2:
					Flurry.LogEvent((_mustBuyBomb < 0) ? "Buy_1800с_shop" : "Buy_1800с_popup");
					break;
				case DM3D_ITEM.BCOINS3:
					Flurry.LogEvent((_mustBuyBomb < 0) ? "Buy_3500с_shop" : "Buy_3500с_popup");
					break;
				case DM3D_ITEM.BCOINS4:
					Flurry.LogEvent((_mustBuyBomb < 0) ? "Buy_8kс_shop" : "Buy_8kс_popup");
					break;
			}
			// The item is credited before the pending bomb is retried, so the new coins are there
			// for it. On failure the pending index stays until CLOSE_NEED clears it.
			DM3D_Purchase.ItemWasPurchase(_item);
			if (_mustBuyBomb >= 0)
			{
				DM3D_Purchase.PurchaseSuperBomb(_mustBuyBomb);
				_mustBuyBomb = -1;
			}
			SetValues();
		}
		camomile.active = false;
		StartCoroutine(GoBack());
	}
	/// <summary>
	/// Runs RemoveUpgrade first so a just-bought upgrade hides its labels. It then waits one second
	/// so the result text stays visible before the menu changes.
	/// </summary>
	private IEnumerator GoBack()
	{
		RemoveUpgrade();
		yield return new WaitForSeconds(1f);
		if (backMenu != null)
		{
			ActivateMenu(backMenu);
		}
		else
		{
			// This path goes through ClickButton, so the click sound plays again.
			ClickButton(SHOP_BUTTON_ACTION.UPGRADE_NO);
		}
	}
	/// <summary>
	/// Every menu switch also calls TapjoyDM3D.StartSpend, including the switches this class makes
	/// itself.
	/// </summary>
	public override void ActivateMenu(AMMenu activeMenu)
	{
		base.ActivateMenu(activeMenu);
		TapjoyDM3D.StartSpend();
	}
	/// <summary>
	/// StartSpend is called again only on resume; pausing adds nothing here.
	/// </summary>
	public override void OnApplicationPause(bool pause)
	{
		base.OnApplicationPause(pause);
		if (!pause)
		{
			TapjoyDM3D.StartSpend();
		}
	}
}
