/*
 * A bool reads true only when stored as exactly 1; a missing key or any other number reads false,
 * and GetInt passes straight through.
 */
using UnityEngine;

// PlayerPrefs with bools, kept as 1 or 0.
public class PlayerPrefsX {

	public static bool GetBool(string name) {
		return PlayerPrefs.GetInt(name, 0) == 1;
	}

	public static void SetBool(string name, bool value) {
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static int GetInt(string name, int defaultValue) {
		return PlayerPrefs.GetInt(name, defaultValue);
	}
}
