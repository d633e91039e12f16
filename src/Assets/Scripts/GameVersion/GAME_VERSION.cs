using UnityEngine;

/// <summary>
/// Game builds numbered from zero; TOTAL equals the count of the entries before it, which is 11.
/// </summary>
[System.Serializable]
public enum GAME_VERSION
{
	iPhonePaid = 0,
	iPhoneFree,
	iPadPaid,
	iPadFree,
	AndroidMarket,
	AndroidAmazonPaid,
	AndroidAmazonFree,
	AndroidGetJar,
	MacOSPaid,
	MacOSFree,
	Windows,
	TOTAL
}
