/*
 * Makes an object and its whole hierarchy semi-transparent while its pivot is nearer than
 * CAMERA_CLIP_DISTANCE along the camera's view direction, and restores the original shaders
 * otherwise. Start records each material's original shader in _shaderStack in depth-first order.
 * Later calls restore the shaders by walking the hierarchy in that same order with _shaderIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StuffPivotClass : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 _pos;

	private bool _wasTransparent;

	private UnityScript.Lang.Array _shaderStack;

	private bool _new;

	private int _shaderIndex;

	public StuffPivotClass()
	{
		// Starting as true makes the opaque call in Start run instead of returning early, so the
		// shader stack gets filled.
		this._wasTransparent = true;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		if (base.renderer)
		{
			this._pos = base.renderer.bounds.center;
		}
		else
		{
			this._pos = base.transform.position;
		}

		this._shaderIndex = 0;

		this._new = true;

		if (this._new)
		{
			this._shaderStack = new UnityScript.Lang.Array();
		}

		this.SetTransparent(base.transform, false);

		this._new = false;
	}

	public virtual void LateUpdate()
	{
		if (!UnityEngine.Camera.main)
		{
			return;
		}

		UnityEngine.Vector3 forward = UnityEngine.Camera.main.transform.forward;

		// The index must restart before each walk so it lines up with the recorded order.
		this._shaderIndex = 0;

		// This also counts points behind the camera, whose dot product is negative.
		this.SetTransparent(base.transform, UnityEngine.Vector3.Dot(this._pos - UnityEngine.Camera.main.transform.position, forward) < CONST.CAMERA_CLIP_DISTANCE);
	}

	private void SetTransparent(UnityEngine.Transform t, bool value)
	{
		this.SetTransparent(t, value, false);
	}

	private void SetTransparent(UnityEngine.Transform t, bool value, bool force)
	{
		// Only the top-level call skips when the state is unchanged; recursive calls pass force,
		// so every child is processed.
		if (this._wasTransparent == value && !force)
		{
			return;
		}

		this._wasTransparent = value;

		if (t.renderer)
		{
			UnityEngine.Material[] materials = t.renderer.materials;

			foreach (UnityEngine.Material material in materials)
			{
				if (this._new)
				{
					// Shaders are recorded only during Start's pass. The stack order matches every
					// later walk as long as the hierarchy and material counts stay the same.
					this._shaderStack.Add(material.shader);
				}
				
				if (value)
				{
					material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
					
					UnityEngine.Color color = material.color;
					
					// Transparent materials are drawn at alpha 0.25.
					color.a = 0.25f;
					
					material.color = color;
				}
				else
				{
					object obj;
					
					if (!((obj = this._shaderStack[this._shaderIndex]) is UnityEngine.Shader))
					{
						obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Shader));
					}
					
					material.shader = (UnityEngine.Shader)obj;
					
					// Alpha is reset only where the shader has a _Color property.
					if (material.HasProperty("_Color"))
					{
						UnityEngine.Color color = material.color;
						
						color.a = 1f;
						
						material.color = color;
					}
				}

				this._shaderIndex++;
			}

			// The edited array is assigned back to the renderer.
			t.renderer.materials = materials;
		}

		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(t);
		while (enumerator.MoveNext())
		{
			object obj2 = enumerator.Current;
			if (!(obj2 is UnityEngine.Transform))
			{
				obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(UnityEngine.Transform));
			}

			UnityEngine.Transform child = (UnityEngine.Transform)obj2;

			this.SetTransparent(child, value, true);

			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
		}
	}
}
