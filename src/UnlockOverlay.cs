/*
 * Announces a newly unlocked character. showUnlocked pops up the background and that character's
 * image and writes the name followed by "UNLOCKED" into the label. A coroutine then hides
 * everything three seconds later, and isVisible tells other scripts whether the overlay is up.
 */
using UnityEngine;
using System.Collections;

public class UnlockOverlay : MonoBehaviour {
	public GameObject character1;
	public GameObject character2;
	public GameObject character3;
	public GameObject character4;
	public GameObject character5;
	public GameObject label;
	public GameObject bgr;
	
	public bool isVisible;

	// Use this for initialization
	void Start () {
		hide();
	}
	
	public void showUnlocked(int charId){
		isVisible = true;
		string characterName = string.Empty;
		
		// For an id outside 1 to 5, character1 is shown and the name stays empty, so the label
		// reads only "UNLOCKED" on its second line.
		GameObject characterObj = character1;

		MasterAudio.PlaySound("epiphany");
		
		switch(charId){
			case 1:{
				characterName = "SHAO LEE" ;
				characterObj = character1;
				break;
			}
			case 2:{
				characterName = "SUPER SHAOLIN" ;
				characterObj = character2;
				break;
			}
			case 3:{
				characterName = "LIN MAN";
				characterObj = character3;
				break;
			}
			case 4:{
				characterName = "SHAOLINAUT" ;
				characterObj = character4;
				break;
			}
			case 5:{
				characterName = "SHAO WU" ;
				characterObj = character5;
				break;
			}
		}
			
		bgr.SetActive(true);
		characterObj.SetActive(true);
		label.SetActive(true);
		
		// Setting Length to 0 clears the builder so it can be reused, and FinishedTextSB is called
		// once the new text has been appended.
		label.GetComponent<DynamicText>().textSB.Length = 0;
		label.GetComponent<DynamicText>().textSB.Append(characterName + "\nUNLOCKED");
		
		label.GetComponent<DynamicText>().FinishedTextSB();
		
		iTweenExtensions.ScaleFrom(bgr, new Vector3(0, 0 ,0), 0.5f, 0f);
		iTweenExtensions.ScaleFrom(characterObj, new Vector3(0, 0 ,0), 0.5f, 0f);
		iTweenExtensions.FadeFrom(label, 0, 0.5f, 0);
		
		// Each call starts its own timer, so the overlay hides 3 seconds after the earliest call
		// that is still pending.
		StartCoroutine(hideAfterDelay (3.0f));
	}
	
	IEnumerator hideAfterDelay (float delay) {
		yield return new WaitForSeconds (delay);
		hide();
	}
	
	public void hide(){
		isVisible = false;
		character1.SetActive(false);
		character2.SetActive(false);
		character3.SetActive(false);
		character4.SetActive(false);
		character5.SetActive(false);
		label.SetActive(false);
		bgr.SetActive(false);
	}
}
