// Stand-in for UnityEngine.Camera (Unity engine, not rebuilt): perspective and orthographic projection between screen pixels (origin lower left) and the world; draws nothing.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.active ? go.GetComponent<Camera>() : null;
					if (cam != null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			// Always scaled by the screen size here, whereas Unity uses the targetTexture's size
			// when one is set.
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get { return pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; }
		}

		/// <summary>
		/// Empty in this stub, so nothing is drawn; Unity's Render draws the camera's view at once.
		/// </summary>
		public void Render()
		{
		}

		// Half the view size at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfView
		{
			get
			{
				float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
				return new Vector2(h * aspect, h);
			}
		}

		Vector2 ToView(Vector3 screen)
		{
			Rect r = pixelRect;
			Vector2 half = HalfView;
			return new Vector2(((screen.x - r.x) / r.width * 2f - 1f) * half.x, ((screen.y - r.y) / r.height * 2f - 1f) * half.y);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 v = ToView(position);
			Quaternion q = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + q * new Vector3(v.x, v.y, nearClipPlane), q * Vector3.forward);
			Vector3 dir = new Vector3(v.x, v.y, 1f);
			return new Ray(transform.position + q * (dir * nearClipPlane), q * dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView;
			float k = orthographic ? 1f : local.z;
			Rect r = pixelRect;
			return new Vector3(r.x + (local.x / (k * half.x) + 1f) * 0.5f * r.width, r.y + (local.y / (k * half.y) + 1f) * 0.5f * r.height, local.z);
		}
	}
}
