/*
 * Static helper that opens a URL with Application.OpenURL.
 */
using UnityEngine;

[System.Serializable]
public class AlwaysFullScreen : MonoBehaviour
{
	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}
}
