/*
 * Keeps a fixed number of string slots under one key. Each slot is stored in PlayerPrefs, and a
 * separate copy can go under keys starting with "OF_". Loading and setting both pass the new value
 * through SelectMax against the current one, so each subclass decides how values merge: the base
 * keeps the incoming value, and BlobInt keeps the larger number.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class Blob
{
	protected System.String key;

	protected int length;

	protected System.String[] values;

	[System.NonSerialized]
	public static string BLOB_PREFIX = "bl_";

	public Blob()
	{
		this.key = string.Empty;
		this.length = 0;
		Builtins.print(ToString());
	}
	public Blob(System.String key, int length)
	{
		this.key = key;
		this.length = length;
		this.Reset();
	}
	public virtual System.String GetKey()
	{
		return key;
	}
	/// <summary>
	/// Slot keys use a three-digit index: key "lv" at slot 7 becomes the player prefix followed by
	/// "bl_lv_007". GetForOFKey gives "OF_bl_lv_007", with no player prefix.
	/// </summary>
	private System.String GetKey(int index)
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(PlayerProgress.GetKeyPefix(), BLOB_PREFIX), key), "_"), index.ToString("000"));
	}
	protected virtual System.String GetForOFKey(int index)
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("OF_", BLOB_PREFIX), key), "_"), index.ToString("000"));
	}
	public virtual System.String[] GetForOFPlayerPrefs()
	{
		System.String[] keys = new System.String[length];
		for (int i = 0; i < values.Length; i++)
		{
			keys[i] = GetForOFKey(i);
		}
		return keys;
	}
	public virtual void Reset()
	{
		values = new System.String[length];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = string.Empty;
		}
	}
	/// <summary>
	/// Stored values are merged into the current ones and written back. A slot missing from storage
	/// keeps its current value and is saved.
	/// </summary>
	public virtual void Load()
	{
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = SelectMax(PlayerPrefs.GetString(GetKey(i), values[i]), values[i]);
		}
		Save();
	}
	public virtual void Save()
	{
		for (int i = 0; i < values.Length; i++)
		{
			Save(i);
		}
	}
	public virtual void Save(int id)
	{
		PlayerPrefs.SetString(GetKey(id), values[id]);
	}
	public virtual void SaveForOF()
	{
		for (int i = 0; i < values.Length; i++)
		{
			PlayerPrefs.SetString(GetForOFKey(i), values[i]);
		}
	}
	public virtual void LoadFromOF()
	{
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = SelectMax(PlayerPrefs.GetString(GetForOFKey(i), values[i]), values[i]);
		}
		Save();
	}
	public virtual System.String SelectMax(System.String value1, System.String value2)
	{
		return value1;
	}
	public override string ToString()
	{
		string text = string.Empty;
		text = RuntimeServices.op_Addition(text, "Blob(");
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition("key = \"", key));
		text = RuntimeServices.op_Addition(text, "\", values = [");
		for (int i = 0; i < length; i++)
		{
			if (i > 0)
			{
				text = RuntimeServices.op_Addition(text, ", ");
			}
			text = RuntimeServices.op_Addition(text, values[i]);
		}
		text = RuntimeServices.op_Addition(text, "])");
		return text;
	}
	/// <summary>
	/// The value is merged through SelectMax before it is stored, and the slot is saved at once.
	/// </summary>
	public virtual void SetValue(int id, string value)
	{
		value = SelectMax(value, values[id]);
		values[id] = value;
		Save(id);
	}
	public virtual string GetValue(int id)
	{
		return values[id];
	}
}

[System.Serializable]
public class BlobInt : Blob
{
	public BlobInt(string key, int length) : base(key, length) {}
	/// <summary>
	/// Slots start as "0" so that SelectMax can parse them as numbers.
	/// </summary>
	public override void Reset()
	{
		values = new string[length];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = "0";
		}
	}
	/// <summary>
	/// An empty incoming value keeps the current one. Otherwise both are parsed and the larger is
	/// kept as text, so "7" against "12" gives "12".
	/// </summary>
	public override string SelectMax(string value1, string value2)
	{
		return (value1.Length > 0) ? Mathf.Max(UnityBuiltins.parseInt(value2), UnityBuiltins.parseInt(value1)).ToString() : value2;
	}
}
