/*
 * Shows and hides one Mobclix masthead banner on the Android Market build while no upgrade has
 * been bought. Awake keeps the object persistent in that case and destroys it otherwise. The
 * static Show and Hide act through _this and return at once when it is null. _bannerState records
 * whether the banner is shown or hidden at the left, middle or right. This lets Show reveal a
 * hidden banner at the same position instead of creating one, and lets Hide remember which
 * position to return to. Update also hides the banner on landscape changes when none is marked as
 * showing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MobclixAdapter : MonoBehaviour {
    private static MobclixAdapter _this;
	private BANNER_STATE _bannerState = BANNER_STATE.NO;
	public float refreshRate = 30.0f;
	
	public virtual void Awake () {
        if (PlayerProgressDM3D.version == GAME_VERSION.AndroidMarket) {
            if (DM3D_Purchase.WasUpgrade() == false) {
                DontDestroyOnLoad(gameObject);
                _this = this;
                return;
            }
        }
        Destroy(gameObject);
	}
	
	public virtual void OnDestroy() {
        // Clears the shared reference whichever instance is destroyed. After that, Show and Hide
        // do nothing.
        _this = null;
	}
	
	public virtual void Start () {
		// The cast truncates, e.g. a refreshRate of 30.5 becomes 30.
		MobclixAndroid.setRefreshTime((long)refreshRate);
	}

	public virtual void Update () {
		// The screen and device orientation enums are compared by their integer values.
		int screenOrientation = ((int)(Screen.orientation));
		int deviceOrientation = ((int)(Input.deviceOrientation));
		if (screenOrientation != deviceOrientation) {
			if (deviceOrientation == (int)DeviceOrientation.LandscapeLeft || deviceOrientation == (int)DeviceOrientation.LandscapeRight) {
				// Acts only while the state is NO or a hidden state. Hide(false) then keeps that
				// state and just calls hideBanner(true).
				if (_bannerState != BANNER_STATE.SHOW_LEFT && _bannerState != BANNER_STATE.SHOW_MIDDLE && _bannerState != BANNER_STATE.SHOW_RIGHT) {
			        Hide();
				}
			}
		}		
	}

	public static void Hide (){
	    Hide(false);
	}
	
	public static void Hide (bool destoy){
	    Debug.Log("HIDE_BANNER " + destoy);
	    if (_this == null) return;
		// Resetting to NO makes the next Show create a fresh banner instead of revealing a hidden
		// one.
		if(destoy){
			_this._bannerState = BANNER_STATE.NO;
			MobclixAndroid.destroyBanner();
		}else{
	         // A shown state becomes its matching hidden state, and NO or an already hidden state
	         // is left as it is.
	         BANNER_STATE state = _this._bannerState;
			if (state == BANNER_STATE.SHOW_LEFT) {
				_this._bannerState = BANNER_STATE.HIDE_LEFT;
			}else if (state == BANNER_STATE.SHOW_MIDDLE) {
				_this._bannerState = BANNER_STATE.HIDE_MIDDLE;
			}else if (state == BANNER_STATE.SHOW_RIGHT) {
				_this._bannerState = BANNER_STATE.HIDE_RIGHT;
			}
			MobclixAndroid.hideBanner(true);
		}
	}
	
	public static void Show(BANNER_POSITION position){
	    Debug.Log("SHOW_BANNER");
	    if (_this == null) return;
        // If an upgrade was bought after Awake, the banner is destroyed along with the object. Its
        // OnDestroy then clears _this.
        if (DM3D_Purchase.WasUpgrade()) {
            Hide(true);
            Destroy(_this.gameObject);
        }else{
	        // The density scales the 320-unit banner width to pixels. For example, with scale 1.5
	        // and an 800-pixel screen, the banner is 480 wide, so the middle x is (800-480)/2 =
	        // 160 and the right x is 800-480 = 320.
	        float scale = MobclixAndroid.getScreenDensity();
	        BANNER_POSITION pos = position;
	        if (pos == BANNER_POSITION.LEFT) {
	            // A banner hidden at this position is revealed. Otherwise a new one is created,
	            // unless one is already showing here.
	            if (_this._bannerState == BANNER_STATE.HIDE_LEFT) {
	                MobclixAndroid.hideBanner(false);
	            }else if (_this._bannerState != BANNER_STATE.SHOW_LEFT) {
	                MobclixAndroid.createBanner(MobclixAndroidAd.MASTHEAD, 0, 0);
	            }
	          _this._bannerState = BANNER_STATE.SHOW_LEFT;
	        }else if (pos == BANNER_POSITION.MIDDLE) {
	            if (_this._bannerState == BANNER_STATE.HIDE_MIDDLE) {
	                MobclixAndroid.hideBanner(false);
	            }else if (_this._bannerState != BANNER_STATE.SHOW_MIDDLE) {
	                MobclixAndroid.createBanner(MobclixAndroidAd.MASTHEAD, (Screen.width - (320 * scale)) / 2, 0);
	            }
	          _this._bannerState = BANNER_STATE.SHOW_MIDDLE;
	        }else if (pos == BANNER_POSITION.RIGHT) {
	            if (_this._bannerState == BANNER_STATE.HIDE_RIGHT) {
	                MobclixAndroid.hideBanner(false);
	            }else if (_this._bannerState != BANNER_STATE.SHOW_RIGHT) {
	                MobclixAndroid.createBanner(MobclixAndroidAd.MASTHEAD, Screen.width - (320 * scale), 0);
	            }
	          _this._bannerState = BANNER_STATE.SHOW_RIGHT;
	        }
	    }
	}
}
