using UnityEngine;

/// <summary>
/// Settings kept across starts (remembered account, password, music and display switches).
/// An unsaved key reads as an empty string.
/// </summary>
public class StoringInformation
{
	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}
}
