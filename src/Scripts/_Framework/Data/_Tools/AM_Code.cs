/*
 * Static wrappers that read and write integers in PlayerPrefs, giving the default when a key is
 * absent.
 */
using UnityEngine;

[System.Serializable]
public class AM_Code
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
