/*
 * Pushes beam rigidbodies away when something enters the mine's trigger during destruction play,
 * then removes the mine and plays its explosion effect and sound. OnTriggerEnter walks
 * BeamClass.allBeams and passes ApplyExplosion a rigidbody for each beam: the beam's own, or each
 * direct child's when the beam has none. ApplyExplosion turns the distance into a scaled push.
 * Awake prepares the particle effect object so OnTriggerEnter can move it to the blast and enable
 * it. The static activatedCount counts detonations across all mines until Reset sets it back to
 * zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DeepMineClass : UnityEngine.MonoBehaviour
{
	public Sound _sound;

	private UnityEngine.GameObject _fx;

	[System.NonSerialized]
	public static int activatedCount;

	static DeepMineClass()
	{
		activatedCount = 0;
	}

	private void ApplyExplosion(UnityEngine.Rigidbody rigidbody)
	{
		if (!rigidbody)
		{
			return;
		}

		UnityEngine.Vector3 minePosition = base.transform.position;

		UnityEngine.Vector3 closestPoint = rigidbody.ClosestPointOnBounds(minePosition);

		// Distance is measured to the nearest point of the body's bounds, not its center, so a
		// large beam near the mine gets a strong push even when its center is far away.
		float distance = (closestPoint - minePosition).magnitude;

		rigidbody.WakeUp();

		// Bodies beyond the deep bomb's radius are woken but get no force.
		if (distance <= CONST.BOMB_PARAMETERS[(int)BOMB_TYPE.DEEP].explosionRadius)
		{
			// The push falls off linearly. With radius 10, pushForce 100 and distance 4, force =
			// 100 * (10 - 4) / 10 = 60; it is the full pushForce at the mine and zero at the edge.
			float force = CONST.BOMB_PARAMETERS[(int)BOMB_TYPE.DEEP].pushForce * (CONST.BOMB_PARAMETERS[(int)BOMB_TYPE.DEEP].explosionRadius - distance) / CONST.BOMB_PARAMETERS[(int)BOMB_TYPE.DEEP].explosionRadius;
			
			// Capping at maxAcceleration times mass keeps light bodies from accelerating faster
			// than maxAcceleration.
			force = UnityEngine.Mathf.Clamp(force, -CONST.maxAcceleration * rigidbody.mass, CONST.maxAcceleration * rigidbody.mass);
			
			// The direction runs from the mine to the closest point. If the mine lies inside the
			// bounds, the two points coincide, the normalized vector is zero and no push results.
			UnityEngine.Vector3 forceVector = (closestPoint - minePosition).normalized * force;

			rigidbody.AddForceAtPosition(forceVector, closestPoint);
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (LevelGame.IsAeroBomb())
		{
			return;
		}

		if (!LevelGame.IsDestruction())
		{
			return;
		}

		UnityEngine.Debug.Log(other);

		// Which collider entered is not checked, so any trigger contact detonates the mine.
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(BeamClass.allBeams);

		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			
			if (!(obj is BeamClass))
			{
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(BeamClass));
			}

			BeamClass beamClass = (BeamClass)obj;
			if (beamClass.rigidbody != null)
			{
				ApplyExplosion(beamClass.rigidbody);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, beamClass);
			}
			else
			{
				// A beam without its own rigidbody is handled as a group: each direct child is
				// pushed, and ApplyExplosion's null check skips children without a rigidbody.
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
					ApplyExplosion(transform.rigidbody);
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, transform);
				}
			}
		}

		UnityEngine.Debug.Log("destroy");
		
		UnityEngine.Object.Destroy(base.gameObject);

		// When Awake left _fx unset, there is no particle burst and no camera shake, but the sound
		// still plays.
		if (this._fx)
		{
			this._fx.transform.position = base.transform.position;
			
			this._fx.particleEmitter.enabled = true;
			
			InGameCamera.Shake();
		}
		
		this._sound = Sound.Explode(base.transform.position, BOMB_TYPE.DEEP);

		++DeepMineClass.activatedCount;
	}

	public virtual void Awake()
	{
		// The effect object is only prepared when explosion effects are enabled. It is kept
		// disabled at the mine's position until detonation.
		if (CONST.ENABLE_EXPLODE_FX)
		{
			UnityEngine.Object.Destroy(LevelGame.GetBombFxPrefabs(BOMB_TYPE.DEEP));

			this._fx = LevelGame.GetBombFxPrefabs(BOMB_TYPE.DEEP);

			this._fx.particleEmitter.enabled = false;

			this._fx.transform.position = base.transform.position;
		}
	}
	/// <summary>
	/// Starts a fresh detonation count.
	/// </summary>
	public static void Reset()
	{
		DeepMineClass.activatedCount = 0;
	}
}
