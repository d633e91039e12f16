/*
 * Places itself at the bottom face of the parent's box collider and scales to 0.3 of the box's
 * horizontal diagonal. For example, size (4,2,3) gives a local y of -1 and a scale of 1.5. It then
 * spins about y once every ten seconds.
 */
using UnityEngine;

[System.Serializable]
public class LookAtRotate : MonoBehaviour
{
	public virtual void Start() {
		
		BoxCollider bc = transform.parent.collider as BoxCollider;
		Vector3 size = bc.size;
		Vector3 pos = transform.localPosition;
		pos.y = size.y*(-0.5f);
		transform.localPosition = pos;
		size.y = 0;
		transform.localScale = Vector3.one * size.magnitude*0.3f;
	}
	
	public virtual void LateUpdate() {
		if(Camera.main == null)
			return;
		
		Quaternion rot = transform.localRotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = Mathf.Repeat(-Time.fixedTime*0.1f, 1)*360;
		rot.eulerAngles = euler;
		transform.localRotation = rot;
	}
}
