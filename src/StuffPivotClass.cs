using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class StuffPivotClass : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 _pos;

	private bool _was;

	private UnityScript.Lang.Array _shaderStack;

	private bool _new;

	private int i;

	public StuffPivotClass()
	{
		this._was = true;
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

		this.i = 0;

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

		this.i = 0;

		this.SetTransparent(base.transform, UnityEngine.Vector3.Dot(this._pos - UnityEngine.Camera.main.transform.position, forward) < CONST.CAMERA_CLIP_DISTANCE);
	}

	private void SetTransparent(UnityEngine.Transform t, bool value)
	{
		this.SetTransparent(t, value, false);
	}

	private void SetTransparent(UnityEngine.Transform t, bool value, bool force)
	{
		if (this._was == value && !force)
		{
			return;
		}

		this._was = value;

		if (t.renderer)
		{
			UnityEngine.Material[] materials = t.renderer.materials;

			int j = 0;

			for (int length = materials.Length; j < length; j++)
			{
				UnityEngine.Material material = materials[j];
				if (this._new)
				{
					this._shaderStack.Add(material.shader);
				}
				
				if (value)
				{
					material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
					
					float num = 0.25f;
					
					UnityEngine.Color color = material.color;
					
					color.a = num;
					
					material.color = color;
				}
				else
				{
					UnityEngine.Material material2 = material;
					
					object obj;
					
					if (!((obj = this._shaderStack[this.i]) is UnityEngine.Shader))
					{
						obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Shader));
					}
					
					material2.shader = (UnityEngine.Shader)obj;
					
					if (material.HasProperty("_Color"))
					{
						float num2 = 1f;
						
						UnityEngine.Color color3 = material.color;
						
						color3.a = num2;
						
						material.color = color3;
					}
				}

				this.i++;
			}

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

			UnityEngine.Transform t2 = (UnityEngine.Transform)obj2;

			this.SetTransparent(t2, value, true);

			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t2);
		}
	}
}
