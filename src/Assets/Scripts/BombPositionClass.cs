/*
 * Keeps a static registry of bomb position marker objects on beams: each marker registers itself
 * once in Start, Remove takes one out of the registry and destroys it, and RemoveAll destroys them
 * all and empties the list.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BombPositionClass : MonoBehaviour
{
	[NonSerialized]
	public static float WIDTH = 0.08f;

	[NonSerialized]
	public static UnityScript.Lang.Array allBombPositions = new UnityScript.Lang.Array();

	/// <summary>
	/// Stops a marker from entering allBombPositions twice.
	/// </summary>
	private bool _isAdded;

	public virtual void Start()
	{
		Add(this);
	}

	private static void Add(BombPositionClass bombPosition)
	{
		if (!bombPosition._isAdded)
		{
			allBombPositions.Add(bombPosition);
			bombPosition._isAdded = true;
		}
	}

	public static BombPositionClass Create(float position, int rotation, BOMB_TYPE type, BeamClass parentBeam)
	{
		BombPositionClass result;
		if (rotation < 1 || rotation > 4 || true)
		{
			result = null;
		}
		else
		{
			BombPositionClass bombPositionClass = LevelGame.GetBombPositionPrefabs(type);
			bombPositionClass.name = (string)RuntimeServices.op_Addition("bomb_position_", allBombPositions.length.ToString("00"));
			bombPositionClass.transform.parent = parentBeam.transform;
			bombPositionClass.transform.localPosition = new Vector3(0f, position, 0f);
			bombPositionClass.transform.localPosition = bombPositionClass.transform.localPosition + CONST.bombRotationPosition[rotation] * (parentBeam.width + WIDTH) * 0.5f;
			Vector3 localAngles = new Vector3(0f, CONST.bombRotation[rotation], 0f);
			Quaternion localRotation = bombPositionClass.transform.localRotation;
			localRotation.eulerAngles = localAngles;
			bombPositionClass.transform.localRotation = localRotation;
			if (bombPositionClass)
			{
				Add(bombPositionClass);
			}
			result = bombPositionClass;
		}
		return result;
	}

	public virtual void Remove()
	{
		for (int i = 0; i < allBombPositions.length; i++)
		{
			if (RuntimeServices.EqualityOperator(allBombPositions[i], this))
			{
				allBombPositions.RemoveAt(i);
				break;
			}
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, while Clear empties the registry at once.
	/// </summary>
	public static void RemoveAll()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(allBombPositions);
		while (enumerator.MoveNext())
		{
			BombPositionClass bombPositionClass = (BombPositionClass)RuntimeServices.Coerce(enumerator.Current, typeof(BombPositionClass));
			if (bombPositionClass)
			{
				UnityEngine.Object.Destroy(bombPositionClass.gameObject);
				UnityRuntimeServices.Update(enumerator, bombPositionClass);
			}
		}
		allBombPositions.Clear();
	}
}
