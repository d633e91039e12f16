// Stand-in for UnityEngine.Input and Touch (Unity engine, not rebuilt): the touches and keys the host sets through StandIn; the mouse follows the first touch.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		internal int id;
		internal Vector2 pos, delta;
		internal TouchPhase ph;

		public int fingerId
		{
			get { return id; }
		}

		public Vector2 position
		{
			get { return pos; }
		}

		public Vector2 deltaPosition
		{
			get { return delta; }
		}

		public TouchPhase phase
		{
			get { return ph; }
		}
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
		static Vector3 mouse;

		internal static void NextFrame()
		{
			down = pending;
			pending = new HashSet<KeyCode>();
			if (current.Length > 0)
			{
				mouse = current[0].pos;
			}
		}

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && current.Length > 0 && current[0].ph != TouchPhase.Ended && current[0].ph != TouchPhase.Canceled;
		}

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		public static DeviceOrientation deviceOrientation
		{
			// Always LandscapeLeft in this stub, unlike Unity, which reports the device's actual
			// orientation.
			get { return DeviceOrientation.LandscapeLeft; }
		}
	}
}
