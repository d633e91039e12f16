/*
 * Moves a plane each frame to just above the highest point of the beam structure and colors it by
 * whether that height meets the level's heightParameter target. SetHeightPosition scans
 * BeamClass.allBeams and takes the highest of several values. These are the top of each beam's
 * collider bounds, or of its direct children's colliders when the beam has none, and the
 * world-space mesh tops of its start and end struts. It stores that maximum in the static _value,
 * which GetValue exposes. Update then sets the plane's height or material based on showCondition
 * and the game mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HeightPlaneClass : UnityEngine.MonoBehaviour
{
	private LevelGame level;

	[System.NonSerialized]
	private static float _value;

	public UnityEngine.Material[] heightMaterials;

	[System.NonSerialized]
	public static bool showCondition;

	static HeightPlaneClass()
	{
		
		_value = 0.0f;
	}
	
	public virtual void Awake()
	{
		
		this.level = ((LevelGame)UnityEngine.Object.FindObjectOfType(typeof(LevelGame)));
		
		if (!CONST.DRAW_HEIGHT_PLANE)
		{
			base.renderer.enabled = false;
		}
	}
	
	public static float GetValue()
	{
		return _value;
	}
	
	public static float GetMaxMeshY(UnityEngine.Transform transform)
	{
		// Starts at 0, so a mesh lying entirely below y = 0, or an object without a MeshFilter,
		// yields 0.
		float maxY = 0.0f;
		
		UnityEngine.MeshFilter meshFilter = (UnityEngine.MeshFilter)transform.GetComponent(typeof(UnityEngine.MeshFilter));
		
		if (!meshFilter)
		{
			return 0.0f;
		}
		
		foreach (UnityEngine.Vector3 vertex in meshFilter.sharedMesh.vertices)
		{
			// Each vertex is converted to world space before comparing; for world heights 0.5 and
			// 2.3 the result is 2.3.
			maxY = UnityEngine.Mathf.Max(maxY, transform.localToWorldMatrix.MultiplyPoint(vertex).y);
		}
		
		return maxY;
	}
	
	private void SetHeightPosition()
	{
		float maxHeight = 0.0f;
		
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(BeamClass.allBeams);
		
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			
			if (!(obj is BeamClass))
			{
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(BeamClass));
			}
			BeamClass beamClass = (BeamClass)obj;

			if (beamClass)
			{
				if (beamClass.collider)
				{
					maxHeight = UnityEngine.Mathf.Max(maxHeight, beamClass.collider.bounds.max.y);
					
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
				}
				else
				{
					IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(beamClass.transform);
					
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
					
					while (enumerator2.MoveNext())
					{
						object obj2 = enumerator2.Current;
						
						if (!(obj2 is UnityEngine.Transform))
						{
							obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(UnityEngine.Transform));
						}
						UnityEngine.Transform transform = (UnityEngine.Transform)obj2;
						
						if (transform.collider)
						{
							maxHeight = UnityEngine.Mathf.Max(maxHeight, transform.collider.bounds.max.y);
							
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, transform);
						}
					}
				}

				if (beamClass.startStrut)
				{
					maxHeight = UnityEngine.Mathf.Max(maxHeight, HeightPlaneClass.GetMaxMeshY(beamClass.startStrut.transform));
					
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
				}
				
				if (beamClass.endStrut)
				{
					maxHeight = UnityEngine.Mathf.Max(maxHeight, HeightPlaneClass.GetMaxMeshY(beamClass.endStrut.transform));
					
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
				}
			}
		}
		
		HeightPlaneClass._value = maxHeight;
		
		// The 0.01 lift keeps the plane just above the topmost surface.
		base.transform.position = new UnityEngine.Vector3(0.0f, HeightPlaneClass._value + 0.01f, 0.0f);
	}
	
	public virtual void Update()
	{
		
		this.SetHeightPosition();
		
		// Target preview: use material 1 and place the plane at the target height.
		if (HeightPlaneClass.showCondition && this.level.heightParameter > 0)
		{
			this.renderer.material = this.heightMaterials[1];
			
			UnityEngine.Vector3 position = base.transform.position;
			
			position.y = this.level.heightParameter;
			
			base.transform.position = position;
		}
		else if (!LevelGame.IsDestruction() || LevelGame.IsAeroBomb())
		{
			UnityEngine.Vector3 position = base.transform.position;
			
			position.y = -1.0f;
			
			base.transform.position = position;
		}
		else
		{
			int materialIndex = 0;
			
			// Material 0 is used only when a positive target exists and the structure reaches it;
			// otherwise material 1. With target 5 and height 4.2, material 1 is used.
			if (this.level.heightParameter <= 0 || HeightPlaneClass.GetValue() < this.level.heightParameter)
			{
				materialIndex = 1;
			}
			
			this.renderer.material = this.heightMaterials[materialIndex];
		}
	}
}
