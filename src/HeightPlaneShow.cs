/*
 * Flashes a plane at a given height for two seconds. Show activates it and starts the timer, and
 * Update fades the tint and deactivates the object when time runs out.
 */
using System;

[System.Serializable]
public class HeightPlaneShow : UnityEngine.MonoBehaviour
{
	private float _time;

	public UnityEngine.Color color;

	public HEIGHT_PLANE_TYPE type;
	
	public HeightPlaneShow()
	{
	}
	
	public virtual void Awake()
	{
		if (!CONST.DRAW_HEIGHT_PLANE)
		{
			base.renderer.enabled = false;
		}
	}
	
	public virtual void Update()
	{
		if (this._time <= 0f)
		{
			base.gameObject.active = false;
		}
		else
		{
			this._time -= UnityEngine.Time.deltaTime;
			
			// min(2 sin(πt/2), 1) is 0 at t = 2, full brightness from t = 5/3 to t = 1/3, and back
			// to 0 at t = 0.
			base.renderer.material.SetColor("_TintColor", this.color * UnityEngine.Mathf.Min(UnityEngine.Mathf.Sin(0.5f * this._time * UnityEngine.Mathf.PI) * 2f, 1f));
		}
	}
	
	public virtual void Show(float height)
	{
		base.gameObject.active = true;
		
		base.renderer.material.SetColor("_TintColor", UnityEngine.Color.black);
		
		base.transform.position = new UnityEngine.Vector3(0f, height, 0f);
		
		this._time = 2f;
	}
}
