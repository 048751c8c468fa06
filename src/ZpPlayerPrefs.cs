using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game's own saved values, kept in the file ZPPREFS of the persistent data folder. Set and
/// Delete change the values in memory; Save writes them all. The file is read once, by Load or the
/// first read or write: a later Load keeps what is in memory, saved or not.
/// </summary>
public class ZpPlayerPrefs
{
	private static readonly string _FILENAME_ = "ZPPREFS";

	// Under key + this suffix, SetUserUIDWithKey keeps the UID of the user that saved the key.
	private static readonly string _USERUID_ = "_USERUID";

	private static Dictionary<string, string> m_Values;

	private static Dictionary<string, string> Values
	{
		get
		{
			if (m_Values == null)
			{
				Load();
			}
			return m_Values;
		}
	}

	public static void Load()
	{
		if (m_Values != null)
			return;
		m_Values = new Dictionary<string, string>();
		string strpath = Application.persistentDataPath + "/" + _FILENAME_;
		if (!File.Exists(strpath))
		{
			return;
		}
		using (FileStream file = File.OpenRead(strpath))
		using (BinaryReader reader = new BinaryReader(file))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				string key = reader.ReadString();
				m_Values[key] = reader.ReadString();
			}
		}
	}

	public static void Save()
	{
		string strpath = Application.persistentDataPath + "/" + _FILENAME_;
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream file = File.Create(strpath))
		using (BinaryWriter writer = new BinaryWriter(file))
		{
			writer.Write(Values.Count);
			foreach (KeyValuePair<string, string> pair in Values)
			{
				writer.Write(pair.Key);
				writer.Write(pair.Value);
			}
		}
	}

	public static bool HasKey(string key)
	{
		return Values.ContainsKey(key);
	}

	public static void DeleteKey(string key)
	{
		Values.Remove(key);
	}

	public static void SetString(string key, string value)
	{
		Values[key] = value;
	}

	public static string GetString(string key, string defaultValue = "")
	{
		string value;
		return Values.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		int value;
		return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
	}

	public static void SetInt64(string key, long value)
	{
		SetString(key, value.ToString());
	}

	public static long GetInt64(string key, long defaultValue = 0)
	{
		long value;
		return long.TryParse(GetString(key, null), out value) ? value : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue = 0.0f)
	{
		float value;
		return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	/// <summary>
	/// Records the current user as the owner of key.
	/// </summary>
	public static void SetUserUIDWithKey(string key)
	{
		SetInt64(key + _USERUID_, CurrentUserUID());
	}

	/// <summary>
	/// True when key was last recorded by SetUserUIDWithKey for the current user.
	/// </summary>
	public static bool IsSameSaveUserUID(string key)
	{
		return HasKey(key + _USERUID_) && GetInt64(key + _USERUID_) == CurrentUserUID();
	}

	private static long CurrentUserUID()
	{
		return ZpGlobals.PlayerManagerIsNull() ? 0 : ZpGlobals.PlayerM.GetUserUID();
	}
}
