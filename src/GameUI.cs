/*
 * Runs the in-game HUD: the timer readout, the stored high score, character unlocks when time
 * thresholds are passed, the ready/go intro and the pause button. init must run before any other
 * method, because it looks up every child object and renderer the others use. showStart resets the
 * per-run state and starts an iTween chain that runs showStart, then showGo, then resetReadyGo.
 * updateTimer takes each new time value. Update passes first-touch begin and end events to
 * checkTouch, which pairs them to decide when pause fires.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {

	private GameObject goLabel;
	private GameObject readyLabel;
	private GUIText timer;
	private GUIText remixScore1, remixScore2;
	private GameObject pauseButton;
	private GameObject coinCounter;

	/// <summary>
	/// Gate for checkTouch; while false, every touch is ignored.
	/// </summary>
	private bool touchEnabled; 
	private bool buttonsEnabled;

	/// <summary>
	/// updateTimer starts the loop3 music only while loop3Playing is false; init and showStart
	/// clear these flags, so the music starts once per run.
	/// </summary>
	private bool loop1Playing = false;
	private bool loop2Playing = false;
	private bool loop3Playing = false;

	private SpriteRenderer readyLabelRenderer;
	private SpriteRenderer goLabelRenderer;
	private UnlockOverlay unlockedOverlay;
	

	private Color invisible;
	private Color visible;

	/// <summary>
	/// Name of the collider under the finger when the touch began, compared with the collider under
	/// it on release.
	/// </summary>
	private string touchedButton;
	
	/// <summary>
	/// Last value passed to updateTimer, redrawn by showTimer.
	/// </summary>
	private int timerTime;
    /// <summary>
    /// Normal timer font size, rounded down to a multiple of 10 in init.
    /// </summary>
    private int timerStdSize; 
    /// <summary>
    /// Time at which the stored high score was first exceeded this run; 1 means not yet, and
    /// showStart resets it to 1.
    /// </summary>
    private int highScoreBeatTime;

	void Start () {
		
	}

    #region GAMEUI

	/// <summary>
	/// Must run before show, hide, updateTimer or showStart, because those use the references
	/// looked up here.
	/// </summary>
	public void init () {
        loop1Playing = false;
        loop2Playing = false;
        loop3Playing = false;
		
		touchEnabled = true;
		buttonsEnabled = false;
		
		touchedButton = string.Empty;
		
		goLabel = GameObject.Find("label_go");
		readyLabel = GameObject.Find("label_getReady");
		
        // Paths are relative to this object's name, so these children must exist under it or the
        // component access fails.
        timer = GameObject.Find(name + "/timer2").guiText;
        remixScore1 = GameObject.Find(name + "/remixScore1").guiText;
        remixScore2 = GameObject.Find(name + "/remixScore2").guiText;
        pauseButton = GameObject.Find(name + "/pause_btn");

		unlockedOverlay = GameObject.Find(name + "/unlockOverlay").GetComponent<UnlockOverlay>();
	
		// label animation
		readyLabelRenderer = readyLabel.GetComponent<SpriteRenderer>();
		goLabelRenderer = goLabel.GetComponent<SpriteRenderer>();
		// Only alpha differs; the labels start hidden until showStart makes them visible.
		invisible = new Color(1,1,1,0);
		visible = new Color(1,1,1,1);
		readyLabelRenderer.color = invisible;
		goLabelRenderer.color = invisible;
		iTween.Init(readyLabel);
		iTween.Init(goLabel);
		
		// GUI
        timer.text = string.Empty;
        remixScore1.text = string.Empty;
        remixScore2.text = string.Empty;
		
        // Sizes scale against a 320 px reference height, e.g. Screen.height 700 gives factor
        // 2.1875, font 109, which rounds down to 100.
        float desiredHeight = 320.0f;
        float heightFactor = Screen.height / desiredHeight;       
       
        timer.fontSize = (int)( 50 * heightFactor);
        timerStdSize = Mathf.FloorToInt(timer.fontSize / 10) * 10;
        timer.fontSize = timerStdSize;

        // Both offsets use scaleRatio.y, so the two halves of the high score label keep their
        // spacing at any aspect ratio.
        remixScore1.pixelOffset = new Vector2(6 * GlobalData.scaleRatio.y, -5 * GlobalData.scaleRatio.y);
        remixScore2.pixelOffset = new Vector2(-5 * GlobalData.scaleRatio.y, -5 * GlobalData.scaleRatio.y);

		updateButtonPos();

        // Phones get 20 px and other devices 15 px per 320 px of screen height.
        if (GlobalData.deviceIsPhone)
        {
            remixScore1.fontSize = (int)(20 * heightFactor);
            remixScore2.fontSize = (int)(20 * heightFactor);
        }
        else
        {
            remixScore1.fontSize = (int)(15 * heightFactor);
            remixScore2.fontSize = (int)(15 * heightFactor);
        }
		
		timer.color = Color.white;
	}
	
	public void enableTouch () {
		touchEnabled = true;
	}
	
	public void disableTouch () {
		touchEnabled = false;
	}
	
	public void show () {
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The unlock overlay is hidden as well, so it does not reappear with the HUD.
	/// </summary>
	public void hide () {
		gameObject.SetActive(false);
		unlockedOverlay.hide();
	}
	
	public void setTimerColor (Color textColor) {
		timer.color = textColor;
	}
	
	public void fadeOut () {
	}

	void OnPostFailed()
    {
		
    }

    void OnPostSuccses()
    {
		
    }
	
	public void updateButtonPos()
    {
        // Anchors the pause button to the upper-right corner, inset by 20 px scaled by
        // scaleRatio.y.
        ScreenPlacementExtension.ScreenPlacement(pauseButton.transform, ScreenPosition.UpperRight, new Vector2(20 * GlobalData.scaleRatio.y , 20 * GlobalData.scaleRatio.y));
    }
	
	public void updateTimer(int time) {
		timerTime = time;
        // Records the first tick that beats the saved score. Example: saved 12, time 13 sets
        // highScoreBeatTime to 13. On later ticks userHasNewHighscore is true, so the value stays
        // 13.
        if (!GameCore.userHasNewHighscore && time > SaveGameManager.getValue(SaveGameManager.HIGHSCORE) && time != 1)
        {
            highScoreBeatTime = time;
        }

        // Saves each new best at once, so the saved value always tracks the run's peak.
        if (time > SaveGameManager.getValue(SaveGameManager.HIGHSCORE))
        {
            SaveGameManager.updateValue(SaveGameManager.HIGHSCORE, time);
            GameCore.userHasNewHighscore = true;
        }
	
        // The timer is enlarged only while time equals that first beating value; at 14 it drops
        // back to timerStdSize.
        if (highScoreBeatTime != 1 && highScoreBeatTime == time)
        {
            float desiredHeight = 320.0f;
            float heightFactor = Screen.height / desiredHeight;
            
            timer.fontSize = (int)(70 * heightFactor);
            timer.fontSize = Mathf.FloorToInt(timer.fontSize / 10) * 10;
        }
        else
        {
            timer.fontSize = timerStdSize;
        }

        // Each unlock fires at most once, because the saved flag is set to 1. More than one can
        // fire in the same call, and none fire once ALL_CHARACTERS is nonzero.
        if (time >= GlobalData.shaoleeUnlockTime && SaveGameManager.getValue(SaveGameManager.CHARACTER2) == 0 && SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 0)
        {
            unlockedOverlay.showUnlocked(1);
            SaveGameManager.updateValue(SaveGameManager.CHARACTER2, 1);
        }

        if (time >= GlobalData.supershaolinUnlockTime && SaveGameManager.getValue(SaveGameManager.CHARACTER3) == 0 && SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 0)
        {
            unlockedOverlay.showUnlocked(2);
            SaveGameManager.updateValue(SaveGameManager.CHARACTER3, 1);
        }

        if (time >= GlobalData.linmanUnlockTime && SaveGameManager.getValue(SaveGameManager.CHARACTER4) == 0 && SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 0)
        {
            unlockedOverlay.showUnlocked(3);
            SaveGameManager.updateValue(SaveGameManager.CHARACTER4, 1);
        }

        if (time >= GlobalData.shaulinautUnlockTime && SaveGameManager.getValue(SaveGameManager.CHARACTER5) == 0 && SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 0)
        {
            unlockedOverlay.showUnlocked(4);
            SaveGameManager.updateValue(SaveGameManager.CHARACTER5, 1);
        }

        if (time >= GlobalData.shaowuUnlockTime && SaveGameManager.getValue(SaveGameManager.CHARACTER6) == 0 && SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 0)
        {
            unlockedOverlay.showUnlocked(5);
            SaveGameManager.updateValue(SaveGameManager.CHARACTER6, 1);
        }

        // While the unlock overlay shows, the timer text is blanked so it does not draw over the
        // overlay.
        if (unlockedOverlay.isVisible) {
            timer.text = string.Empty;
        }
        else
        {
            timer.text = string.Empty + time;
        }
        // The label is split across two texts: "HIGH" on the left and the padded score text on the
        // right.
        remixScore1.text = "HIGH";
        remixScore2.text = "     SCORE: " + SaveGameManager.getValue(SaveGameManager.HIGHSCORE);

        // Mutes the loop3 bus, starts game3, then fades the bus to 0.6 over one second.
        if (!loop3Playing)
        {
            MasterAudio.FadeBusToVolume("loop3", 0f, 0f);
            MasterAudio.PlaySound("game3");
            MasterAudio.FadeBusToVolume("loop3", 0.6f, 1f);
			loop1Playing = false;
			loop2Playing = false;
			loop3Playing = true;
        }
    }

    public void hideTimer() {
        timer.text = string.Empty;
    }

    public void showTimer() {
        timer.text = string.Empty + timerTime;
    }

    public void hideHighscoreLabel() {
        remixScore1.gameObject.SetActive(false);
        remixScore2.gameObject.SetActive(false);
    }

    public void showHighscoreLabel() {
        remixScore1.gameObject.SetActive(true);
        remixScore2.gameObject.SetActive(true);
    }
	
	/// <summary>
	/// Stops all audio, clears the loop flags so updateTimer restarts the music, and plays the
	/// ready/go intro.
	/// </summary>
	public void showStart () {
        MasterAudio.StopEverything();
        MasterAudio.PlaySound("go");
		loop1Playing = false;
		loop2Playing = false;
		loop3Playing = false;
		
		buttonsEnabled = false;
        // Resets the beat marker to the sentinel so a new high score can be detected in this run.
        highScoreBeatTime = 1;

        timer.text = string.Empty;
		timer.color = new Color(255,255,255,255);

		
		readyLabelRenderer.color = visible;
		iTween.FadeFrom(readyLabel, iTween.Hash("alpha",0.0, "easeType","easeInCubic", "time",0.5));
		iTween.ScaleFrom(readyLabel, iTween.Hash("x",0.5, "y",0.5, "easeType","easeInCubic", "time",0.5));
		// Fades in from half scale over 0.5 s, waits 1 s, then fades out over 0.25 s. iTween calls
		// showGo by name on this object, so renaming that method breaks the chain.
		iTween.FadeTo(readyLabel, iTween.Hash("alpha",0.0, "easeType","linear", "time",0.25, "delay", 1, "onComplete", "showGo", "onCompleteTarget", this.gameObject));
	}
	
	private void showGo () {
		goLabelRenderer.color = visible;
		iTween.FadeFrom(goLabel, iTween.Hash("alpha",0.0, "easeType","easeInCubic", "time",0.5));
		iTween.ScaleFrom(goLabel, iTween.Hash("x",0.5, "y",0.5, "easeType","easeInCubic", "time",0.5));
		// Holds the go label for 1.25 s before the fade-out, which then calls resetReadyGo by
		// name.
		iTween.FadeTo(goLabel, iTween.Hash("alpha",0.0, "easeType","linear", "time",0.25, "delay", 1.25, "onComplete", "resetReadyGo", "onCompleteTarget", this.gameObject));
	}
	
	/// <summary>
	/// Hides both labels through their renderer colours, then uses zero-time fades to set the alpha
	/// iTween animates back to 1 for the next showStart.
	/// </summary>
	private void resetReadyGo () {
		readyLabelRenderer.color = invisible;
		goLabelRenderer.color = invisible;

		iTween.FadeTo(readyLabel, iTween.Hash("alpha", 1, "easeType","easeInSine", "time",0.0));
		iTween.FadeTo(goLabel, iTween.Hash("alpha", 1, "easeType","easeInSine", "time",0.0));
    }

    void Update() {
        //This block checks if the game is running on a mobile device
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Only the first touch is read, and only its Began and Ended phases; moves and holds
            // are ignored.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    checkTouch((Vector2)Input.GetTouch(0).position, Input.GetTouch(0).phase);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
					checkTouch((Vector2)Input.GetTouch(0).position, Input.GetTouch(0).phase);
                }
            }
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
        }
    }

    /// <summary>
    /// A press tints the pause button. Releasing elsewhere, or on a different collider, restores
    /// the tint. Pause fires only when press and release land on the same button.
    /// </summary>
    void checkTouch(Vector2 pos, TouchPhase phase)
    {
        if (!touchEnabled)
        {
            return;
        }

        // Converts the screen position through the main camera, then looks for a 2D collider at
        // that world point.
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D col = Physics2D.OverlapPoint(touchPos);
		
		// reset button alphas when touch released off button
	    if (!col) {
		    resetButtons();
	    }

        if (col)
        {
			// when touch begin, save button name touched
			if (phase == TouchPhase.Began) {
				touchedButton = col.transform.gameObject.name;
			}
			
			// compare save button name (from touch begin) with current 
			// released button name and reset button when they are different
			if (phase == TouchPhase.Ended) {
				if (touchedButton != col.transform.gameObject.name) {
					resetButtons();
				}
			}
			
            switch (col.transform.gameObject.name)
            {
                
                // Pressing darkens the button to 70% grey, and releasing restores white.
                case "pause_btn":
                    if (phase == TouchPhase.Began)
                    {
                        GameObject.Find(name + "/pause_btn/pause_btn_holder").GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f, 1f);
                    }
                    else if (phase == TouchPhase.Ended)
                    {
                        GameObject.Find(name + "/pause_btn/pause_btn_holder").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
						// only trigger button when correct button was touched
						if (touchedButton == col.transform.gameObject.name) {
                        	this.pauseGame();
                        }
                    }
                    break;

                // Any other collider resets the tint, so only the pause button stays highlighted.
                default:
                        resetButtons();
                        break;
            }
        }
    }
	
	private void resetButtons () {
        GameObject.Find(name + "/pause_btn/pause_btn_holder").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}
    
    #endregion
    private void shareFacebook () {
		GA.API.Design.NewEvent("Stage:FB");
		// Passes false, so the Facebook text leaves out the store link and the image URL is sent
		// instead.
		AndroidSocialManager.instance.FacebookPost(getShareTextFB(false), AndroidSocialManager.shareImageAppUrl);
	}

	private void shareTwitter () {
		GA.API.Design.NewEvent("Stage:Twitter");
		// The Twitter post includes the link and the shared image.
		AndroidSocialManager.instance.TwitterPost(getShareTextTwitter(), getShareImage(), 0);
	}
	
	private Texture2D getShareImage () {
        Texture2D shareTexture = SharePicLoader.ShareApp;
		return shareTexture;
	}
	
	private string getShareTextFB (bool withLink = true) {
		// Chooses the store link by platform, and puts the saved high score between the two share
		// text parts.
		string link = GlobalData.platformIsIOS ? GlobalData.APP_LINK_IOS : GlobalData.APP_LINK_ANDROID;		
		string shareText = string.Empty;
		
		if (withLink) {
			shareText = GlobalData.SHARE_TEXT_PART1 + SaveGameManager.getValue(SaveGameManager.HIGHSCORE) + GlobalData.SHARE_TEXT_PART2 + "\n" + link;
		} else {			
			shareText = GlobalData.SHARE_TEXT_PART1 + SaveGameManager.getValue(SaveGameManager.HIGHSCORE) + GlobalData.SHARE_TEXT_PART2;
		}

		return shareText;
	}
	
	private string getShareTextTwitter () {
		string link = GlobalData.platformIsIOS ? GlobalData.APP_LINK_IOS : GlobalData.APP_LINK_ANDROID;		
		string shareText = string.Empty;
		shareText = GlobalData.SHARE_TEXT_PART1 + SaveGameManager.getValue(SaveGameManager.HIGHSCORE) + GlobalData.SHARE_TEXT_PART2 + "\n" + link;	
		return shareText;
	}
	
	private void showLeaderboard () {
		GA.API.Design.NewEvent("Stage:Leaderboard");

		#region U_4_6_7_FIX_TESTING
		
		// When isAmazonStore is set, the leaderboard overlay opens if the service is ready,
		// otherwise the sign-in page opens. Other builds use the scene's LeaderboardManager.
		if (GlobalData.isAmazonStore) {
			if (GlobalData.isAmazonStore) {
				if(AGSClient.IsServiceReady()) {
					AGSLeaderboardsClient.ShowLeaderboardsOverlay();
				} else {
					AGSClient.ShowSignInPage();
				}
			}
		} else {
			GameObject.Find("LeaderboardManager").GetComponent<LeaderboardManager>().showLeaderBoard(LeaderboardManager.HICHSCOREBOARD_ID);
		}
		
		#endregion U_4_6_7_FIX_TESTING
	}
	
	/// <summary>
	/// Called from checkTouch after a matching press and release on the pause button.
	/// </summary>
	private void pauseGame () {
        GameCore.instance.pauseGame();
	}
}
