/*
 * Merges two strings character by character, keeping the higher character at each position and
 * padding the shorter string with spaces, so "ab" against "b" gives "bb".
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class BlobString : Blob
{
	public BlobString(string key, int length) : base(key, length) {}
	public override string SelectMax(string value1, string value2)
	{
		int maxLength = Mathf.Max(value1.Length, value2.Length);
		string text = string.Empty;
		for (int i = 0; i < maxLength; i++)
		{
			char char1 = (i < value1.Length) ? value1[i] : " "[0];
			char char2 = (i < value2.Length) ? value2[i] : " "[0];
			text = RuntimeServices.op_Addition(text, (object)((char1 > char2) ? char1 : char2));
		}
		return text;
	}

}
