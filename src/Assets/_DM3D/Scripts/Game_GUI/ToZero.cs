/*
 * Sets the object's height to 0.01 at start, keeping x and z.
 */
using UnityEngine;

[System.Serializable]
public class ToZero : MonoBehaviour
{
	public virtual void Start() {
		Vector3 position = transform.position;
		position.y = .01f;
		transform.position = position;
	}
}
