/*
 * Builds the title screen: finds its buttons by scene name, places and scales them per device,
 * wires each one to an action and starts the menu music. Play fades the listed UI out and starts a
 * new game once the fade ends. The slot machine, shop and in-game paths disable or hide the
 * screen, and showStartScreen re-enables it. The static firstCall and soundMuted outlive each
 * instance, so one-time setup runs once and the mute button state returns whenever the screen
 * starts again.
 */
using UnityEngine;
using System.Collections;

using TapjoyUnity;
using System.Collections.Generic;

public class StartScreen : MonoBehaviour {
	/// <summary>
	/// Static so the mute choice lasts when the screen is rebuilt; Start reads it to pick which
	/// sound button shows.
	/// </summary>
	public static bool soundMuted;
	private GameObject playButton;
	private GameObject rateButton;
	private GameObject soundOnButton;
	private GameObject soundOffButton;
	private GameObject shareButton;
	private GameObject leaderboardButton;
	private GameObject shopButton;
	private GameObject promoButton;
	private GameObject promoButtonHolder;
	private GameObject shaolinGfx;
	private GameObject slotmachineButton;
	private Shop shop;
	private SlotMachine slotMachine;
	private bool gameIsRunning;
	/// <summary>
	/// The objects faded by uiFadeOut and uiFadeIn, stored untyped and cast back to GameObject when
	/// used.
	/// </summary>
	public ArrayList uiGameObjects;


	/// <summary>
	/// Static, so the Tapjoy, save and share setup in Start runs once per application run rather
	/// than once per screen.
	/// </summary>
	private static bool firstCall = true;

	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";

	// Use this for initialization
	void Awake(){
		// Start later reads GlobalData flags such as deviceIsPhone and platformIsIOS.
		GlobalData.init();

		Time.timeScale = 1;
		gameIsRunning = false;
		uiGameObjects = new ArrayList();
		playButton = GameObject.Find("play_btn");
		rateButton = GameObject.Find("rate_btn");
		soundOnButton = GameObject.Find("soundOn_btn");
		soundOffButton = GameObject.Find("soundOff_btn");
		shareButton = GameObject.Find("share_btn");
		leaderboardButton = GameObject.Find("leaderboard_button");
		shopButton = GameObject.Find("shop_btn");
		// The banner child is the part that gets faded and wired; the holder is what Start
		// positions.
		promoButton = GameObject.Find("promo_btn/banner_bots");
		promoButtonHolder = GameObject.Find("promo_btn");
		shaolinGfx = GameObject.Find("shaolin/monkGfx");
		slotmachineButton = GameObject.Find("slotMachineButton");
		shop = GameObject.Find("Shop").GetComponent<Shop>();
		slotMachine = GameObject.Find("SlotMachine").GetComponent<SlotMachine>();
		
		
		uiGameObjects.Add(playButton);
		uiGameObjects.Add(rateButton);
		uiGameObjects.Add(soundOnButton);
		uiGameObjects.Add(soundOffButton);
		uiGameObjects.Add(shareButton);
		uiGameObjects.Add(leaderboardButton);
		uiGameObjects.Add(shopButton);
		uiGameObjects.Add(promoButton);
		uiGameObjects.Add(slotmachineButton);
		uiGameObjects.Add(GameObject.Find("logo_part1"));
		uiGameObjects.Add(GameObject.Find("logo_part2"));
	}

	private void Start(){
		
		Vector2 resolution;
		// Scale relative to a 1024x768 reference. For example, 2048x1536 gives (2,2), so the 45,60
		// phone margin becomes 90,120.
		resolution = new Vector2(Screen.width/1024f, Screen.height/768f);
		
		promoButtonHolder.transform.ScreenPlacement(ScreenPosition.LowerLeft,new Vector2(19 ,20));
		
		if(GlobalData.deviceIsPhone){
			soundOnButton.transform.localScale = new Vector3(1.4f,1.4f, 0);
			soundOffButton.transform.localScale = new Vector3(1.4f,1.4f, 0);
			shareButton.transform.localScale = new Vector3(1.4f,1.4f, 0);
			leaderboardButton.transform.localScale = new Vector3(1.4f,1.4f, 0);
			
			soundOnButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(45 *resolution.x,60* resolution.y));
			soundOffButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(45 *resolution.x,60* resolution.y));
			shareButton.transform.ScreenPlacement(ScreenPosition.UpperRight,new Vector2(45 *resolution.x,60* resolution.y));
			// The leaderboard button is placed relative to the share button, so this must come
			// after the share button is placed. The gap is 1.5 units on phones and 0.9 otherwise.
			leaderboardButton.transform.position = new Vector3(shareButton.transform.position.x-1.5f,shareButton.transform.position.y-0.04f,shareButton.transform.position.z);
			
		}else{
			if(GlobalData.platformIsIOS){
				soundOnButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(35 *resolution.x,35* resolution.y));
				soundOffButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(35 *resolution.x,35* resolution.y));
				shareButton.transform.ScreenPlacement(ScreenPosition.UpperRight,new Vector2(37 *resolution.x,35* resolution.y));
			}else{
				soundOnButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(35 *resolution.x,45* resolution.y));
				soundOffButton.transform.ScreenPlacement(ScreenPosition.LowerRight,new Vector2(35 *resolution.x,45* resolution.y));
				shareButton.transform.ScreenPlacement(ScreenPosition.UpperRight,new Vector2(35 *resolution.x,45* resolution.y));
			}
			leaderboardButton.transform.position = new Vector3(shareButton.transform.position.x-0.9f,shareButton.transform.position.y-0.04f,shareButton.transform.position.z);
		}
		playButton.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
		rateButton.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
		soundOnButton.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
		soundOffButton.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
		shareButton.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
		//Slotmachine button texture filter
		slotmachineButton.GetComponent<SlotMachineStartButton>().getSpriteRenderer().sprite.texture.filterMode = FilterMode.Point;

		
		if(soundMuted){
			soundOffButton.SetActive(true);
			soundOnButton.SetActive(false);
		}else{
			soundOffButton.SetActive(false);
			soundOnButton.SetActive(true);
		}

		// Sets the loop bus volume to 0.6 with a zero fade time, before the music starts.
		MasterAudio.FadeBusToVolume("loop1", 0.6f, 0.0f);
		MasterAudio.PlaySound("game1");

		if(firstCall){
            // Tapjoy, SaveGameManager and SharePicLoader are set up in this order, once per run.
            this.initTapjoy();

			SaveGameManager.init();
			SharePicLoader.init();
			firstCall = false;
		}
		playButton.GetComponent<CallbackButton>().init(startGame,string.Empty);
		rateButton.GetComponent<CallbackButton>().init(rate,string.Empty);
		soundOnButton.GetComponent<CallbackButton>().init(muteSound,string.Empty);
		soundOffButton.GetComponent<CallbackButton>().init(unmuteSound,string.Empty);
		shareButton.GetComponent<CallbackButton>().init(openShareDialog,string.Empty);
		leaderboardButton.GetComponent<CallbackButton>().init(showLeaderboard,string.Empty);
		shopButton.GetComponent<CallbackButton>().init(openShop,string.Empty);
		promoButton.GetComponent<CallbackButton>().init(openPromoLink,string.Empty);
		
		shaolinGfx.GetComponent<RandomBalance>().go();
		
		slotmachineButton.GetComponent<CallbackButton>().init(openSlotMachine,string.Empty);
		// The monk graphic's collider stays off on the menu; startGame and deactivateStartScreen
		// turn it back on.
		shaolinGfx.GetComponent<BoxCollider2D>().enabled = false;
	}
    /// <summary>
    /// Connects Tapjoy with platform-specific flag keys; on other platforms it does nothing.
    /// </summary>
    private void initTapjoy(){
        if( Application.platform == RuntimePlatform.Android ) {
            // Attaches the current thread to the Java VM before the plugin calls into it.
            AndroidJNI.AttachCurrentThread();
        }
        
        Dictionary<string, object> flags = new Dictionary<string, object>();
        if( Application.platform == RuntimePlatform.Android ) {
            // Set your flags related to Android platform in this dictionary
            flags.Add(ENABLE_LOGGING_ANDROID, true);
            // For information about what logging levels the SDK will print, consult the Tapjoy docs under "Android Logging & Debugging"
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_ANDROID_SECRET_KEY", flags);
        }
        else if( Application.platform == RuntimePlatform.IPhonePlayer ) {
            // Set your flags related to iOS platform in this dictionary
            flags.Add(ENABLE_LOGGING_IOS, true);
            flags.Add("TJC_OPTION_COLLECT_MAC_ADDRESS","1");
            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_IOS_SECRET_KEY", flags);

        }
    }

	// Update is called once per frame
	private void Update () {
	}

	/// <summary>
	/// Splits the value into two-digit minutes and seconds joined by "(". For example, 125 gives
	/// "02(05". The division is integer division before Floor.
	/// </summary>
	private string formatTime(int seconds){
		var mins = Mathf.Floor(seconds / 60).ToString("00");
		var secs = Mathf.Floor(seconds % 60).ToString("00");
		return mins + "(" + secs;
	}

	private void openShop(){
		GA.API.Design.NewEvent("Home:Shop");
		shop.init();
		// Deactivates this whole screen; it stays inactive until showStartScreen is called.
		gameObject.SetActive(false);
	}

	private void openPromoLink(){
		GA.API.Design.NewEvent("Home:StoryMode");
		if(GlobalData.platformIsIOS){
			Application.OpenURL(GlobalData.PROMO_LINK_IOS);
		}else if(GlobalData.isAmazonStore){
			Application.OpenURL(GlobalData.PROMO_LINK_AMAZON);
		}else{
			Application.OpenURL(GlobalData.PROMO_LINK_PLAY);
		}
	}

	private void showLeaderboard(){
		GA.API.Design.NewEvent("Home:Leaderboard");

		// On Amazon, shows the overlay if the service is ready and the sign-in page otherwise.
		// Other stores go through the LeaderboardManager, looked up by name on each call.
		if(GlobalData.isAmazonStore){
			if(AGSClient.IsServiceReady()){
				AGSLeaderboardsClient.ShowLeaderboardsOverlay();
			}else{
				AGSClient.ShowSignInPage();
			}
		}else{
			GameObject.Find("LeaderboardManager").GetComponent<LeaderboardManager>().showLeaderBoard(LeaderboardManager.HICHSCOREBOARD_ID);
		}
	}

	private void openShareDialog(){
		GA.API.Design.NewEvent("Home:Share");
		// Uses the Android share intent, since no platform branch is taken here.
		AndroidSocialGate.StartShareIntentWithSubject( "Share", GlobalData.APP_SHARE_TEXT + GlobalData.APP_LINK_ANDROID, GlobalData.APP_SHARE_MAIL_SUBJECT, SharePicLoader.ShareApp,string.Empty );
	}

	private void muteSound(){
		soundMuted = true;
		soundOffButton.SetActive(true);
		soundOnButton.SetActive(false);
		MasterAudio.MuteEverything();
	}
	private void unmuteSound(){
		soundMuted = false;
		soundOffButton.SetActive(false);
		soundOnButton.SetActive(true);
		MasterAudio.UnmuteEverything();
		// Stops every sound and restarts the menu loop, so the music begins again from the start.
		MasterAudio.StopEverything();
		MasterAudio.FadeBusToVolume("loop1", 0.6f, 0.0f);
		MasterAudio.PlaySound("game1");
	}
	
	/// <summary>
	/// Restores an opaque white tint; the sound buttons are touched only while active.
	/// </summary>
	private void resetButtons(){
		playButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		rateButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		shareButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		slotmachineButton.GetComponent<SlotMachineStartButton>().getSpriteRenderer().color = new Color(1,1,1,1);
		if(soundOffButton.activeSelf){
			soundOffButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		if(soundOnButton.activeSelf){
			soundOnButton.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
	}

	private void startGame(){
		GA.API.Design.NewEvent("Home:Play");
		shaolinGfx.GetComponent<RandomBalance>().stop();
		shaolinGfx.GetComponent<BoxCollider2D>().enabled = true;
		hideStartScreen();
		// uiFadeOut defaults to 0.5 s, and the game starts after the same 0.5 s wait.
		StartCoroutine(startScreenIsGone(0.5f));
	}

	private void openSlotMachine(){
		GA.API.Design.NewEvent("Home:Slot");
		// Passing true makes the machine's back button return here through showStartScreen. The
		// menu buttons are disabled so taps do not reach them behind the machine.
		slotMachine.show(true);
		disableButtons();
	}

	private IEnumerator startScreenIsGone(float waitTime){
		yield return new WaitForSeconds(waitTime);
		GameCore.instance.startNewGame();
	}

	/// <summary>
	/// Like hideStartScreen, but without the fade, and it also stops the monk's balancing.
	/// </summary>
	public void deactivateStartScreen(){
		shaolinGfx.GetComponent<RandomBalance>().stop();
		shaolinGfx.GetComponent<BoxCollider2D>().enabled = true;
		gameIsRunning = true;
		disableButtons();
	}

	private void disableButtons(){
		playButton.GetComponent<CallbackButton>().disable();
		rateButton.GetComponent<CallbackButton>().disable();
		soundOnButton.GetComponent<CallbackButton>().disable();
		soundOffButton.GetComponent<CallbackButton>().disable();
		shareButton.GetComponent<CallbackButton>().disable();
		leaderboardButton.GetComponent<CallbackButton>().disable();
		shopButton.GetComponent<CallbackButton>().disable();
		promoButton.GetComponent<CallbackButton>().disable();
		slotmachineButton.GetComponent<CallbackButton>().disable();
	}

	private void hideStartScreen(){
		gameIsRunning = true;
		disableButtons();
		uiFadeOut();
	}

	/// <summary>
	/// Reactivates the screen and re-enables all nine buttons; it does not fade the UI back in, so
	/// alpha stays as the last tween left it.
	/// </summary>
	public void showStartScreen(){
		gameObject.SetActive(true);
		playButton.GetComponent<CallbackButton>().enable();
		rateButton.GetComponent<CallbackButton>().enable();
		soundOnButton.GetComponent<CallbackButton>().enable();
		soundOffButton.GetComponent<CallbackButton>().enable();
		shareButton.GetComponent<CallbackButton>().enable();
		leaderboardButton.GetComponent<CallbackButton>().enable();
		shopButton.GetComponent<CallbackButton>().enable();
		promoButton.GetComponent<CallbackButton>().enable();
		slotmachineButton.GetComponent<CallbackButton>().enable();

	}

	private void uiFadeOut(float time = 0.5f){
		for(int i=0;i<uiGameObjects.Count;i++){
			// Any running tween is stopped first so a fade-in and a fade-out never run on the same
			// object at once.
			iTween.Stop((GameObject)uiGameObjects[i]);
			iTween.FadeTo((GameObject)uiGameObjects[i], iTween.Hash("alpha", 0.0f, "easeType", iTween.EaseType.easeOutQuad, "time", time, "name", "fading"));
		}
	}

	private void uiFadeIn(float time = 0.25f){
		for(int i=0;i<uiGameObjects.Count;i++){
			iTween.Stop((GameObject)uiGameObjects[i]);
			iTween.FadeTo((GameObject)uiGameObjects[i], iTween.Hash("alpha", 1.0f, "easeType", iTween.EaseType.easeOutQuad, "time", time, "name", "fading"));
		}
	}

	private void rate(){
		GA.API.Design.NewEvent("Home:Rate");
		if(GlobalData.platformIsIOS){
			Application.OpenURL(GlobalData.APP_LINK_IOS);
		}else if( GlobalData.isAmazonStore ) {
			Application.OpenURL(GlobalData.STORE_DEEPLINK_AMAZON);
		}else{
			Application.OpenURL(GlobalData.STORE_DEEPLINK_PLAY);
		}
	}
}
