/*
 * Gives static access to the fire and burn prefabs assigned on one Prefabs component. Awake
 * registers the instance and OnDestroy clears it. Each Create method falls back to
 * FindObjectOfType when no instance is registered, then instantiates a new copy of its prefab.
 */
using UnityEngine;

[System.Serializable]
public class Prefabs : MonoBehaviour
{
	[System.NonSerialized]
	static Prefabs _prefabs = null;

	public GameObject woodFirePrefab;
	public GameObject burnPrefab;

	void Awake()
	{
		_prefabs = this;
	}	
	
	void OnDestroy()
	{
		_prefabs = null;
	}
	
	/// <summary>
	/// Returns null when woodFirePrefab is not assigned.
	/// </summary>
	public static GameObject CreateFire()
	{
		if (!_prefabs)
			_prefabs = (Prefabs) FindObjectOfType(typeof(Prefabs));
		
		return (_prefabs.woodFirePrefab) ? ((GameObject)Instantiate(_prefabs.woodFirePrefab)) : null;
	}
	
	public static GameObject CreateBurn()
	{
		if (!_prefabs)
			_prefabs = (Prefabs) FindObjectOfType(typeof(Prefabs));

		return (GameObject)Instantiate(_prefabs.burnPrefab);
	}
}
