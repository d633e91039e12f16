/*
 * Setting canBoom triggers once: it plays the animation, enables the emitter and destroys the
 * listed objects.
 */
using UnityEngine;

[System.Serializable]
public class FakeBoom : MonoBehaviour
{
	public bool canBoom; 
	public ParticleEmitter fx;
	public GameObject[] toDestroy;
	
	public virtual void Update()
	{
		if(canBoom)
		{
			canBoom = false;
			animation.Play();
			fx.enabled = true;
			
			foreach(GameObject go in toDestroy)
				Destroy(go);
		}
	}
}
