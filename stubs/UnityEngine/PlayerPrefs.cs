// Stand-in for UnityEngine.PlayerPrefs (Unity engine, not rebuilt): typed keys kept in the text file StandIn.PrefsFile, two lines a key.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		internal static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, object>();
					if (StandIn.PrefsFile != null && File.Exists(StandIn.PrefsFile))
					{
						string[] lines = File.ReadAllText(StandIn.PrefsFile).Split('\n');
						for (int i = 0; i + 1 < lines.Length; i += 2)
						{
							if (lines[i + 1].Length == 0)
							{
								continue;
							}
							string v = Unescape(lines[i + 1].Substring(1));
							char type = lines[i + 1][0];
							data[Unescape(lines[i])] = type == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
						}
					}
				}
				return data;
			}
		}

		internal static void Forget()
		{
			data = null;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Every call writes the whole file at once here, through Save; Unity keeps changes in
		/// memory and writes them to disk only on Save or when the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}

		public static void Save()
		{
			if (StandIn.PrefsFile == null)
			{
				return;
			}
			var b = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in Data)
			{
				char type = pair.Value is int ? 'i' : 's';
				string v = string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value);
				b.Append(Escape(pair.Key)).Append('\n').Append(type).Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(StandIn.PrefsFile, b.ToString());
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? "");
		}
	}
}
