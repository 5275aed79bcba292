/*
 * Shows one of three pose objects (standing, leaning right or leaning left) for the character
 * whose id is selected. Each character has its own three inspector fields. setCharacter hides
 * every one of them, copies the chosen character's three into the selection fields and shows the
 * standing pose; setState then switches which of those three is active. Start applies the saved
 * character selection, and Shaolin.balance calls setState on every balancing frame to match the
 * figure's tilt, so pose changes happen far more often than character changes.
 */
using UnityEngine;

public class ShaolinAnimation : MonoBehaviour {

	/// <summary>
	/// Poses of the character with id 0; each characterN group serves id N-1 in setCharacter.
	/// </summary>
	public GameObject character1_std;
	public GameObject character1_right;
	public GameObject character1_left;

	/// <summary>
	/// Id 1; the groups continue in this order up to character32.
	/// </summary>
	public GameObject character2_std;
	public GameObject character2_right;
	public GameObject character2_left;

	public GameObject character3_std;
	public GameObject character3_right;
	public GameObject character3_left;

	public GameObject character4_std;
	public GameObject character4_right;
	public GameObject character4_left;

	public GameObject character5_std;
	public GameObject character5_right;
	public GameObject character5_left;

	public GameObject character6_std;
	public GameObject character6_right;
	public GameObject character6_left;

	public GameObject character7_std;
	public GameObject character7_right;
	public GameObject character7_left;

	/// <summary>
	/// The character8 group serves id 7, which ShaolinSpecialJump also lists for a special jump
	/// animation.
	/// </summary>
	public GameObject character8_std;
	public GameObject character8_right;
	public GameObject character8_left;

	public GameObject character9_std;
	public GameObject character9_right;
	public GameObject character9_left;

	public GameObject character10_std;
	public GameObject character10_right;
	public GameObject character10_left;

	public GameObject character11_std;
	public GameObject character11_right;
	public GameObject character11_left;

	public GameObject character12_std;
	public GameObject character12_right;
	public GameObject character12_left;

	public GameObject character13_std;
	public GameObject character13_right;
	public GameObject character13_left;

	public GameObject character14_std;
	public GameObject character14_right;
	public GameObject character14_left;

	public GameObject character15_std;
	public GameObject character15_right;
	public GameObject character15_left;

	public GameObject character16_std;
	public GameObject character16_right;
	public GameObject character16_left;

	public GameObject character17_std;
	public GameObject character17_right;
	public GameObject character17_left;

	public GameObject character18_std;
	public GameObject character18_right;
	public GameObject character18_left;

	public GameObject character19_std;
	public GameObject character19_right;
	public GameObject character19_left;

	public GameObject character20_std;
	public GameObject character20_right;
	public GameObject character20_left;

	public GameObject character21_std;
	public GameObject character21_right;
	public GameObject character21_left;

	public GameObject character22_std;
	public GameObject character22_right;
	public GameObject character22_left;

	public GameObject character23_std;
	public GameObject character23_right;
	public GameObject character23_left;

	public GameObject character24_std;
	public GameObject character24_right;
	public GameObject character24_left;

	public GameObject character25_std;
	public GameObject character25_right;
	public GameObject character25_left;

	public GameObject character26_std;
	public GameObject character26_right;
	public GameObject character26_left;

	public GameObject character27_std;
	public GameObject character27_right;
	public GameObject character27_left;

	public GameObject character28_std;
	public GameObject character28_right;
	public GameObject character28_left;

	public GameObject character29_std;
	public GameObject character29_right;
	public GameObject character29_left;

	public GameObject character30_std;
	public GameObject character30_right;
	public GameObject character30_left;

	public GameObject character31_std;
	public GameObject character31_right;
	public GameObject character31_left;

	/// <summary>
	/// Id 31, the highest id setCharacter handles.
	/// </summary>
	public GameObject character32_std;
	public GameObject character32_right;
	public GameObject character32_left;


	/// <summary>
	/// The current character's poses, set by setCharacter and toggled by setState; they stay null
	/// until setCharacter has matched an id.
	/// </summary>
	GameObject selectedChar_std;
	GameObject selectedChar_right;
	GameObject selectedChar_left;


	/// <summary>
	/// setState matches the literals "std", "right" and "left", so these non-readonly fields must
	/// keep those values or pose changes will match no case.
	/// </summary>
	public static string STD = "std";
	public static string RIGHT = "right";
	public static string LEFT = "left";

	void Start(){
		// Runs when the component starts, so the saved character shows without any other call.
		setCharacter(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER));
	}

	public void setCharacter(int id){
		
		// Hiding all characters first leaves nothing of the previous one visible after a switch.
		hideCharacterGfx();
		
		// Ids 0 to 31 map to the fields one number higher, so id 12 uses character13. Any other id
		// matches no case and keeps the previous selection, whose standing pose the final setState
		// shows again.
		switch(id){
		case 0:
			selectedChar_std = character1_std;
			selectedChar_right = character1_right;
			selectedChar_left = character1_left;
			break;
		// Id 1 uses the character2 group; each later case keeps the same offset of one.
		case 1:
			selectedChar_std = character2_std;
			selectedChar_right = character2_right;
			selectedChar_left = character2_left;
			break;
		case 2:
			selectedChar_std = character3_std;
			selectedChar_right = character3_right;
			selectedChar_left = character3_left;
			break;
		case 3:
			selectedChar_std = character4_std;
			selectedChar_right = character4_right;
			selectedChar_left = character4_left;
			break;
		case 4:
			selectedChar_std = character5_std;
			selectedChar_right = character5_right;
			selectedChar_left = character5_left;
			break;
		case 5:
			selectedChar_std = character6_std;
			selectedChar_right = character6_right;
			selectedChar_left = character6_left;
			break;
		case 6:
			selectedChar_std = character7_std;
			selectedChar_right = character7_right;
			selectedChar_left = character7_left;
			break;
		case 7:
			selectedChar_std = character8_std;
			selectedChar_right = character8_right;
			selectedChar_left = character8_left;
			break;
		case 8:
			selectedChar_std = character9_std;
			selectedChar_right = character9_right;
			selectedChar_left = character9_left;
			break;
		case 9:
			selectedChar_std = character10_std;
			selectedChar_right = character10_right;
			selectedChar_left = character10_left;
			break;
		case 10:
			selectedChar_std = character11_std;
			selectedChar_right = character11_right;
			selectedChar_left = character11_left;
			break;
		case 11:
			selectedChar_std = character12_std;
			selectedChar_right = character12_right;
			selectedChar_left = character12_left;
			break;
		case 12:
			selectedChar_std = character13_std;
			selectedChar_right = character13_right;
			selectedChar_left = character13_left;
			break;
		case 13:
			selectedChar_std = character14_std;
			selectedChar_right = character14_right;
			selectedChar_left = character14_left;
			break;
		case 14:
			selectedChar_std = character15_std;
			selectedChar_right = character15_right;
			selectedChar_left = character15_left;
			break;
		case 15:
			selectedChar_std = character16_std;
			selectedChar_right = character16_right;
			selectedChar_left = character16_left;
			break;
		case 16:
			selectedChar_std = character17_std;
			selectedChar_right = character17_right;
			selectedChar_left = character17_left;
			break;
		case 17:
			selectedChar_std = character18_std;
			selectedChar_right = character18_right;
			selectedChar_left = character18_left;
			break;
		case 18:
			selectedChar_std = character19_std;
			selectedChar_right = character19_right;
			selectedChar_left = character19_left;
			break;
		case 19:
			selectedChar_std = character20_std;
			selectedChar_right = character20_right;
			selectedChar_left = character20_left;
			break;
		case 20:
			selectedChar_std = character21_std;
			selectedChar_right = character21_right;
			selectedChar_left = character21_left;
			break;
		case 21:
			selectedChar_std = character22_std;
			selectedChar_right = character22_right;
			selectedChar_left = character22_left;
			break;
		case 22:
			selectedChar_std = character23_std;
			selectedChar_right = character23_right;
			selectedChar_left = character23_left;
			break;
		case 23:
			selectedChar_std = character24_std;
			selectedChar_right = character24_right;
			selectedChar_left = character24_left;
			break;
		case 24:
			selectedChar_std = character25_std;
			selectedChar_right = character25_right;
			selectedChar_left = character25_left;
			break;
		case 25:
			selectedChar_std = character26_std;
			selectedChar_right = character26_right;
			selectedChar_left = character26_left;
			break;
		case 26:
			selectedChar_std = character27_std;
			selectedChar_right = character27_right;
			selectedChar_left = character27_left;
			break;
		case 27:
			selectedChar_std = character28_std;
			selectedChar_right = character28_right;
			selectedChar_left = character28_left;
			break;
		case 28:
			selectedChar_std = character29_std;
			selectedChar_right = character29_right;
			selectedChar_left = character29_left;
			break;
		case 29:
			selectedChar_std = character30_std;
			selectedChar_right = character30_right;
			selectedChar_left = character30_left;
			break;
		case 30:
			selectedChar_std = character31_std;
			selectedChar_right = character31_right;
			selectedChar_left = character31_left;
			break;
		// Id 31, the last case; a character added later needs its own case here.
		case 31:
			selectedChar_std = character32_std;
			selectedChar_right = character32_right;
			selectedChar_left = character32_left;
			break;

		}	
		
		// After the hide, this leaves the standing pose as the only active one.
		setState(STD);
		
	}
	
	/// <summary>
	/// Activates one of the selected character's three poses and deactivates the other two; any
	/// other string changes nothing. It touches only the selected character, so poses of other
	/// characters stay as hideCharacterGfx left them.
	/// </summary>
	public void setState(string state){
		switch(state){
			// Standing pose, used while the tilt stays between -25 and 25 degrees and after every
			// setCharacter.
			case "std":
				selectedChar_std.SetActive(true);
				selectedChar_right.SetActive(false);
				selectedChar_left.SetActive(false);
				break;
			// Right pose, chosen by Shaolin when the tilt exceeds 25 degrees.
			case "right":
				selectedChar_std.SetActive(false);
				selectedChar_right.SetActive(true);
				selectedChar_left.SetActive(false);
				break;
			// Left pose, chosen when the tilt is below -25 degrees.
			case "left":
				selectedChar_std.SetActive(false);
				selectedChar_right.SetActive(false);
				selectedChar_left.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Deactivates all 96 pose objects, three for each of characters 1 to 32, whether or not they
	/// are selected; every slot must be assigned in the inspector for this to run through.
	/// </summary>
	void hideCharacterGfx(){
		character1_std.SetActive(false);
		character1_right.SetActive(false);
		character1_left.SetActive(false);
		
		// The same three calls repeat for every character group down to character32.
		character2_std.SetActive(false);
		character2_right.SetActive(false);
		character2_left.SetActive(false);
		
		character3_std.SetActive(false);
		character3_right.SetActive(false);
		character3_left.SetActive(false);
		
		character4_std.SetActive(false);
		character4_right.SetActive(false);
		character4_left.SetActive(false);
		
		character5_std.SetActive(false);
		character5_right.SetActive(false);
		character5_left.SetActive(false);
		
		character6_std.SetActive(false);
		character6_right.SetActive(false);
		character6_left.SetActive(false);
		
		character7_std.SetActive(false);
		character7_right.SetActive(false);
		character7_left.SetActive(false);
		
		character8_std.SetActive(false);
		character8_right.SetActive(false);
		character8_left.SetActive(false);
		
		character9_std.SetActive(false);
		character9_right.SetActive(false);
		character9_left.SetActive(false);
		
		character10_std.SetActive(false);
		character10_right.SetActive(false);
		character10_left.SetActive(false);
		
		character11_std.SetActive(false);
		character11_right.SetActive(false);
		character11_left.SetActive(false);
		
		character12_std.SetActive(false);
		character12_right.SetActive(false);
		character12_left.SetActive(false);
		
		character13_std.SetActive(false);
		character13_right.SetActive(false);
		character13_left.SetActive(false);
		
		character14_std.SetActive(false);
		character14_right.SetActive(false);
		character14_left.SetActive(false);
		
		character15_std.SetActive(false);
		character15_right.SetActive(false);
		character15_left.SetActive(false);
		
		character16_std.SetActive(false);
		character16_right.SetActive(false);
		character16_left.SetActive(false);
		
		character17_std.SetActive(false);
		character17_right.SetActive(false);
		character17_left.SetActive(false);
		
		character18_std.SetActive(false);
		character18_right.SetActive(false);
		character18_left.SetActive(false);
		
		character19_std.SetActive(false);
		character19_right.SetActive(false);
		character19_left.SetActive(false);
		
		character20_std.SetActive(false);
		character20_right.SetActive(false);
		character20_left.SetActive(false);
		
		character21_std.SetActive(false);
		character21_right.SetActive(false);
		character21_left.SetActive(false);
		
		character22_std.SetActive(false);
		character22_right.SetActive(false);
		character22_left.SetActive(false);
		
		character23_std.SetActive(false);
		character23_right.SetActive(false);
		character23_left.SetActive(false);
		
		character24_std.SetActive(false);
		character24_right.SetActive(false);
		character24_left.SetActive(false);
		
		character25_std.SetActive(false);
		character25_right.SetActive(false);
		character25_left.SetActive(false);
		
		character26_std.SetActive(false);
		character26_right.SetActive(false);
		character26_left.SetActive(false);
		
		character27_std.SetActive(false);
		character27_right.SetActive(false);
		character27_left.SetActive(false);
		
		character28_std.SetActive(false);
		character28_right.SetActive(false);
		character28_left.SetActive(false);
		
		character29_std.SetActive(false);
		character29_right.SetActive(false);
		character29_left.SetActive(false);
		
		character30_std.SetActive(false);
		character30_right.SetActive(false);
		character30_left.SetActive(false);
		
		character31_std.SetActive(false);
		character31_right.SetActive(false);
		character31_left.SetActive(false);
		
		// Adding a character takes three new fields, a case in setCharacter and a block here.
		character32_std.SetActive(false);
		character32_right.SetActive(false);
		character32_left.SetActive(false);
	}
}
