/*
 * Burns a fire and smoke effect for a random 3 to 7 seconds, counted in fixed time from Start.
 * Fire stops emitting at the end time and smoke one second later. The object is destroyed five
 * seconds after the end time. Outside destruction play, Update turns off both emitters and
 * disables itself.
 */
using System;

[System.Serializable]
public class FireClass : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject fire;
	
	public UnityEngine.GameObject smoke;
	
	public float startTime;
	
	public float endTime;
	
	public FireClass()
	{
	}
	
	public virtual void Start()
	{
		this.startTime = UnityEngine.Time.fixedTime;
		
		this.endTime = (UnityEngine.Random.value * 4.0f + 3.0f);
	}
	
	public virtual void Update()
	{
		
		if (!LevelGame.IsDestruction())
		{
			UnityEngine.ParticleEmitter fireEmitter = (UnityEngine.ParticleEmitter)this.fire.GetComponent(typeof(UnityEngine.ParticleEmitter));
			
			UnityEngine.ParticleEmitter smokeEmitter = (UnityEngine.ParticleEmitter)this.smoke.GetComponent(typeof(UnityEngine.ParticleEmitter));
			
			this.enabled = (fireEmitter.enabled = (smokeEmitter.enabled = false));
		}
		
		float fixedTime = UnityEngine.Time.fixedTime;
		
		if (fixedTime - this.startTime > this.endTime + 5.0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		
		if (fixedTime - this.startTime > this.endTime)
		{
			this.fire.particleEmitter.emit = false;
		}
		
		if (fixedTime - this.startTime > this.endTime + 1.0f)
		{
			this.smoke.particleEmitter.emit = false;
		}
	}
}
