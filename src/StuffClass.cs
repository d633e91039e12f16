/*
 * Hides a piece of scenery and its children while the main camera looks toward the world origin
 * from the object's side. Awake stores the direction from the renderer's center toward the origin.
 * LateUpdate compares that direction with the camera's forward direction each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StuffClass : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 _pos;

	public StuffClass()
	{
	}

	public virtual void Awake()
	{
		this._pos = -base.renderer.bounds.center.normalized;
	}
	
	public virtual void LateUpdate()
	{
		if (this.renderer != null)
		{
			if (!UnityEngine.Camera.main)
			{
				return;
			}

			UnityEngine.Vector3 forward = UnityEngine.Camera.main.transform.forward;

			// A dot product above 0.9 means the two directions are within about 26 degrees of each
			// other.
			if (UnityEngine.Vector3.Dot(this._pos, forward) > 0.9f)
			{
				this.renderer.enabled = false;
				
				StuffClass.SetActiveChildren(base.gameObject, false);
			}
			else
			{
				this.renderer.enabled = true;
				
				StuffClass.SetActiveChildren(base.gameObject, true);
			}
		}
	}
	
	private static void SetActiveChildren(UnityEngine.GameObject gameObject, bool value)
	{
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(gameObject.transform);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is UnityEngine.Transform))
			{
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
			}

			UnityEngine.Transform transform = (UnityEngine.Transform)obj;
			
			transform.gameObject.SetActiveRecursively(value);
			
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
		}
	}
}
