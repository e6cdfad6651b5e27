// Stand-in for the CryptoPlayerPrefs asset (CryptoPlayerPrefs, CryptoPlayerPrefsX) and ArrayPrefs2's PlayerPrefsX: kept in the engine's PlayerPrefs, unencrypted.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class CryptoPlayerPrefs
{
	public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
	public static void SetInt(string key, int val) => PlayerPrefs.SetInt(key, val);
	public static string GetString(string key, string defaultValue = "") => PlayerPrefs.GetString(key, defaultValue);
	public static void SetString(string key, string val) => PlayerPrefs.SetString(key, val);
	public static long GetLong(string key, long defaultValue)
		=> long.TryParse(PlayerPrefs.GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : defaultValue;
	public static void SetLong(string key, long val) => PlayerPrefs.SetString(key, val.ToString(CultureInfo.InvariantCulture));
	public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);
}

/// <summary>Arrays and vectors as invariant text, comma separated.</summary>
public static class CryptoPlayerPrefsX
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray.Select(i => i.ToString(inv))));
		return true;
	}
	/// <summary>Null when nothing is saved under the key (the game checks for that).</summary>
	public static int[] GetIntArray(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return null;
		string s = PlayerPrefs.GetString(key);
		return s.Length == 0 ? new int[0] : s.Split(',').Select(x => int.Parse(x, inv)).ToArray();
	}
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
		=> GetIntArray(key) ?? Enumerable.Repeat(defaultValue, defaultSize).ToArray();

	public static bool SetVector3(string key, Vector3 vector)
	{
		PlayerPrefs.SetString(key, vector.x.ToString(inv) + "," + vector.y.ToString(inv) + "," + vector.z.ToString(inv));
		return true;
	}
	public static Vector3 GetVector3(string key) => GetVector3(key, Vector3.zero);
	public static Vector3 GetVector3(string key, Vector3 defaultValue)
	{
		string[] p = PlayerPrefs.GetString(key).Split(',');
		return p.Length == 3 ? new Vector3(float.Parse(p[0], inv), float.Parse(p[1], inv), float.Parse(p[2], inv)) : defaultValue;
	}
}

public static class PlayerPrefsX
{
	public static bool SetBool(string name, bool value)
	{
		// Here a failing PlayerPrefs write throws out of SetBool, which otherwise always returns
		// true; ArrayPrefs2's SetBool catches the exception and returns false instead.
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}
}
