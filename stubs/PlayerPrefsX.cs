// Stand-in for the PlayerPrefsX helper script: booleans kept in PlayerPrefs as 1 and 0.
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static bool GetBool(string name)
	{
		return GetBool(name, false);
	}

	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
	}
}
