/*
 * Localization languages with DEFAULT at zero; TOTAL equals the count of the entries before it.
 */
using UnityEngine;

[System.Serializable]
public enum LOCALIZATION
{
	DEFAULT = 0,
	RUSSIAN,
	ENGLISH,
	GERMAN,
	FRENCH,
	ITALIAN,
	SPANISH,
	PORTUGUESE,
	TOTAL
}
