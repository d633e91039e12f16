// Stand-in for UnityEngine device services (Unity engine, not rebuilt): orientations, the iPhone keyboard and vibration, Android Java calls (no Java here: every call answers the default, but the Tapjoy connection of stubs/Services/Tapjoy.cs) and the Game Center UI (prints what is asked).
using System;

namespace UnityEngine
{
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public class iPhoneKeyboard
	{
		public static bool hideInput;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public string text = "";
		public bool done;
		public bool active;

		public static iPhoneKeyboard Open(string text)
		{
			return new iPhoneKeyboard { text = text, active = true };
		}
	}

	public static class iPhoneUtils
	{
		public static void Vibrate()
		{
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public virtual void Call(string methodName, params object[] args)
		{
		}

		public virtual T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (className == "com.tapjoy.TapjoyConnect" && methodName == "getTapjoyConnectInstance")
				return (T)(object)TapjoyConnect.Instance;
			return default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}
	}

	public static class Social
	{
		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: show leaderboards");
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: show achievements");
		}
	}
}
