/*
 * Runs one persistent Unity component that connects to the Tapjoy Android SDK through JNI and
 * turns its polled status flags into C# callbacks. Awake keeps a single instance alive across
 * scene loads. Start requests the connection, keeps the connect instance and then disables the
 * component. Each static request method checks setup, the callback and that nothing is pending,
 * stores the callback, calls into Java and re-enables the component. Update then polls that
 * request's success and failure flags each frame, invokes the callback once, clears it and
 * disables itself again.
 */
using UnityEngine;

public enum TAPJOY_ERROR {
  /// <summary>
  /// Codes the request methods return at once; OK is 0 and the rest count up from it.
  /// </summary>
  OK = 0, WASNT_INIT, NO_CALLBACK, NOT_PREVIOUS_COMPLETE
}

public class TapjoyManager : MonoBehaviour
{
  /// <summary>
  /// The surviving instance; the static methods reach the Java object through it, and it is null
  /// before Awake or after destruction.
  /// </summary>
  private static TapjoyManager 	_this;
  
  private AndroidJavaObject tapjoyConnectInstance;
  public bool enableLogging;
  
  //own data
  public delegate void DeferredResultDelegate(bool result);
  /// <summary>
  /// Gives success and, for point requests, the point total, or -1 on failure.
  /// </summary>
  public delegate void DeferredResultDelegateInt(bool result, int value);
  /// <summary>
  /// Pending-callback slots, where null means idle. At most one of the four is set, because each
  /// request refuses to start while any is set.
  /// </summary>
  private static DeferredResultDelegate _getFeaturedAppCallback;
  private static DeferredResultDelegateInt _getTapPointsCallback;
  private static DeferredResultDelegateInt _spendTapPointsCallback;
  private static DeferredResultDelegateInt _awardTapPointsCallback;

  public void Awake() 
  {
    if (_this == null) {
      _this = this;
    } else {
      // A later copy is destroyed so the static reference keeps the first. The return skips
      // DontDestroyOnLoad for the discarded object.
      DestroyImmediate(gameObject);
      return;
    }
    DontDestroyOnLoad(gameObject);
  }
  
  public void OnDestroy() {
    // Clears only when this is the registered instance, so destroying a duplicate leaves the
    // original registered.
    if (_this != null && _this == this) {
      _this = null;
    }
  }
  
  public void Start()
  {
    // The using blocks release the JNI class and activity references once the calls finish.
    using (AndroidJavaClass tlogClass = new AndroidJavaClass("com.tapjoy.TapjoyLog")) {
    	tlogClass.CallStatic("enableLogging", enableLogging);
    	}
    using (AndroidJavaClass upClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
    	using (AndroidJavaObject curActivity = upClass.GetStatic<AndroidJavaObject>("currentActivity")) {
    		using (AndroidJavaClass tapjoyConnectClass = new AndroidJavaClass("com.tapjoy.TapjoyConnect")) {
    			tapjoyConnectClass.CallStatic("requestTapjoyConnect", curActivity, "YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
    			// Kept for all later calls; until this runs, every static method returns
    			// WASNT_INIT.
    			tapjoyConnectInstance = tapjoyConnectClass.CallStatic<AndroidJavaObject>("getTapjoyConnectInstance");
    			tapjoyConnectInstance.Call("initVideoAd");
    			}
    		}
    }
    
    // Update is needed only while a request is pending, so polling stays off until a request
    // method sets enabled again.
    enabled = false;
  }

  public static TAPJOY_ERROR ShowOffers() {  
    if (_this == null || _this.tapjoyConnectInstance == null) {
      return TAPJOY_ERROR.WASNT_INIT;
    }
    
    _this.tapjoyConnectInstance.Call("showOffers");
    
    return TAPJOY_ERROR.OK;
  }
  
  public static TAPJOY_ERROR GetFeaturedApp(DeferredResultDelegate callback) {  
    if (_this == null || _this.tapjoyConnectInstance == null) {
      return TAPJOY_ERROR.WASNT_INIT;
    }
    if (callback == null) {
      return TAPJOY_ERROR.NO_CALLBACK;
    }
    // Any pending request blocks a new one of any kind. For example, a GetTapPoints still waiting
    // makes this return NOT_PREVIOUS_COMPLETE.
    if (_getFeaturedAppCallback != null ||
      _getTapPointsCallback != null ||
      _spendTapPointsCallback != null ||
      _awardTapPointsCallback != null) {
      return TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE;
    }
    // Adding to a null delegate assigns it, so exactly one callback is stored.
    _getFeaturedAppCallback += callback;
    
    _this.tapjoyConnectInstance.Call("getFeaturedApp");

    // Starts the per-frame polling in Update that delivers the result.
    _this.enabled = true;
    return TAPJOY_ERROR.OK;
  }
  
  public static TAPJOY_ERROR GetTapPoints(DeferredResultDelegateInt callback) {  
    if (_this == null || _this.tapjoyConnectInstance == null) {
      return TAPJOY_ERROR.WASNT_INIT;
    }
    if (callback == null) {
      return TAPJOY_ERROR.NO_CALLBACK;
    }
    if (_getFeaturedAppCallback != null ||
      _getTapPointsCallback != null ||
      _spendTapPointsCallback != null ||
      _awardTapPointsCallback != null) {
      return TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE;
    }
    _getTapPointsCallback += callback;
    
    _this.tapjoyConnectInstance.Call("getTapPoints");
    
    _this.enabled = true;
    return TAPJOY_ERROR.OK;
  }
  
  public static TAPJOY_ERROR SpendTapPoints(int value, DeferredResultDelegateInt callback) {  
    if (_this == null || _this.tapjoyConnectInstance == null) {
      return TAPJOY_ERROR.WASNT_INIT;
    }
    if (callback == null) {
      return TAPJOY_ERROR.NO_CALLBACK;
    }
    if (_getFeaturedAppCallback != null ||
      _getTapPointsCallback != null ||
      _spendTapPointsCallback != null ||
      _awardTapPointsCallback != null) {
      return TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE;
    }
    _spendTapPointsCallback += callback;
    
    // The new total arrives later through the callback, read from getTapPointsTotal.
    _this.tapjoyConnectInstance.Call("spendTapPoints", value);
    
    _this.enabled = true;
    return TAPJOY_ERROR.OK;
  }
  
  public static TAPJOY_ERROR AwardTapPoints(int value, DeferredResultDelegateInt callback) {  
    if (_this == null || _this.tapjoyConnectInstance == null) {
      return TAPJOY_ERROR.WASNT_INIT;
    }
    if (callback == null) {
      return TAPJOY_ERROR.NO_CALLBACK;
    }
    if (_getFeaturedAppCallback != null ||
      _getTapPointsCallback != null ||
      _spendTapPointsCallback != null ||
      _awardTapPointsCallback != null) {
      return TAPJOY_ERROR.NOT_PREVIOUS_COMPLETE;
    }
    _awardTapPointsCallback += callback;
    
    _this.tapjoyConnectInstance.Call("awardTapPoints", value);
    
    _this.enabled = true;
    return TAPJOY_ERROR.OK;
  }
  
  /// <summary>
  /// If neither flag is set yet, the callback is kept and polling repeats next frame. A callback
  /// that starts a new request from inside itself gets NOT_PREVIOUS_COMPLETE, because its slot is
  /// cleared only after it returns.
  /// </summary>
  public void Update()
  {
    if (_getFeaturedAppCallback != null) {
      if (tapjoyConnectInstance.Call<bool>("didReceiveFeaturedAppData")) {
        // The full-screen ad is requested before the callback runs.
        tapjoyConnectInstance.Call("showFeaturedAppFullScreenAd");
        _getFeaturedAppCallback(true);
        // Clearing the slot lets the next request start; disabling stops polling until then.
        _getFeaturedAppCallback = null;
        enabled = false;
      } else if (tapjoyConnectInstance.Call<bool>("didReceiveFeaturedAppDataFail")) {
        _getFeaturedAppCallback(false);
        _getFeaturedAppCallback = null;
        enabled = false;
      }
    }
    
    if (_getTapPointsCallback != null) {
      if (tapjoyConnectInstance.Call<bool>("didReceiveGetTapPointsData")) {
        _getTapPointsCallback(true, _this.tapjoyConnectInstance.Call<int>("getTapPointsTotal"));
        _getTapPointsCallback = null;
        enabled = false;
      } else if (tapjoyConnectInstance.Call<bool>("didReceiveGetTapPointsDataFail")) {
        // -1 is passed in place of a total to mark failure.
        _getTapPointsCallback(false, -1);
        _getTapPointsCallback = null;
        enabled = false;
      }
    }
    
    if (_spendTapPointsCallback != null) {
      if (tapjoyConnectInstance.Call<bool>("didReceiveSpendTapPointsData")) {
        _spendTapPointsCallback(true, _this.tapjoyConnectInstance.Call<int>("getTapPointsTotal"));
        _spendTapPointsCallback = null;
        enabled = false;
      } else if (tapjoyConnectInstance.Call<bool>("didReceiveSpendTapPointsDataFail")) {
        _spendTapPointsCallback(false, -1);
        _spendTapPointsCallback = null;
        enabled = false;
      }
    }
    
    if (_awardTapPointsCallback != null) {
      if (tapjoyConnectInstance.Call<bool>("didReceiveAwardTapPointsData")) {
        _awardTapPointsCallback(true, _this.tapjoyConnectInstance.Call<int>("getTapPointsTotal"));
        _awardTapPointsCallback = null;
        enabled = false;
      } else if (tapjoyConnectInstance.Call<bool>("didReceiveAwardTapPointsDataFail")) {
        _awardTapPointsCallback(false, -1);
        _awardTapPointsCallback = null;
        enabled = false;
      }
    }
  }
} // class
