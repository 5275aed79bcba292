/*
 * Pause overlay driven by two CallbackButtons, found as children under this object's current name.
 * show() disables the skip area, enables the buttons, mutes audio, turns on PauseCamera and
 * freezes time. hide() reverses each of those steps. Start() ends by calling hide(), so the
 * overlay starts hidden with time running.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	
	private bool touchEnabled;
	private string touchedButton;
	private GameObject pauseContinueButton;
	private GameObject homeButton;
	
	void Start() {
		
		touchEnabled = true;
		touchedButton = "";
		
		pauseContinueButton = GameObject.Find(name + "/pauseContinue_btn");
		homeButton = GameObject.Find(name + "/home_btn");
		
		pauseContinueButton.GetComponent<CallbackButton>().init(continueGame, "");
		homeButton.GetComponent<CallbackButton>().init(gotoHomeScreen, "");
		
		pauseContinueButton.GetComponent<CallbackButton>().disable();
		homeButton.GetComponent<CallbackButton>().disable();
		
		hide();
	}
	
	public void show() {
		
		GameCore.instance.disableSkipArea();
		
		pauseContinueButton.GetComponent<CallbackButton>().enable();
		homeButton.GetComponent<CallbackButton>().enable();
		
		MasterAudio.MuteEverything();
		
		touchEnabled = true;
		GameObject.Find("PauseCamera").camera.enabled = true;
		
		Time.timeScale = 0.0f;
	}
	
	public void hide() {
		
		GameCore.instance.enableSkipArea();
		
		pauseContinueButton.GetComponent<CallbackButton>().disable();
		homeButton.GetComponent<CallbackButton>().disable();
		
		touchEnabled = false;
		GameObject.Find("PauseCamera").camera.enabled = false;
		
		Time.timeScale = 1.0f;
	}

	void continueGame() {
		
		// Restores time, and unmutes audio only if the player has not muted sound on the start
		// screen.
		Time.timeScale = 1.0f;
		if(StartScreen.soundMuted == false) {
			MasterAudio.UnmuteEverything();
		}
		GameCore.instance.resumeGame();
	}

	void gotoHomeScreen() {
		
		// timeScale is global and survives scene loads, so it is reset to 1 before Game is
		// reloaded.
		Time.timeScale = 1.0f;
		if(StartScreen.soundMuted == false) {
			MasterAudio.UnmuteEverything();
		}
		MasterAudio.StopEverything();
		MasterAudio.FadeBusToVolume("loop1", 0.6f, 0.0f);
		MasterAudio.PlaySound("game1");
		Application.LoadLevel("Game");
		
	}
	
}
