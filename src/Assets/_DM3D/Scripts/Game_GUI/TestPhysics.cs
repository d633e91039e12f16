/*
 * Puts every rigidbody in this object's hierarchy to sleep on Awake, visiting children depth
 * first.
 */
using UnityEngine;

[System.Serializable]
public class TestPhysics : MonoBehaviour
{
	private void SleepRecursively(Transform tr)
	{
		Rigidbody rb = tr.rigidbody;
		if(rb)
			rb.Sleep();
		
		foreach(Transform child in tr)
			SleepRecursively(child);
	}
	
	public virtual void Awake() {
		SleepRecursively(transform);
	}
}
