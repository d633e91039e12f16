using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BombClass : MonoBehaviour
{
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

	private float _delay;

	[NonSerialized]
	private static bool _isStartedExplosion;

	private float _position;

	private int _rotation;

	private int _beamIndex;

	public BeamClass _beam;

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

	private static void IncCount(BOMB_TYPE type)
	{
		SetCount(type, _bombCount[(int)type] + 1);
	}

	private static void DecCount(BOMB_TYPE type)
	{
		SetCount(type, _bombCount[(int)type] - 1);
	}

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
			if ((bool)bombClass)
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

	public static void StartExplosion()
	{
		_isStartedExplosion = true;
		for (int i = 0; i < allBombs.length; i++)
		{
			BombClass bombClass = allBombs[i] as BombClass;
			bombClass._delay = (bombClass.delay = CONST.minBombDelay + CONST.bombDelayStep * (float)i);
			if (CONST.ENABLE_EXPLODE_FX)
			{
				UnityEngine.Object.Destroy(LevelGame.GetBombFxPrefabs(bombClass.type));
				bombClass._fx = LevelGame.GetBombFxPrefabs(bombClass.type);
				bombClass._fx.particleEmitter.enabled = false;
				bombClass._fx.transform.position = bombClass.transform.position;
			}
			bombClass._sound = Sound.Explode(bombClass.transform.position, bombClass.type);
			if ((bool)bombClass._sound)
			{
				bombClass._sound.gameObject.active = false;
			}
		}
		_cutCount = 0;
		_bendCount = 0;
	}

	public static void StopExplosion()
	{
		_isStartedExplosion = false;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
		while (enumerator.MoveNext())
		{
			BombClass bombClass = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
			if ((bool)bombClass._fx && !bombClass._fx.particleEmitter.enabled)
			{
				UnityEngine.Object.Destroy(bombClass._fx);
				UnityRuntimeServices.Update(enumerator, bombClass);
			}
		}
	}

	public static bool CanCutBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		return (int)beamType <= CONST.BOMB_PARAMETERS[(int)bombType].breakForce;
	}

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

	private void ApplyExplosion(Rigidbody rigidbody, bool isPartOfCut)
	{
		if (!rigidbody)
		{
			return;
		}
		Vector3 position = transform.position;
		Vector3 vector = rigidbody.ClosestPointOnBounds(position);
		float magnitude = (vector - position).magnitude;
		rigidbody.WakeUp();
		if (!(magnitude > CONST.BOMB_PARAMETERS[(int)type].explosionRadius))
		{
			float num = CONST.BOMB_PARAMETERS[(int)type].pushForce * (CONST.BOMB_PARAMETERS[(int)type].explosionRadius - magnitude) / CONST.BOMB_PARAMETERS[(int)type].explosionRadius;
			num = Mathf.Clamp(num, (0f - CONST.maxAcceleration) * rigidbody.mass, CONST.maxAcceleration * rigidbody.mass);
			Vector3 vector2 = default(Vector3);
			vector2 = ((!isPartOfCut) ? ((vector - position).normalized * num) : (transform.forward * num));
			rigidbody.AddForceAtPosition(vector2, vector);
		}
	}

	public virtual void Explode()
	{
		BombClass bombClass = this;
		BeamClass beamClass = null;
		if ((bool)transform.parent)
		{
			beamClass = (BeamClass)transform.parent.gameObject.GetComponent(typeof(BeamClass));
		}
		gameObject.SetActiveRecursively(false);
		transform.parent = null;
		if ((bool)_fx)
		{
			_fx.particleEmitter.enabled = true;
			InGameCamera.Shake();
		}
		if ((bool)_sound)
		{
			_sound.gameObject.active = true;
		}
		bool flag = false;
		BeamClass[] array = default(BeamClass[]);
		if ((bool)beamClass && CanCutBeam(type, beamClass.type))
		{
			_cutCount++;
			array = beamClass.Cut(beamClass.bomb._position, true);
			flag = true;
		}
		BeamClass beamClass2 = null;
		if ((bool)beamClass && CanBendBeam(type, beamClass.type))
		{
			_bendCount++;
			beamClass2 = beamClass.Bend(_position, _rotation);
		}
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(BeamClass.allBeams);
		while (enumerator.MoveNext())
		{
			BeamClass beamClass3 = (BeamClass)RuntimeServices.Coerce(enumerator.Current, typeof(BeamClass));
			bool flag2 = flag;
			if (flag)
			{
				flag2 = beamClass3 == array[0];
				if (!flag2)
				{
					flag2 = beamClass3 == array[1];
				}
			}
			bool isPartOfCut = flag2;
			UnityRuntimeServices.Update(enumerator, beamClass3);
			bombClass.ApplyExplosion(beamClass3.rigidbody, isPartOfCut);
			UnityRuntimeServices.Update(enumerator, beamClass3);
			if (beamClass3 != beamClass2)
			{
				System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(beamClass3.transform);
				UnityRuntimeServices.Update(enumerator, beamClass3);
				while (enumerator2.MoveNext())
				{
					Transform transform = (Transform)RuntimeServices.Coerce(enumerator2.Current, typeof(Transform));
					bombClass.ApplyExplosion(transform.rigidbody);
					UnityRuntimeServices.Update(enumerator2, transform);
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

	public static int SetNextType(int type)
	{
		if (GetCount((BOMB_TYPE)type) > 0)
		{
			_previousType = (BOMB_TYPE)type;
		}
		return (int)_previousType;
	}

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

	public virtual void SetTransform()
	{
		transform.parent = _beam.transform;
		transform.localPosition = new Vector3(0f, _position, 0f);
		transform.localPosition = transform.localPosition + CONST.bombRotationPosition[_rotation] * (_beam.width + WIDTH) * 0.5f;
		Vector3 vector = new Vector3(0f, CONST.bombRotation[_rotation], 0f);
		Quaternion quaternion = transform.localRotation;
		Vector3 vector2 = (quaternion.eulerAngles = vector);
		Quaternion quaternion2 = (transform.localRotation = quaternion);
	}

	public static void ChangeBomb(BombClass oldBomb, BOMB_TYPE type)
	{
		Sound.SetBomb(true);
		BombClass bombClass = Create(type, false);
		bombClass._isAdded = true;
		bombClass.name = oldBomb.name;
		bombClass._beamIndex = oldBomb._beamIndex;
		bombClass._beam = oldBomb.GetBeam();
		bombClass._beam.bomb = bombClass;
		bombClass._position = oldBomb._position;
		bombClass._rotation = oldBomb._rotation;
		for (int i = 0; i < allBombs.length; i++)
		{
			if (RuntimeServices.EqualityOperator(allBombs[i], oldBomb))
			{
				allBombs[i] = bombClass;
				break;
			}
		}
		bombClass.SetTransform();
		UnityEngine.Object.Destroy(oldBomb.gameObject);
	}

	public static BombClass GetBomb(Ray ray)
	{
		float num = 100f;
		BombClass bombClass = null;
		RaycastHit[] array = Physics.RaycastAll(ray);
		BombClass bombClass2 = null;
		RaycastHit[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			bombClass2 = (BombClass)array2[i].collider.GetComponent(typeof(BombClass));
			if (bombClass2 != null && bombClass2.gameObject.active && !(array2[i].distance >= num))
			{
				num = array2[i].distance;
				bombClass = bombClass2;
			}
		}
		if (bombClass == null)
		{
			float num2 = -1f;
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombs);
			while (enumerator.MoveNext())
			{
				bombClass2 = (BombClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombClass));
				float num3 = Vector3.Dot(ray.direction, (bombClass2.transform.position - ray.origin).normalized);
				UnityRuntimeServices.Update(enumerator, bombClass2);
				if (bombClass2.gameObject.active && !(num3 <= CONST.PICK_BOMB_COEF) && !(num3 <= num2))
				{
					num2 = num3;
					bombClass = bombClass2;
					UnityRuntimeServices.Update(enumerator, bombClass2);
				}
			}
		}
		if (bombClass != null)
		{
			bombClass.Move(ray);
		}
		return bombClass;
	}

	public virtual void SetPosition(Vector3 hitPoint)
	{
		Vector2 bombPositionAndRotation = _beam.GetBombPositionAndRotation(hitPoint);
		_position = bombPositionAndRotation.x;
		_rotation = (int)bombPositionAndRotation.y;
		SetTransform();
	}

	public virtual bool Move(Ray ray)
	{
		float num = 100f;
		Vector3 vector = default(Vector3);
		BeamClass beamClass = null;
		RaycastHit[] array = Physics.RaycastAll(ray);
		RaycastHit[] array2 = array;
		for (int i = 0; i < array2.Length; i++)
		{
			BeamClass beamClass2 = (BeamClass)array2[i].collider.GetComponent(typeof(BeamClass));
			if (beamClass2 != null && beamClass2.type < BEAM_TYPE.UNBREAKABLE)
			{
				if (beamClass2.bomb == null || beamClass2 == _beam)
				{
					if (!(array2[i].distance >= num))
					{
						num = array2[i].distance;
						beamClass = beamClass2;
						vector = array2[i].point;
					}
				}
			}
		}
		return AttachToBeam((!(beamClass != null) || !beamClass.CanSetBombInPosition(vector)) ? null : beamClass, vector);
	}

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
