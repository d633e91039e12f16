/*
 * Holds one achievement's unlocked and submitted flags. Each flag is stored in PlayerPrefs as an
 * int of 0 or 1, under the player key prefix, "a_" and the ofID, with "_u" or "_s" appended.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class Achievement
{
	public System.String title;

	public System.String description;

	public long ofID;

	public bool isUnlock;

	public bool isSubmit;

	[System.NonSerialized]
	public static string ACHIEVEMENT_PREFIX = "a_";

	public Achievement(System.String title, System.String description, long ofID)
	{
		this.title = title;
		this.description = description;
		this.ofID = ofID;
		Reset();
	}
	/// <summary>
	/// For ofID 42, the flags are stored under the prefix followed by "a_42_u" and "a_42_s".
	/// </summary>
	private System.String GetKey()
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(PlayerProgress.GetKeyPefix(), ACHIEVEMENT_PREFIX), ofID.ToString());
	}
	public virtual void Reset()
	{
		isUnlock = false;
		isSubmit = true;
	}
	/// <summary>
	/// A missing key reads as 0, so a never-saved achievement loads with isSubmit false, whereas
	/// Reset sets it true.
	/// </summary>
	public virtual void Load()
	{
		isUnlock = PlayerPrefs.GetInt(RuntimeServices.op_Addition(GetKey(), "_u"), 0) != 0;
		isSubmit = PlayerPrefs.GetInt(RuntimeServices.op_Addition(GetKey(), "_s"), 0) != 0;
	}
	public virtual void Save()
	{
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(GetKey(), "_u"), isUnlock ? 1 : 0);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(GetKey(), "_s"), isSubmit ? 1 : 0);
	}
	public override System.String ToString()
	{
		System.String text = string.Empty;
		text = RuntimeServices.op_Addition(text, "Achievement(");
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("title = \"", title));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("\", description = \"", description));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("\", ofID = ", (object)ofID));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(", isUnlock = ", (object)isUnlock));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(", isSubmit = ", (object)isSubmit));
		text = RuntimeServices.op_Addition(text, ")");
		return text;
	}
}
