/*
 * Runs the level-select scene. On wake it chooses which sub-menu to open from two static flags and
 * the location-unlock state, localizes four labels, and then removes or moves platform-specific
 * objects according to PlayerProgressDM3D.version. Button presses arrive through ClickButton,
 * which changes location, starts a level, toggles sound or music, opens the shop, or begins a
 * location purchase. The setup and social panels share one pattern: ClickButton flips a direction
 * sign, Update moves a 0..1 value toward it each frame, and ActivateMenu collapses both again. A
 * purchase runs BuyItem, then BuyCallback, then the GoBack coroutine, which returns to the
 * location menu.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LevelSelectMenu : AMInputManager
{
    public AMMenu locationSelectMenu;
    public AMMenu levelSelectMenu;
    public AMMenu cupsMenu;
    public LevelSelectSlider slider;
    /// <summary>
    /// Static, so a value set before this scene loads is still seen by Awake. Awake clears both
    /// flags in either branch that acts on them; otherwise it leaves them unchanged.
    /// </summary>
    [NonSerialized]
    public static bool openLevels;
    [NonSerialized]
    public static bool openCups;
    public Camera cam;
    /// <summary>
    /// Awake writes entries 0 to 3, so the array needs at least four. Entry 3 gets its text and is
    /// then destroyed in some version cases.
    /// </summary>
    public AMFont[] textToLocalize;
    /// <summary>
    /// Indexed by fixed positions 0 to 10 in Awake. Entries 1 and 8 are tested against null later
    /// to learn whether the running version destroyed them.
    /// </summary>
    public GameObject[] platformGO;
    public LevelSelectButton startBtn;
    /// <summary>
    /// Two indicators. Entry 0 tracks sound and entry 1 tracks music, and each renderer is shown
    /// while its setting is off.
    /// </summary>
    public GameObject[] turnOff;
    public AMMenu loading;
    /// <summary>
    /// Needs at least two entries, because SetupUpdate clamps the first two positions separately.
    /// </summary>
    public Transform[] setupButtons;
    public AMInputElementGuiTexture1x3 setupBack;
    /// <summary>
    /// Open fraction of the setup panel, held in 0..1, where 0 is collapsed.
    /// </summary>
    private float _value;
    /// <summary>
    /// Direction of the setup animation: -1 collapses and +1 expands. ClickButton flips the sign
    /// and SetupUpdate applies it.
    /// </summary>
    private float _valueDir = -1f;
    public Transform[] socialButtons;
    public AMInputElementGuiTexture1x3 socialBack;
    /// <summary>
    /// Same role as _value, but for the social panel.
    /// </summary>
    private float _valueSocial;
    private float _valueSocialDir = -1f;
    /// <summary>
    /// Keeps the item from BuyItem so BuyCallback can record which item was bought.
    /// </summary>
    private DM3D_ITEM _item;
    public AMFont waitText;
    public GameObject camomile;

    public override void Awake()
    {
        LevelSelectButton button;
        // This runs before base.Awake. Every version except the one that keeps the original layout
        // moves the button at platformGO[10] to the origin.
        if (PlayerProgressDM3D.version != GAME_VERSION.AndroidMarket)
        {
            button = (LevelSelectButton)this.platformGO[10].GetComponent(typeof(LevelSelectButton));
            button.position = Vector2.zero;
        }
        MobclixAdapter.Hide(true);
        base.Awake();
        SoundMusic.PlayMenuMusic();
        // Jumping straight to levels needs both the flag and neither location 1 nor 2 still
        // waiting to be unlocked. If either must unlock, control falls to the openCups test and
        // then to the location menu.
        if (LevelSelectMenu.openLevels && (!PlayerProgressDM3D.MustLocationUnlock(1) && !PlayerProgressDM3D.MustLocationUnlock(2)))
        {
            this.ActivateMenu(this.levelSelectMenu);
            LevelSelectMenu.openLevels = false;
            LevelSelectMenu.openCups = false;
        }
        else if (LevelSelectMenu.openCups)
        {
            // Stores the current location under the cups_slider key before the cups menu opens.
            AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "cups_slider", PlayerProgressDM3D.GetCurrentLocation());
            this.ActivateMenu(this.cupsMenu);
            LevelSelectMenu.openLevels = false;
            LevelSelectMenu.openCups = false;
        }
        else if (PlayerProgressDM3D.MustLocationUnlock(1) || PlayerProgressDM3D.MustLocationUnlock(2))
        {
            this.ActivateMenu(this.locationSelectMenu);
        }
        // Syncs the sound and music off-indicators with the saved settings when the scene opens.
        this.SetSoundMusic();
        this.textToLocalize[0].SetText(Localization.GetText(TEXT_ID.START));
        this.textToLocalize[1].SetText(Localization.GetText(TEXT_ID.UPGRADE));
        this.textToLocalize[2].SetText(Localization.GetText(TEXT_ID.EXIT));
        this.textToLocalize[3].SetText(Localization.GetText(TEXT_ID.UPGRADE));
        Vector3 startPos;
        Vector2 startCenter;
        // Each case destroys its own set of platformGO entries. Paid cases and upgraded free cases
        // also remove entries 0 and 1, lower the start button to y -0.8 and raise its center by
        // 80. The two macOS cases remove entries 0 and 1 but leave the start button where it is.
        switch (PlayerProgressDM3D.version)
        {
            // Paid cases hide platformGO[7]'s own renderer and destroy the fourth label. Free
            // cases hide the renderer of platformGO[7]'s parent instead and keep the label.
            case GAME_VERSION.iPhonePaid:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                startPos = this.startBtn.transform.position;
                startPos.y = -0.8f;
                this.startBtn.transform.position = startPos;
                startCenter = this.startBtn.center;
                startCenter.y = startCenter.y + 80;
                this.startBtn.center = startCenter;
                UnityEngine.Object.Destroy(this.platformGO[2]);
                this.platformGO[7].renderer.enabled = false;
                UnityEngine.Object.Destroy(this.textToLocalize[3].gameObject);
                UnityEngine.Object.Destroy(this.platformGO[9]);
                break;
            case GAME_VERSION.iPhoneFree:
                if (DM3D_Purchase.WasUpgrade())
                {
                    UnityEngine.Object.Destroy(this.platformGO[0]);
                    UnityEngine.Object.Destroy(this.platformGO[1]);
                    startPos = this.startBtn.transform.position;
                    startPos.y = -0.8f;
                    this.startBtn.transform.position = startPos;
                    startCenter = this.startBtn.center;
                    startCenter.y = startCenter.y + 80;
                    this.startBtn.center = startCenter;
                }
                UnityEngine.Object.Destroy(this.platformGO[2]);
                this.platformGO[7].transform.parent.renderer.enabled = false;
                UnityEngine.Object.Destroy(this.platformGO[9]);
                break;
            case GAME_VERSION.iPadPaid:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                startPos = this.startBtn.transform.position;
                startPos.y = -0.8f;
                this.startBtn.transform.position = startPos;
                startCenter = this.startBtn.center;
                startCenter.y = startCenter.y + 80;
                this.startBtn.center = startCenter;
                UnityEngine.Object.Destroy(this.platformGO[2]);
                this.platformGO[7].renderer.enabled = false;
                UnityEngine.Object.Destroy(this.textToLocalize[3].gameObject);
                UnityEngine.Object.Destroy(this.platformGO[9]);
                break;
            case GAME_VERSION.iPadFree:
                if (DM3D_Purchase.WasUpgrade())
                {
                    UnityEngine.Object.Destroy(this.platformGO[0]);
                    UnityEngine.Object.Destroy(this.platformGO[1]);
                    startPos = this.startBtn.transform.position;
                    startPos.y = -0.8f;
                    this.startBtn.transform.position = startPos;
                    startCenter = this.startBtn.center;
                    startCenter.y = startCenter.y + 80;
                    this.startBtn.center = startCenter;
                }
                UnityEngine.Object.Destroy(this.platformGO[2]);
                this.platformGO[7].transform.parent.renderer.enabled = false;
                UnityEngine.Object.Destroy(this.platformGO[9]);
                break;
            // The macOS cases destroy entry 8 rather than entry 9, so Update skips the social
            // panel animation once the object is gone.
            case GAME_VERSION.MacOSPaid:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[6]);
                this.platformGO[7].renderer.enabled = false;
                UnityEngine.Object.Destroy(this.textToLocalize[3].gameObject);
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            case GAME_VERSION.MacOSFree:
                if (DM3D_Purchase.WasUpgrade())
                {
                    UnityEngine.Object.Destroy(this.platformGO[0]);
                    UnityEngine.Object.Destroy(this.platformGO[1]);
                }
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[6]);
                this.platformGO[7].transform.parent.renderer.enabled = false;
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            // Destroys entry 8 unconditionally, so the social panel is not animated. Entries 0 and
            // 1 and the start-button move depend only on a past upgrade.
            case GAME_VERSION.AndroidMarket:
                if (DM3D_Purchase.WasUpgrade())
                {
                    UnityEngine.Object.Destroy(this.platformGO[0]);
                    UnityEngine.Object.Destroy(this.platformGO[1]);
                    startPos = this.startBtn.transform.position;
                    startPos.y = -0.8f;
                    this.startBtn.transform.position = startPos;
                    startCenter = this.startBtn.center;
                    startCenter.y = startCenter.y + 80;
                    this.startBtn.center = startCenter;
                }
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            case GAME_VERSION.AndroidAmazonPaid:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                UnityEngine.Object.Destroy(this.platformGO[3]);
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            // Unlike the neighbouring cases, this one keeps platformGO[0] but still destroys entry
            // 1. That changes the route LOCATION_UNLOCK takes in ClickButton.
            case GAME_VERSION.AndroidAmazonFree:
                UnityEngine.Object.Destroy(this.platformGO[1]);
                UnityEngine.Object.Destroy(this.platformGO[3]);
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            case GAME_VERSION.AndroidGetJar:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                UnityEngine.Object.Destroy(this.platformGO[3]);
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[8]);
                break;
            // Keeps entries 8 and 9, so the social panel still animates here.
            case GAME_VERSION.Windows:
                UnityEngine.Object.Destroy(this.platformGO[0]);
                UnityEngine.Object.Destroy(this.platformGO[1]);
                UnityEngine.Object.Destroy(this.platformGO[3]);
                UnityEngine.Object.Destroy(this.platformGO[4]);
                UnityEngine.Object.Destroy(this.platformGO[5]);
                UnityEngine.Object.Destroy(this.platformGO[6]);
                break;
        }
    }

    /// <summary>
    /// Plays the click sound if sound is enabled, then dispatches on the action. Returns false only
    /// when an unlock is redirected to the shop, or when the slider shows a location with nothing
    /// to buy. Every other path returns true.
    /// </summary>
    public virtual bool ClickButton(LEVEL_SELECT_ACTION action)
    {
        var anon = this;
        Debug.Log(action);
        if (SoundMusic.IsOnSound())
        {
            this.audio.Play();
        }
        switch (action)
        {
            case LEVEL_SELECT_ACTION.NONE:
                break;
            
            case LEVEL_SELECT_ACTION.MAIN_MENU:
                // The camera is switched on for the main menu and off when the location or cups
                // views are chosen.
                this.cam.enabled = true;
                break;
            
            case LEVEL_SELECT_ACTION.SELECT_LOCATION:
                this.cam.enabled = false;
                break;
            
            case LEVEL_SELECT_ACTION.CUPS:
                this.cam.enabled = false;
                Flurry.LogEvent("Cup_visit");
                break;
            
            case LEVEL_SELECT_ACTION.LOCATION_ALPENVILLE:
                // Location indices 0, 1 and 2 set here are the same numbers MustLocationUnlock and
                // the slider use in the unlock path.
                PlayerProgressDM3D.SetCurrentLocation(0);
                this.ActivateMenu(this.levelSelectMenu);
                break;
            
            case LEVEL_SELECT_ACTION.LOCATION_FUNLAND:
                PlayerProgressDM3D.SetCurrentLocation(1);
                this.ActivateMenu(this.levelSelectMenu);
                break;
            
            case LEVEL_SELECT_ACTION.LOCATION_DREAMISLAND:
                PlayerProgressDM3D.SetCurrentLocation(2);
                this.ActivateMenu(this.levelSelectMenu);
                break;
            
            case LEVEL_SELECT_ACTION.LOCATION_GIFT:
                PlayerProgressDM3D.GiftApp();
                break;
            
            case LEVEL_SELECT_ACTION.LOCATION_RATE:
                PlayerProgressDM3D.RateApp();
                break;
            
            // LEVEL_nn maps to StartLevel(nn - 1). For example, LEVEL_20 starts level index 19.
            case LEVEL_SELECT_ACTION.LEVEL_01:
                anon.StartLevel(0);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_02:
                anon.StartLevel(1);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_03:
                anon.StartLevel(2);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_04:
                anon.StartLevel(3);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_05:
                anon.StartLevel(4);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_06:
                anon.StartLevel(5);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_07:
                anon.StartLevel(6);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_08:
                anon.StartLevel(7);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_09:
                anon.StartLevel(8);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_10:
                anon.StartLevel(9);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_11:
                anon.StartLevel(10);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_12:
                anon.StartLevel(11);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_13:
                anon.StartLevel(12);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_14:
                anon.StartLevel(13);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_15:
                anon.StartLevel(14);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_16:
                anon.StartLevel(15);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_17:
                anon.StartLevel(16);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_18:
                anon.StartLevel(17);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_19:
                anon.StartLevel(18);
                break;
            
            case LEVEL_SELECT_ACTION.LEVEL_20:
                anon.StartLevel(19);
                break;

            case LEVEL_SELECT_ACTION.LOCATION_UNLOCK:
                // Unity reports a destroyed object as null. While platformGO[1] still exists,
                // unlocking goes to the upgrade page of the Shop scene. Once it is destroyed, the
                // location is bought here instead.
                if (this.platformGO[1] != null)
                {
                    this.ActivateMenu(this.loading);
                    ShopMenu.openUpgrade = true;
                    Application.LoadLevelAsync("Shop");
                    Flurry.LogEvent("Upgrade_location_click");
                    return false;
                }
                else
                {
                    // Only slider locations 1 and 2 can be bought. Location 0 or any other value
                    // returns false without a purchase.
                    var loc = this.slider.GetCurrentLocatin();
                    if (loc == 1)
                    {
                        anon.BuyItem(DM3D_ITEM.FUNLAND);
                    }
                    else if (loc == 2)
                    {
                        anon.BuyItem(DM3D_ITEM.DREAM_ISLAND);
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
            
            case LEVEL_SELECT_ACTION.SOUND:
                SoundMusic.ToggleSound();
                anon.SetSoundMusic();
                break;
            
            case LEVEL_SELECT_ACTION.MUSIC:
                SoundMusic.ToggleMusic();
                anon.SetSoundMusic();
                break;
            
            case LEVEL_SELECT_ACTION.SETUP:
                // Each press flips the direction sign. The first press after ActivateMenu turns -1
                // into +1 and expands the panel.
                this._valueDir *= -1;
                var j = 0;
                var setupLength = this.setupButtons.Length;
                while (j < setupLength)
                {
                    var setupButton = (LevelSelectButton)this.setupButtons[j].GetComponent(typeof(LevelSelectButton));
                    // Buttons are enabled only while the panel is expanding or open, so the panel
                    // cannot be pressed while it is collapsing.
                    setupButton.enabled = this._valueDir > 0;
                    j++;
                }
                break;
            
            case LEVEL_SELECT_ACTION.SOCIAL:
                // Same toggle as SETUP, applied to the social panel's direction and buttons.
                this._valueSocialDir *= -1;
                var i = 0;
                var socialLength = this.socialButtons.Length;
                while (i < socialLength)
                {
                    var socialButton = (LevelSelectButton)this.socialButtons[i].GetComponent(typeof(LevelSelectButton));
                    socialButton.enabled = this._valueSocialDir > 0;
                    i++;
                }
                break;
            
            case LEVEL_SELECT_ACTION.EXIT:
                Application.Quit();
                break;
            
            case LEVEL_SELECT_ACTION.GAME_CENTER_L:
                PlayerProgressDM3D.GC_OpenLeaderboard();
                break;
            
            case LEVEL_SELECT_ACTION.GAME_CENTER_A:
                PlayerProgressDM3D.GC_OpenAchievements();
                break;
            
            case LEVEL_SELECT_ACTION.OPEN_FEINT:
                PlayerProgressDM3D.OF_OpenDashboard();
                break;
            
            case LEVEL_SELECT_ACTION.SHOP:
                // Shows the loading menu before the async scene load, so it stays visible while
                // Shop loads.
                this.ActivateMenu(this.loading);
                Application.LoadLevelAsync("Shop");
                Flurry.LogEvent("Shop_visit_main");
                break;
            
            case LEVEL_SELECT_ACTION.UPGRADE:
                this.ActivateMenu(this.loading);
                // The static flag is set before the load, so the Shop scene can read it when it
                // starts.
                ShopMenu.openUpgrade = true;
                Application.LoadLevelAsync("Shop");
                Flurry.LogEvent("Upgrade_menu_click");
                break;
        }
        return true;
    }

    /// <summary>
    /// An indicator renderer is on exactly when its setting is off. Call this again after any
    /// toggle.
    /// </summary>
    private void SetSoundMusic()
    {
        this.turnOff[0].renderer.enabled = !SoundMusic.IsOnSound();
        this.turnOff[1].renderer.enabled = !SoundMusic.IsOnMusic();
    }

    /// <summary>
    /// Saves the chosen level index first, shows the loading menu, and then loads the game scene
    /// asynchronously.
    /// </summary>
    private void StartLevel(int number)
    {
        PlayerProgressDM3D.SetCurrentLevel(number);
        this.ActivateMenu(this.loading);
        Application.LoadLevelAsync("02_game");
    }

    /// <summary>
    /// Moves _value by 3 per second toward the current direction. For example, at deltaTime 0.02
    /// and direction +1 it gains 0.06 per frame, so a full open takes about a third of a second.
    /// </summary>
    private void SetupUpdate()
    {
        var deltaTime = Time.deltaTime;
        this._value = Mathf.Clamp(this._value + this._valueDir * deltaTime * 3f, 0, 1);
        // The background height grows linearly with the open fraction, from 102 when collapsed to
        // 352 when fully open.
        this.setupBack.SetSizeY(102f + 250f * this._value);
        var i = 0;
        var buttons = this.setupButtons;
        var length = buttons.Length;
        while (i < length)
        {
            // Every button first gets y = -2.5 * (1 - value). That is -2.5 when closed, -1.25 at
            // half open and 0 when open.
            var buttonY = -2.5f * (1f - this._value);
            var pos = buttons[i].position;
            pos.y = buttonY;
            buttons[i].position = pos;
            i++;
        }
        // The first two buttons then get floors of -0.9 and -1.7. At value 0 they rest at -0.9 and
        // -1.7 while the others sit at -2.5. At value 0.5 the first stays at -0.9 and the second
        // reaches -1.25.
        var firstButtonY = Mathf.Max(this.setupButtons[0].position.y, -0.9f);
        var pos0 = this.setupButtons[0].position;
        pos0.y = firstButtonY;
        this.setupButtons[0].position = pos0;
        var secondButtonY = Mathf.Max(this.setupButtons[1].position.y, -1.7f);
        var pos1 = this.setupButtons[1].position;
        pos1.y = secondButtonY;
        this.setupButtons[1].position = pos1;
    }

    /// <summary>
    /// Same animation and clamps as SetupUpdate, driven by the social value and direction.
    /// socialButtons therefore also needs at least two entries.
    /// </summary>
    private void SocialUpdate()
    {
        var deltaTime = Time.deltaTime;
        this._valueSocial = Mathf.Clamp(this._valueSocial + this._valueSocialDir * deltaTime * 3f, 0, 1);
        this.socialBack.SetSizeY(102f + 250f * this._valueSocial);
        var i = 0;
        var buttons = this.socialButtons;
        var length = buttons.Length;
        while (i < length)
        {
            var buttonY = -2.5f * (1f - this._valueSocial);
            var pos = buttons[i].position;
            pos.y = buttonY;
            buttons[i].position = pos;
            i++;
        }
        var firstButtonY = Mathf.Max(this.socialButtons[0].position.y, -0.9f);
        var pos0 = this.socialButtons[0].position;
        pos0.y = firstButtonY;
        this.socialButtons[0].position = pos0;
        var secondButtonY = Mathf.Max(this.socialButtons[1].position.y, -1.7f);
        var pos1 = this.socialButtons[1].position;
        pos1.y = secondButtonY;
        this.socialButtons[1].position = pos1;
    }

    public override void Update()
    {
        base.Update();
        this.SetupUpdate();
        // The social panel is animated only while platformGO[8] exists. Cases that destroyed it in
        // Awake skip this once Unity reports the object as null.
        if (this.platformGO[8] != null)
        {
            this.SocialUpdate();
        }
    }

    public override void ActivateMenu(AMMenu activeMenu)
    {
        base.ActivateMenu(activeMenu);
        // Any menu change collapses both panels and points them toward closing. The next SETUP or
        // SOCIAL press then expands the panel.
        this._value = this._valueSocial = 0;
        this._valueDir = this._valueSocialDir = -1f;
    }

    private void BuyItem(DM3D_ITEM item)
    {
        var anon = this;
        // The item is saved before the purchase call, in case the callback runs at once.
        this._item = item;
        this.waitText.SetText(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING));
        // If BuyItem reports an error immediately, the same failure path runs through
        // BuyCallback(false). The wait text and the return to the location menu then behave as for
        // a failed purchase.
        if (DM3D_Purchase.BuyItem(item, anon.BuyCallback) != AM_BUY_ERROR.NO_ERROR)
        {
            anon.BuyCallback(false);
        }
    }

    private void BuyCallback(bool success)
    {
        var anon = this;
        // Shows the result message first. Both outcomes then hide camomile and go back after a
        // delay.
        this.waitText.SetText(success ? Localization.GetText(TEXT_ID.PURCHASE_OK) : Localization.GetText(TEXT_ID.PURCHASE_FAIL));
        if (success)
        {
            DM3D_Purchase.ItemWasPurchase(this._item);
            // Stores -1 under the location_lock_ key for the slider's current location. The key
            // uses the slider's location at callback time, not the location that was saved when
            // the purchase began.
            AM_Code.SetInt(PlayerProgressDM3D._PREFIX + "location_lock_" + this.slider.GetCurrentLocatin(), -1);
            // Calls Start and OnEnable directly on the slider so it reads the new state again,
            // then disables its unlock button.
            this.slider.Start();
            this.slider.OnEnable();
            this.slider.unlockButton.Disable();
        }
        this.camomile.active = false;
        this.StartCoroutine(anon.GoBack());
    }

    private IEnumerator GoBack()
    {
        // Waits one second so the result message can be read, then shows the location menu. The
        // switch goes through ActivateMenu, so both panels are reset as well.
        yield return new WaitForSeconds(1);
        this.ActivateMenu(this.locationSelectMenu);
    }
}
