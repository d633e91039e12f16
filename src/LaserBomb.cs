/*
 * Drives a laser super bomb through timed phases in FixedUpdate, using a single countdown, _time.
 * While _time is positive the bomb falls, and LateUpdate snaps it to the ground below and turns it
 * randomly. When _time reaches zero, the bomb centers at the origin, spawns effects and pushes
 * every beam outward. From 0 to -1 a gray screen overlay fades in. At -1 all beams are removed,
 * the after prefabs are attached and the inherited _Clear callback runs. From -1 to -2 the overlay
 * fades out.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LaserBomb : SuperBomb
{
	private float _time;

	public UnityEngine.ParticleEmitter fx;

	public UnityEngine.GUITexture cam;

	public UnityEngine.GameObject[] after;

	public UnityEngine.Material[] mats;
	
	public UnityEngine.GameObject[] toDestroy;

	public LaserBomb()
	{
		// The countdown starts at the aero bomb fall time.
		this._time = CONST.aeroBombFallTime;
	}

	public virtual void Awake()
	{
		if (!SoundMusic.IsOnSound())
		{
			UnityEngine.Object.Destroy(base.audio);
		}
		// Picks 0, 1 or 2 to tint every material pure red, green or blue, keeping its alpha. If
		// Random.value is exactly 1, rnd is 3 and all three channels become 0.
		int rnd = (int)(UnityEngine.Random.value * 3f);
		
		foreach (UnityEngine.Material material in this.mats)
		{
			UnityEngine.Color color = material.GetColor("_TintColor");
			
			color.r = ((rnd != 0) ? 0f : 1f);
			
			color.g = ((rnd != 1) ? 0f : 1f);
			
			color.b = ((rnd != 2) ? 0f : 1f);
			
			material.SetColor("_TintColor", color);
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (this._time > 0f)
		{
			this._time -= UnityEngine.Time.fixedDeltaTime;
			
			// This branch runs once, on the step that crosses zero.
			if (this._time <= 0f)
			{
				this.animation.Stop();
				
				base.transform.position = UnityEngine.Vector3.zero;
				UnityEngine.Quaternion rotation = base.transform.rotation;
				rotation.eulerAngles = UnityEngine.Vector3.zero;
				base.transform.rotation = rotation;
				((UnityEngine.ParticleEmitter)UnityEngine.Object.Instantiate(this.fx)).transform.position = new UnityEngine.Vector3(1f, 0.5f, 0f);
				((UnityEngine.ParticleEmitter)UnityEngine.Object.Instantiate(this.fx)).transform.position = new UnityEngine.Vector3(-1f, 0.5f, 0f);
				((UnityEngine.ParticleEmitter)UnityEngine.Object.Instantiate(this.fx)).transform.position = new UnityEngine.Vector3(0f, 0.5f, 1f);
				((UnityEngine.ParticleEmitter)UnityEngine.Object.Instantiate(this.fx)).transform.position = new UnityEngine.Vector3(0f, 0.5f, -1f);

				foreach (var item in toDestroy)
				{
					UnityEngine.Object.Destroy(item);
				}
				
				InGameCamera.BigShake();
				IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(BeamClass.allBeams);
				
				while (enumerator.MoveNext())
				{
					object obj = enumerator.Current;
					if (!(obj is BeamClass))
					{
						obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(BeamClass));
					}
					
					BeamClass beamClass = (BeamClass)obj;
					
					// Both the beam's own rigidbody and each direct child's are pushed;
					// ApplyExplosion skips missing rigidbodies.
					this.ApplyExplosion(beamClass.rigidbody);
					
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
					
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
						
						this.ApplyExplosion(transform.rigidbody);
						
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, transform);
					}
				}
			}

		}
		else if (this._time > -1f)
		{
			this._time -= UnityEngine.Time.fixedDeltaTime;
			
			// At _time = -0.5 the overlay is gray times 1.5 with alpha 0.5, and it reaches alpha 1
			// at -1.
			this.cam.color = UnityEngine.Color.gray * (1f - this._time);
			
			UnityEngine.Color color = this.cam.color;
			
			color.a = -this._time;
			
			this.cam.color = color;
			
			if (this._time <= -1f)
			{
				// Walks the list from the end, so indices still to be visited stay valid if Remove
				// takes beams out of allBeams.
				int beamIndex = BeamClass.allBeams.length - 1;
				
				while (beamIndex >= 0)
				{
					object obj = BeamClass.allBeams[beamIndex];
					
					if (!(obj is BeamClass))
					{
						obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(BeamClass));
					}
					
					BeamClass beamClass = (BeamClass)obj;
					
					beamClass.Remove();
					
					beamIndex--;
				}
				
				foreach (var item in this.after)
				{
					UnityEngine.Transform instance = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(item)).transform;
					
					instance.parent = base.transform;
				}
				
				InGameCamera.Shake();
				
				// _Clear is only invoked when it has been assigned.
				if (this._Clear != null)
				{
					this._Clear();
				}
			}
		}
		else if (this._time > -2f)
		{
			this._time -= UnityEngine.Time.fixedDeltaTime;
			
			// Fade out: at _time = -1.5 the alpha is 0.5, and it reaches 0 at -2, after which
			// FixedUpdate does nothing more.
			this.cam.color = UnityEngine.Color.gray * (3f + this._time);
			
			UnityEngine.Color color = this.cam.color;
			
			color.a = 2f + this._time;
			
			this.cam.color = color;
		}
	}

	private void ApplyExplosion(UnityEngine.Rigidbody rigidbody)
	{
		if (!rigidbody)
		{
			return;
		}
		
		// Pushes away from the world origin, where FixedUpdate has just placed the bomb.
		UnityEngine.Vector3 closestPoint = rigidbody.ClosestPointOnBounds(UnityEngine.Vector3.zero);
		
		rigidbody.WakeUp();
		
		// Force scales with mass, so each body's center gets the same acceleration of 500. A body
		// whose bounds contain the origin gets a zero direction and no push.
		float forceAmount = 500f * rigidbody.mass;
		
		UnityEngine.Vector3 force = closestPoint.normalized * forceAmount;
		
		rigidbody.AddForceAtPosition(force, closestPoint);
	}
	
	public virtual void LateUpdate()
	{
		if (this._time > 0f)
		{
			UnityEngine.RaycastHit raycastHit = new UnityEngine.RaycastHit();
			
			// Casts down from 10 units above so the falling bomb sits on the first surface below
			// that point.
			if (UnityEngine.Physics.Raycast(base.transform.position + 10f * UnityEngine.Vector3.up, -UnityEngine.Vector3.up, out raycastHit))
			{
				float groundY = raycastHit.point.y;
				
				UnityEngine.Vector3 position = base.transform.position;
				
				position.y = groundY;
				
				base.transform.position = position;
			}
			
			// A new random yaw each frame makes the bomb jitter around its vertical axis while it
			// falls.
			float yaw = UnityEngine.Random.value * 360f;
			
			UnityEngine.Quaternion rotation = base.transform.rotation;
			
			UnityEngine.Vector3 eulerAngles = rotation.eulerAngles;
			
			eulerAngles.y = yaw;
			
			rotation.eulerAngles = eulerAngles;
			
			base.transform.rotation = rotation;
		}
	}
}
