/*
 * Calls PlayerProgressDM3D.AddPlayerProgressDM3D on wake, then loads the main scene asynchronously
 * on start.
 */
using UnityEngine;

[System.Serializable]
public class __Loader : MonoBehaviour
{
	public __Loader() {}
	public virtual void Awake()
	{
		PlayerProgressDM3D.AddPlayerProgressDM3D();
	}
	public virtual void Start()
	{
		Application.LoadLevelAsync("01_main_env");
	}
}
