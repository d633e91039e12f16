/*
 * Base for 3D menus. It reports the first touch that has just begun and remembers that finger. It
 * plays or cross-fades named animations forward or backward and returns the clip length. It also
 * sets a layer on an object and on every descendant.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Base3dMenu : MonoBehaviour
{
	protected bool _waiting;

	protected int _layer;

	protected int _fingerID;

	public Base3dMenu()
	{
		this._layer = 0;
		this._fingerID = -1;
	}

	/// <summary>
	/// Returns the position of the first touch in the Began phase and stores its finger ID. When no
	/// touch began it returns Vector2.zero, so a new touch at the screen origin cannot be told
	/// apart from no touch.
	/// </summary>
	protected virtual Vector2 IsClick()
	{
		Vector2 zero = Vector2.zero;
		int touchCount = Input.touchCount;
		Touch[] touches = Input.touches;
		for (int i = 0; i < touchCount; i++)
		{
			Touch touch = touches[i];
			if (touch.phase == TouchPhase.Began)
			{
				this._fingerID = touch.fingerId;
				return touch.position;
			}
		}
		return zero;
	}

	protected virtual IEnumerator ClickButton(GameObject btn)
	{
		return null;
	}

	public static float PlayAnim(Animation anim, string name, float speed)
	{
		float result = anim[name].length;
		anim[name].speed = speed;
		// A negative speed plays the clip backward, so it starts from its end time.
		if (speed < 0f)
		{
			anim[name].time = result;
		}
		anim.Play(name);
		return result;
	}

	protected static float CrossFadeAnim(Animation anim, string name, float speed)
	{
		return Base3dMenu.CrossFadeAnim(anim, name, speed, -1f);
	}

	protected static float CrossFadeAnim(Animation anim, string name, float speed, float fadeLength)
	{
		float result = anim[name].length;
		anim[name].speed = speed;
		if (speed < 0f)
		{
			anim[name].time = result;
		}
		// A negative fade length selects a default of a tenth of the clip: a 2 s clip fades over
		// 0.2 s.
		if (fadeLength < 0f)
		{
			fadeLength = result * 0.1f;
		}
		anim.CrossFade(name, fadeLength);
		return result;
	}

	protected static void SetLayerRecursively(GameObject gameObject, int layer)
	{
		if (!gameObject)
		{
			return;
		}
		gameObject.layer = layer;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = (Transform)current;
			Base3dMenu.SetLayerRecursively(child.gameObject, layer);
			UnityRuntimeServices.Update(enumerator, child);
		}
	}
}
