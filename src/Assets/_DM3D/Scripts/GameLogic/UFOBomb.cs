/*
 * Runs a timed sequence on fixed steps, counting _time down from CONST.aeroBombFallTime past zero
 * to -2. At 1.5 seconds left, gravity turns upward and every beam is pulled toward the origin. At
 * zero, gravity is restored, four effects spawn around the centre, the listed objects are
 * destroyed and a stronger pull follows. Over the next two seconds the cam overlay flashes in and
 * out. At -1, all beams are removed, the after objects spawn and _Clear is invoked.
 */
using UnityEngine;

[System.Serializable]
public class UFOBomb : SuperBomb
{
	private float _time = CONST.aeroBombFallTime;
	public ParticleEmitter fx;
	public GUITexture cam;
	public GameObject[] after;
	public Material[] mats;
	public GameObject[] toDestroy;
	
	public virtual void Awake()
	{
		if(!SoundMusic.IsOnSound())
			Destroy(this.audio);
		
		// Picks red, green or blue at random and tints every material in mats with that one pure
		// colour, keeping each alpha.
		int rnd = (int)(Random.value * 3);
		foreach(Material m in mats)
		{
			Color color = m.GetColor("_TintColor");
			color.r = (rnd == 0 ? 1 : 0);
			color.g = (rnd == 1 ? 1 : 0);
			color.b = (rnd == 2 ? 1 : 0);
			m.SetColor("_TintColor", color);
		}	
	}
	
	private bool _wasUp;

	public virtual void FixedUpdate()
	{
		if(_time > 0)
		{
			_time -= Time.fixedDeltaTime;

			if(_time <= 1.5f && !_wasUp)
			{
				_wasUp = true;
				Physics.gravity = .8f*Vector3.up;
				
				foreach(BeamClass bc in BeamClass.allBeams)
				{
					ApplyExplosion(bc.rigidbody, -50);
					
					foreach(Transform tr in bc.transform)
						ApplyExplosion(tr.rigidbody, -50);
				}
			}
			
			if(_time <= 0)
			{
				Physics.gravity = -9.81f*Vector3.up;
				
				animation.Stop();
				transform.position = Vector3.zero;
				Quaternion rotation = transform.rotation;
				rotation.eulerAngles = Vector3.zero;
				transform.rotation = rotation;
				
				((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(1, 0.5f, 0);
				((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(-1, 0.5f, 0);
				((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0, 0.5f, 1);
				((ParticleEmitter)Instantiate(fx)).transform.position = new Vector3(0, 0.5f, -1);				

				foreach(GameObject go in toDestroy)
					Destroy(go);
				
				InGameCamera.BigShake();
				foreach(BeamClass bc in BeamClass.allBeams)
				{
					ApplyExplosion(bc.rigidbody, -500);
					
					foreach(Transform tr in bc.transform)
						ApplyExplosion(tr.rigidbody, -500);
				}
			}
		}
		else
		{
			if(_time > -1)
			{				
				_time -= Time.fixedDeltaTime;
				// From 0 to -1 the overlay brightens from gray to twice gray while alpha rises
				// from 0 to 1. The branch below reverses this up to -2.
				cam.color = Color.gray*(1 - _time);
				Color camColor = cam.color;
				camColor.a = -_time;
				cam.color = camColor;

				if(_time <= -1)
				{
					// Walks backward so that, if Remove drops beams from allBeams, the indices
					// still to visit stay valid.
					for(int i = BeamClass.allBeams.length - 1; i >= 0; i--)
					{
						BeamClass beam = (BeamClass)BeamClass.allBeams[i];
						beam.Remove();
					}
					
					foreach(GameObject go in after)
						((GameObject)Instantiate(go)).transform.parent = transform;
						
					InGameCamera.Shake();
					
					if(_Clear != null)
						_Clear();
				}
			}
			else
			if(_time > -2)
			{				
				_time -= Time.fixedDeltaTime;
				cam.color = Color.gray * (3 + _time);
				Color camColor = cam.color;
				camColor.a = 2 + _time;
				cam.color = camColor;
			}
		}
	}
	
	private void ApplyExplosion(Rigidbody rigidbody, float acceleration)
	{

		if (!rigidbody) return;
		Vector3 pos = rigidbody.ClosestPointOnBounds(Vector3.zero);
		rigidbody.WakeUp();
		// Scaling by mass gives every body the same acceleration. A negative value pushes from the
		// nearest bounds point toward the origin; for example, mass 2 and -50 give a force of 100
		// toward the centre. A body whose bounds contain the origin gets no force, because the
		// zero vector normalizes to zero.
		float forceAmount = acceleration * rigidbody.mass;
		Vector3 force = pos.normalized * forceAmount;
		rigidbody.AddForceAtPosition(force, pos);
	}
}
