using UnityEngine;

/// <summary>
/// Saved flags, numbers and strings of the opening screen and the gifts.
/// </summary>
public class DataUtil
{
	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	/// <summary>
	/// string.Empty when the key was never set.
	/// </summary>
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
