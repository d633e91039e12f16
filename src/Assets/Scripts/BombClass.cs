/*
 * Manages the bombs a player places on beams and the level's stock of each bomb type, using static
 * state shared by every instance: the registry allBombs, per-type counts, the selected type and
 * the explosion flag. Create takes a bomb from stock, and GetBomb, Move and AttachToBeam drag it
 * along ray hits onto a free breakable beam. StartExplosion gives each registered bomb a staggered
 * delay and prepares its effect and sound, then each Update counts down and calls Explode, which
 * cuts or bends the parent beam and pushes every beam's rigidbody. RestoreAll reattaches bombs to
 * beams by their stored beam index.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BombClass : MonoBehaviour
{
	/// <summary>
	/// Minus one means no type; Create returns null for any negative type.
	/// </summary>
	public BOMB_TYPE type = ((BOMB_TYPE)(-1));

	[NonSerialized]
	public static float WIDTH = 0.08f;

	[NonSerialized]
	public static int TYPE_COUNT = 3;

	[NonSerialized]
	public static UnityScript.Lang.Array allBombs = new UnityScript.Lang.Array();

	[NonSerialized]
	private static int[] _bombCount = new int[TYPE_COUNT];

	[NonSerialized]
	private static BOMB_TYPE _previousType = ((BOMB_TYPE)(-1));

	/// <summary>
	/// Guards against registering the same bomb twice; ChangeBomb sets it on a replacement that
	/// takes over an existing slot.
	/// </summary>
	private bool _isAdded;

	[NonSerialized]
	private static int _cutCount;

	[NonSerialized]
	private static int _bendCount;

	[NonSerialized]
	public static Action<BOMB_TYPE, int> setCountCallBack;

	private GameObject _fx;

	public Sound _sound;

	public float delay;

	/// <summary>
	/// Countdown copy of delay, decreased in Update while an explosion runs.
	/// </summary>
	private float _delay;

	[NonSerialized]
	private static bool _isStartedExplosion;

	/// <summary>
	/// Offset along the beam's local Y axis; _rotation indexes the CONST bombRotation and
	/// bombRotationPosition tables.
	/// </summary>
	private float _position;

	private int _rotation;

	/// <summary>
	/// Index into BeamClass.allBeams, kept so RestoreAll can find the beam again by position in
	/// that list.
	/// </summary>
	private int _beamIndex;

	public BeamClass _beam;

	/// <summary>
	/// Types outside 0 to TYPE_COUNT-1 are ignored, so no count is written and the callback is not
	/// fired.
	/// </summary>
	public static void SetCount(BOMB_TYPE type, int value)
	{
		if (type < 0 || (int)type >= TYPE_COUNT)
		{
			return;
		}
		_bombCount[(int)type] = value;
		if (setCountCallBack != null)
		{
			setCountCallBack(type, value);
		}
	}

	/// <summary>
	/// The type must be in range, because the array is read here before SetCount's range check.
	/// </summary>
	private static void IncCount(BOMB_TYPE type)
	{
		SetCount(type, _bombCount[(int)type] + 1);
	}

	private static void DecCount(BOMB_TYPE type)
	{
		SetCount(type, _bombCount[(int)type] - 1);
	}

	/// <summary>
	/// Out-of-range types, including -1, report zero stock.
	/// </summary>
	public static int GetCount(BOMB_TYPE type)
	{
		return (type >= 0 && (int)type < TYPE_COUNT) ? _bombCount[(int)type] : 0;
	}

	public static int[] GetCutBendCount()
	{
		return new int[2] { _cutCount, _bendCount };
	}

	private static void AddBomb(BombClass bomb)
	{
		if (!bomb._isAdded)
		{
			allBombs.Add(bomb);
			bomb._isAdded = true;
		}
	}

	/// <summary>
	/// Returns one bomb of this type to stock whenever the object is destroyed, including when
	/// ChangeBomb replaces it or RemoveAll clears the level.
	/// </summary>
	public virtual void OnDestroy()
	{
		for (int i = 0; i < allBombs.length; i++)
		{
			if (RuntimeServices.EqualityOperator(allBombs[i], this))
			{
				allBombs.RemoveAt(i);
				break;
			}
		}
		IncCount(type);
	}

	public static void RemoveAll()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
		while (enumerator.MoveNext())
		{
			BombClass bombClass = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
			if (bombClass)
			{
				if (bombClass._beam != null)
				{
					bombClass._beam.bomb = null;
					UnityRuntimeServices.Update(enumerator, bombClass);
				}
				UnityEngine.Object.Destroy(bombClass.gameObject);
				UnityRuntimeServices.Update(enumerator, bombClass);
			}
		}
		allBombs.Clear();
		_isStartedExplosion = false;
	}

	/// <summary>
	/// Delays grow with list index, so bombs go off in placement order: if minBombDelay is 0.5 and
	/// bombDelayStep 0.25, the third bomb (index 2) waits 1 second. Effects and sounds are created
	/// now but kept disabled until Explode.
	/// </summary>
	public static void StartExplosion()
	{
		_isStartedExplosion = true;
		for (int i = 0; i < allBombs.length; i++)
		{
			BombClass bombClass = allBombs[i] as BombClass;
			bombClass._delay = (bombClass.delay = CONST.minBombDelay + CONST.bombDelayStep * i);
			if (CONST.ENABLE_EXPLODE_FX)
			{
				UnityEngine.Object.Destroy(bombClass._fx);
				bombClass._fx = LevelGame.GetBombFxPrefabs(bombClass.type);
				bombClass._fx.particleEmitter.enabled = false;
				bombClass._fx.transform.position = bombClass.transform.position;
			}
			bombClass._sound = Sound.Explode(bombClass.transform.position, bombClass.type);
			if (bombClass._sound)
			{
				bombClass._sound.gameObject.active = false;
			}
		}
		// Cut and bend tallies restart for each run and are read afterwards through
		// GetCutBendCount.
		_cutCount = 0;
		_bendCount = 0;
	}

	/// <summary>
	/// Only effects whose emitter is still disabled belong to bombs that have not exploded; started
	/// effects are left to finish.
	/// </summary>
	public static void StopExplosion()
	{
		_isStartedExplosion = false;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
		while (enumerator.MoveNext())
		{
			BombClass bombClass = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
			if (bombClass._fx && !bombClass._fx.particleEmitter.enabled)
			{
				UnityEngine.Object.Destroy(bombClass._fx);
				UnityRuntimeServices.Update(enumerator, bombClass);
			}
		}
	}

	/// <summary>
	/// A cut is allowed when the beam type's numeric value is at most the bomb type's breakForce.
	/// </summary>
	public static bool CanCutBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		return (int)beamType <= CONST.BOMB_PARAMETERS[(int)bombType].breakForce;
	}

	/// <summary>
	/// True only for a DOUBLE bomb on a STEEL beam.
	/// </summary>
	private static bool CanBendBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		bool result = bombType == BOMB_TYPE.DOUBLE;
		if (bombType == BOMB_TYPE.DOUBLE)
		{
			result = beamType == BEAM_TYPE.STEEL;
		}
		return result;
	}

	private void ApplyExplosion(Rigidbody rigidbody)
	{
		ApplyExplosion(rigidbody, false);
	}

	/// <summary>
	/// Force falls off linearly from pushForce at the bomb to zero at explosionRadius: with
	/// pushForce 10, radius 2 and distance 0.5 it is 10 × 1.5 / 2 = 7.5, then clamped to
	/// ±maxAcceleration × mass. Bodies outside the radius are woken but not pushed.
	/// </summary>
	private void ApplyExplosion(Rigidbody rigidbody, bool isPartOfCut)
	{
		if (!rigidbody)
		{
			return;
		}
		Vector3 bombPosition = transform.position;
		Vector3 closestPoint = rigidbody.ClosestPointOnBounds(bombPosition);
		float distance = (closestPoint - bombPosition).magnitude;
		rigidbody.WakeUp();
		if (!(distance > CONST.BOMB_PARAMETERS[(int)type].explosionRadius))
		{
			float force = CONST.BOMB_PARAMETERS[(int)type].pushForce * (CONST.BOMB_PARAMETERS[(int)type].explosionRadius - distance) / CONST.BOMB_PARAMETERS[(int)type].explosionRadius;
			force = Mathf.Clamp(force, (0f - CONST.maxAcceleration) * rigidbody.mass, CONST.maxAcceleration * rigidbody.mass);
			// Halves of a cut beam are pushed along the bomb's forward axis instead of away from
			// the bomb.
			Vector3 forceVector = ((!isPartOfCut) ? ((closestPoint - bombPosition).normalized * force) : (transform.forward * force));
			rigidbody.AddForceAtPosition(forceVector, closestPoint);
		}
	}

	/// <summary>
	/// Deactivating the bomb stops its Update from running, so Explode runs once even though the
	/// countdown stays at or below zero.
	/// </summary>
	public virtual void Explode()
	{
		BeamClass parentBeam = null;
		if (transform.parent)
		{
			parentBeam = (BeamClass)transform.parent.gameObject.GetComponent(typeof(BeamClass));
		}
		gameObject.SetActiveRecursively(false);
		transform.parent = null;
		if (_fx)
		{
			_fx.particleEmitter.enabled = true;
			InGameCamera.Shake();
		}
		if (_sound)
		{
			_sound.gameObject.active = true;
		}
		bool wasCut = false;
		BeamClass[] cutBeams = default(BeamClass[]);
		if (parentBeam && CanCutBeam(type, parentBeam.type))
		{
			_cutCount++;
			cutBeams = parentBeam.Cut(parentBeam.bomb._position, true);
			wasCut = true;
		}
		BeamClass bentBeam = null;
		if (parentBeam && CanBendBeam(type, parentBeam.type))
		{
			_bendCount++;
			bentBeam = parentBeam.Bend(_position, _rotation);
		}
		// Every registered beam is pushed, and so are the child rigidbodies of each beam except
		// the one just bent.
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(BeamClass.allBeams);
		while (enumerator.MoveNext())
		{
			BeamClass beam = (BeamClass)RuntimeServices.Coerce(enumerator.Current, typeof(BeamClass));
			bool isPartOfCut = wasCut;
			if (wasCut)
			{
				isPartOfCut = beam == cutBeams[0];
				if (!isPartOfCut)
				{
					isPartOfCut = beam == cutBeams[1];
				}
			}
			UnityRuntimeServices.Update(enumerator, beam);
			ApplyExplosion(beam.rigidbody, isPartOfCut);
			UnityRuntimeServices.Update(enumerator, beam);
			if (beam != bentBeam)
			{
				System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(beam.transform);
				UnityRuntimeServices.Update(enumerator, beam);
				while (enumerator2.MoveNext())
				{
					Transform child = (Transform)RuntimeServices.Coerce(enumerator2.Current, typeof(Transform));
					ApplyExplosion(child.rigidbody);
					UnityRuntimeServices.Update(enumerator2, child);
				}
			}
		}
	}

	public virtual void Update()
	{
		if (_isStartedExplosion)
		{
			_delay -= Time.deltaTime;
			if (!(_delay > 0f))
			{
				Explode();
			}
		}
	}

	/// <summary>
	/// BeamClass.allBeams must already hold each bomb's beam at its stored _beamIndex before this
	/// runs.
	/// </summary>
	public static void RestoreAll()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
		while (enumerator.MoveNext())
		{
			BombClass bombClass = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
			BeamClass beamClass = (BeamClass)RuntimeServices.Coerce(BeamClass.allBeams[bombClass._beamIndex], typeof(BeamClass));
			UnityRuntimeServices.Update(enumerator, bombClass);
			bombClass._beam = beamClass;
			UnityRuntimeServices.Update(enumerator, bombClass);
			bombClass._beam.bomb = bombClass;
			UnityRuntimeServices.Update(enumerator, bombClass);
			bombClass.SetTransform();
			UnityRuntimeServices.Update(enumerator, bombClass);
			bombClass.gameObject.SetActiveRecursively(true);
			UnityRuntimeServices.Update(enumerator, bombClass);
			bombClass.enabled = true;
			UnityRuntimeServices.Update(enumerator, bombClass);
		}
		_isStartedExplosion = false;
	}

	/// <summary>
	/// Exploded and detached bombs are inactive, so any active bomb counts as unexploded.
	/// </summary>
	public static bool IsUnexplodedBombs()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
		bool result;
		while (true)
		{
			if (enumerator.MoveNext())
			{
				BombClass bombClass = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
				if (bombClass.gameObject.active)
				{
					result = true;
					break;
				}
				continue;
			}
			result = false;
			break;
		}
		return result;
	}

	public virtual float GetPosition()
	{
		return _position;
	}

	public virtual Vector2 GetPositionAndRotation()
	{
		return new Vector2(_position, _rotation);
	}

	/// <summary>
	/// The selection changes only to a type with stock left; the returned value is the selection
	/// after the call.
	/// </summary>
	public static int SetNextType(int type)
	{
		if (GetCount((BOMB_TYPE)type) > 0)
		{
			_previousType = (BOMB_TYPE)type;
		}
		return (int)_previousType;
	}

	/// <summary>
	/// Keeps the previous type while it has stock, otherwise falls back to the lowest type with
	/// stock, or -1 when all are empty.
	/// </summary>
	public static int GetNextType()
	{
		BOMB_TYPE bombType = _previousType;
		if (GetCount(bombType) <= 0)
		{
			bombType = (BOMB_TYPE)(-1);
			for (byte b = 0; b < TYPE_COUNT; b = (byte)(b + 1))
			{
				if (GetCount((BOMB_TYPE)b) > 0)
				{
					bombType = (BOMB_TYPE)b;
					break;
				}
			}
		}
		return (int)bombType;
	}

	public static BombClass Create()
	{
		return Create((BOMB_TYPE)GetNextType(), true);
	}

	/// <summary>
	/// The name uses the registry size before adding, so with three bombs registered the new one is
	/// named bomb_03.
	/// </summary>
	public static BombClass Create(BOMB_TYPE type, bool needAdd)
	{
		BombClass result;
		if (type < 0)
		{
			result = null;
		}
		else
		{
			BombClass bombClass = LevelGame.GetBombPrefabs(type);
			bombClass.name = (string)RuntimeServices.op_Addition("bomb_", allBombs.length.ToString("00"));
			if (needAdd)
			{
				AddBomb(bombClass);
			}
			DecCount(type);
			_previousType = type;
			result = bombClass;
		}
		return result;
	}

	public virtual bool IsOnBeam()
	{
		return _beam != null;
	}

	public virtual BeamClass GetBeam()
	{
		return _beam;
	}

	/// <summary>
	/// The bomb is offset from the beam's axis by half of beam width plus bomb WIDTH, so it sits on
	/// the surface: a 0.1 beam gives 0.09. _beam must be set first.
	/// </summary>
	public virtual void SetTransform()
	{
		transform.parent = _beam.transform;
		transform.localPosition = new Vector3(0f, _position, 0f);
		transform.localPosition = transform.localPosition + CONST.bombRotationPosition[_rotation] * (_beam.width + WIDTH) * 0.5f;
		Vector3 localAngles = new Vector3(0f, CONST.bombRotation[_rotation], 0f);
		Quaternion localRotation = transform.localRotation;
		localRotation.eulerAngles = localAngles;
		transform.localRotation = localRotation;
	}

	/// <summary>
	/// The replacement takes the old bomb's slot in allBombs instead of being appended, keeping its
	/// place in the explosion order. Destroying the old bomb returns its type to stock through
	/// OnDestroy.
	/// </summary>
	public static void ChangeBomb(BombClass oldBomb, BOMB_TYPE type)
	{
		Sound.SetBomb(true);
		BombClass newBomb = Create(type, false);
		newBomb._isAdded = true;
		newBomb.name = oldBomb.name;
		newBomb._beamIndex = oldBomb._beamIndex;
		newBomb._beam = oldBomb.GetBeam();
		newBomb._beam.bomb = newBomb;
		newBomb._position = oldBomb._position;
		newBomb._rotation = oldBomb._rotation;
		for (int i = 0; i < allBombs.length; i++)
		{
			if (RuntimeServices.EqualityOperator(allBombs[i], oldBomb))
			{
				allBombs[i] = newBomb;
				break;
			}
		}
		newBomb.SetTransform();
		UnityEngine.Object.Destroy(oldBomb.gameObject);
	}

	/// <summary>
	/// The nearest active bomb hit within 100 units wins; failing a hit, the active bomb whose
	/// direction from the ray origin best matches the ray is picked, provided the dot product
	/// exceeds PICK_BOMB_COEF.
	/// </summary>
	public static BombClass GetBomb(Ray ray)
	{
		float minDistance = 100f;
		BombClass pickedBomb = null;
		RaycastHit[] hits = Physics.RaycastAll(ray);
		BombClass bomb = null;
		for (int i = 0; i < hits.Length; i++)
		{
			bomb = (BombClass)hits[i].collider.GetComponent(typeof(BombClass));
			if (bomb != null && bomb.gameObject.active && !(hits[i].distance >= minDistance))
			{
				minDistance = hits[i].distance;
				pickedBomb = bomb;
			}
		}
		if (pickedBomb == null)
		{
			float maxDot = -1f;
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
			while (enumerator.MoveNext())
			{
				bomb = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
				float dot = Vector3.Dot(ray.direction, (bomb.transform.position - ray.origin).normalized);
				UnityRuntimeServices.Update(enumerator, bomb);
				if (bomb.gameObject.active && !(dot <= CONST.PICK_BOMB_COEF) && !(dot <= maxDot))
				{
					maxDot = dot;
					pickedBomb = bomb;
					UnityRuntimeServices.Update(enumerator, bomb);
				}
			}
		}
		if (pickedBomb != null)
		{
			pickedBomb.Move(ray);
		}
		return pickedBomb;
	}

	public virtual void SetPosition(Vector3 hitPoint)
	{
		Vector2 bombPositionAndRotation = _beam.GetBombPositionAndRotation(hitPoint);
		_position = bombPositionAndRotation.x;
		_rotation = (int)bombPositionAndRotation.y;
		SetTransform();
	}

	/// <summary>
	/// Only beams below UNBREAKABLE that are free or already hold this bomb qualify, and the
	/// nearest within 100 wins; if CanSetBombInPosition refuses the point, null is passed and the
	/// bomb is detached.
	/// </summary>
	public virtual bool Move(Ray ray)
	{
		float minDistance = 100f;
		Vector3 hitPoint = default(Vector3);
		BeamClass pickedBeam = null;
		RaycastHit[] hits = Physics.RaycastAll(ray);
		for (int i = 0; i < hits.Length; i++)
		{
			BeamClass beam = (BeamClass)hits[i].collider.GetComponent(typeof(BeamClass));
			if (beam != null && beam.type < BEAM_TYPE.UNBREAKABLE)
			{
				if (beam.bomb == null || beam == _beam)
				{
					if (!(hits[i].distance >= minDistance))
					{
						minDistance = hits[i].distance;
						pickedBeam = beam;
						hitPoint = hits[i].point;
					}
				}
			}
		}
		return AttachToBeam((!(pickedBeam != null) || !pickedBeam.CanSetBombInPosition(hitPoint)) ? null : pickedBeam, hitPoint);
	}

	/// <summary>
	/// Moving to another beam frees the old one; a bomb with no beam was hidden, so it is
	/// reactivated. With no beam the bomb is detached, hidden and false is returned.
	/// </summary>
	public virtual bool AttachToBeam(BeamClass pickedBeam, Vector3 hitPoint)
	{
		if (pickedBeam != null)
		{
			if (pickedBeam != _beam)
			{
				if (_beam != null)
				{
					_beam.bomb = null;
				}
				else
				{
					gameObject.SetActiveRecursively(true);
				}
				Sound.SetBomb(true);
				_beam = pickedBeam;
				_beamIndex = _beam.index;
				_beam.bomb = this;
				transform.parent = _beam.transform;
			}
			SetPosition(hitPoint);
		}
		else
		{
			if (_beam != null)
			{
				_beam.bomb = null;
				_beam = null;
				transform.parent = null;
				gameObject.SetActiveRecursively(false);
			}
			return false;
		}
		return true;
	}
}
