/*
 * Tints its material red on Awake, then each frame sets the alpha to |cos(t)|, which pulses from 1
 * to 0 and back every π seconds; OnActive restarts t.
 */
using System;
using UnityEngine;

[Serializable]
public class DoubleText : MonoBehaviour
{
	private float _time;

	public DoubleText()
	{
	}

	public virtual void Awake()
	{
		this.renderer.material.color = Color.red;
	}

	public virtual void OnActive()
	{
		this._time = 0f;
	}

	public virtual void Update()
	{
		this._time += Time.deltaTime;
		float alpha = Mathf.Abs(Mathf.Cos(this._time));
		Color color = this.renderer.material.color;
		color.a = alpha;
		this.renderer.material.color = color;
	}
}
