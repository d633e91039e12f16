/*
 * On enable, renders the main camera once into a screen-sized texture, puts that texture on this
 * object's material, and turns off the camera and this renderer. On disable, the camera is
 * re-enabled and the texture destroyed.
 */
using UnityEngine;

public class RenderToTexture : MonoBehaviour
{
	RenderTexture rt;
	Camera cam;

	public void OnEnable ()
	{
		cam = Camera.main;
        rt = new RenderTexture(Screen.width, Screen.height, 24);
		cam.targetTexture = rt;
		cam.Render();
		cam.targetTexture = null;
		
		if (GetComponent<Renderer> () != null) {
			GetComponent<Renderer> ().sharedMaterial.mainTexture = rt;
			cam.enabled = false;
			GetComponent<Renderer> ().enabled = false;
		}
	}

	public void OnDisable ()
	{
		cam.enabled = true;
		Destroy (rt);
	}
}
