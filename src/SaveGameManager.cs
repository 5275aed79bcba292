using UnityEngine;

/// <summary>
/// The saved game state, kept in PlayerPrefs as ints. The character keys are "character" + id and
/// the product values of PaymentManager are these keys, so a purchase unlocks what it names.
/// </summary>
public static class SaveGameManager {
	
	public static string TUTORIAL_DONE = "tutorialDone";
	public static string ADS_DEACTIVATED = "adsDeactivated";
	public static string HIGHSCORE = "highscore";
	public static string SELECTED_CHARACTER = "selectedCharacter";
	public static string CHARACTER2 = "character2";
	public static string CHARACTER3 = "character3";
	public static string CHARACTER4 = "character4";
	public static string CHARACTER5 = "character5";
	public static string CHARACTER6 = "character6";
	public static string ALL_CHARACTERS = "allCharacters";
	
	private static string DEFAULT_CHARACTER = "character0";
	
	/// <summary>
	/// Runs once per app start; on a first run the default character is unlocked. Saved values are
	/// left as they are.
	/// </summary>
	public static void init() {
		if(!PlayerPrefs.HasKey(DEFAULT_CHARACTER)) {
			updateValue(DEFAULT_CHARACTER, 1);
		}
	}
	
	/// <summary>
	/// A key never saved reads 0.
	/// </summary>
	public static int getValue(string key) {
		return PlayerPrefs.GetInt(key);
	}
	
	public static void updateValue(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}
}
