/*
 * Shows an unlock banner for one character: a background, that character's image and a label with
 * its name, scaled and faded in and then hidden after three seconds. Character images are found at
 * startup by position, so list index j holds child "character(j+1)". showUnlocked takes the same
 * zero-based id that indexes GlobalData.characterNames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DynamicTextParsing;

public class SlotUnlockOverlay : MonoBehaviour {
	public GameObject characterHolder;
	public GameObject label;
	public GameObject bgr;
	public bool isVisible;
	private List<GameObject> characters;

	private void Awake(){
		// The list is created in Awake, so hide() can run before Start and find it empty rather
		// than null.
		characters = new List<GameObject>();
	}

	// Use this for initialization
	private void Start () {
		for(int j = 0;j<GlobalData.characterNames.Count;j++){
			GameObject currentChar = GameObject.Find(this.name+"/characterHolder/character"+(j+1));
			characters.Add(currentChar);
		}
		hide();
	}

	public void showUnlocked(int charId){
		isVisible = true;
		string charactername="";
		GameObject currentUnlockedChar = null;

		MasterAudio.PlaySound("epiphany");
		// One id indexes both the image list and the names, so id 0 shows child "character1".
		currentUnlockedChar = characters[charId];
		charactername = GlobalData.characterNames[charId];
		bgr.SetActive(true);
		currentUnlockedChar.SetActive(true);
		label.SetActive(true);


		label.GetComponent<DynamicText>().textSB.Length = 0;
		label.GetComponent<DynamicText>().textSB.Append(charactername+ "\nUNLOCKED");

		label.GetComponent<DynamicText>().FinishedTextSB();
		bgr.ScaleFrom(new Vector3(0f,0f),0.5f,0);
		currentUnlockedChar.ScaleFrom(new Vector3(0f,0f),0.5f,0);
		label.FadeFrom(0,0.5f);
		// Hides the banner after 3 s, whatever isVisible says.
		StartCoroutine(hideAfterDelay(3.0f));
	}

	private IEnumerator hideAfterDelay(float delay){
		yield return new WaitForSeconds(delay);
		hide();
	}

	public void hide(){
		//hide all the characters
		for(int j=0;j<characters.Count;j++){
			// Find returns null for a missing child, so null entries are skipped.
			if(characters[j]!=null){
				characters[j].SetActive(false);
			}
		}

		isVisible = false;
		label.SetActive(false);
		bgr.SetActive(false);
	}
}
