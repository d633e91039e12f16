/*
 * Holds one leaderboard's score and submitted flag. Both are stored in PlayerPrefs as ints under
 * the player key prefix, "lb_" and the ofID, with "_p" for the score and "_s" for the flag.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class Leaderboard
{
	public System.String name;

	public long ofID;

	public long score;

	public bool isSubmit;

	[System.NonSerialized]
	public static string LEADERBOARD_PREFIX = "lb_";

	public Leaderboard(System.String name, long ofID)
	{
		this.name = name;
		this.ofID = ofID;
		Reset();
	}
	private System.String GetKey()
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(PlayerProgress.GetKeyPefix(), LEADERBOARD_PREFIX), ofID.ToString());
	}
	public virtual void Reset()
	{
		score = 0L;
		isSubmit = true;
	}
	/// <summary>
	/// The current values act as defaults, so keys never saved keep what Reset set: score 0 and
	/// isSubmit true.
	/// </summary>
	public virtual void Load()
	{
		score = PlayerPrefs.GetInt(RuntimeServices.op_Addition(GetKey(), "_p"), (int)score);
		isSubmit = PlayerPrefs.GetInt(RuntimeServices.op_Addition(GetKey(), "_s"), (isSubmit) ? 1 : 0) != 0;
	}
	public virtual void Save()
	{
		// PlayerPrefs holds ints, so the score goes through an int cast on save and load.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(GetKey(), "_p"), (int)score);
		PlayerPrefs.SetInt(RuntimeServices.op_Addition(GetKey(), "_s"), isSubmit ? 1 : 0);
	}
	public override System.String ToString()
	{
		System.String text = string.Empty;
		text = RuntimeServices.op_Addition(text, "Leaderboard(");
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("name = \"", name));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("\", ofID = ", (object)ofID));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(", score = ", (object)score));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(", isSubmit = ", (object)isSubmit));
		text = RuntimeServices.op_Addition(text, ")");
		return text;
	}
}
