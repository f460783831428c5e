/*
 * Keeps the rated flag in PlayerPrefs as 1 or 0; an unset key reads false.
 */
using UnityEngine;

public class PreferenceManager
{
	public const string HAS_RATED_US = "HAS_RATED_US";

	public static bool HasRatedUs
	{
		get { return PlayerPrefs.GetInt(HAS_RATED_US) > 0; }
		set { PlayerPrefs.SetInt(HAS_RATED_US, value ? 1 : 0); }
	}
}
