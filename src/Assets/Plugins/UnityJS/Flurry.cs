/*
 * Keeps one persistent analytics object alive, only on the Android Market and GetJar builds, and
 * forwards session start and end and event logging to FlurryAgent. Awake keeps the first instance
 * on those builds and destroys every other. Start and resuming from pause open a session, while
 * pausing and quitting close it. The static LogEvent with once set records a PlayerPrefs flag per
 * event name, so that event is sent at most once while the flag stays stored.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Flurry : MonoBehaviour {
    private static Flurry _this;
    
    public virtual void Awake() {
        if (_this == null) {
            if (PlayerProgressDM3D.version == GAME_VERSION.AndroidMarket || PlayerProgressDM3D.version == GAME_VERSION.AndroidGetJar) {
                _this = this;
                DontDestroyOnLoad(gameObject);
                return;
            }
        }
        // Reached both by a second instance and by every instance on other builds, so no Flurry
        // object survives on those builds.
        DestroyImmediate(gameObject);
    }

    public virtual void OnDestroy() {
        if (_this != null) {
            // Only the registered instance clears the static reference, so a destroyed duplicate
            // does not unset the live one.
            if (_this == this) {
                _this = null;
            }
        }
    }

	public virtual void Start () {
	    FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
	}
	
	public virtual void OnApplicationPause (bool pause){
		if (pause){
		    FlurryAgent.Instance.onEndSession();
		}else{
	        FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
		}
	}

	public virtual void OnApplicationQuit () {
	    FlurryAgent.Instance.onEndSession();
	}
	
	public static void LogEvent (string eventName){
	    LogEvent(eventName, false);
	}
	
	public static void LogEvent (string eventName, bool once){
	    Debug.Log("Flurry " + eventName + (once ? " once" : string.Empty) );
	    if (once){
	        // The key is "fl_" plus the event name, e.g. "LevelDone" gives "fl_LevelDone". A
	        // missing key reads as 0, meaning not yet sent.
	        if (PlayerPrefs.GetInt("fl_" + eventName, 0) <= 0){
	            PlayerPrefs.SetInt("fl_" + eventName, 1);
	        }else{
	            return;
	        }
	    }
	    FlurryAgent.Instance.logEvent(eventName);
	}
}
