/*
 * Runs the end-of-round panel: a ribbon with continue, share and leaderboard buttons, an optional
 * new-highscore label, and three reward buttons for winning a character, opening a timed coin gift
 * and watching a rewarded video. init must run first to look up the child objects and wire
 * callbacks. showGameOver or showHighscore then stage the reveal with coroutines and iTween, and
 * the ribbon buttons become visible and clickable only from the fades' onStart callbacks.
 * checkButtonStates decides which reward buttons are usable from the coin count, the CoinGift
 * countdown and rewarded-ad availability, and Update refreshes the gift countdown each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverScreen : MonoBehaviour
{
	public GameObject coinPrefab;

	public CoinCounter coinCounter;

	public SlotMachine slotMachine;

	public GameUI gameUI;

	private GameObject newHighscoreLabel;

	private GameObject continueButton;

	private GameObject facebookButton;

	private GameObject twitterButton;

	private GameObject leaderboardButton;

	/// <summary>
	/// Set true in init and not changed elsewhere in this class; checkTouch returns early while it
	/// is false.
	/// </summary>
	private bool touchEnabled;

	/// <summary>
	/// Gates the gift button's switch to its active look in Update and the tint reset in
	/// resetButtons; it is false from disableButtons until the next enableButtons or
	/// checkButtonStates.
	/// </summary>
	private bool buttonsEnabled;

	private SpriteRenderer newHighscoreLabelRenderer;

	private SpriteRenderer continueButtonRenderer;

	private SpriteRenderer facebookButtonRenderer;

	private SpriteRenderer twitterButtonRenderer;

	private SpriteRenderer leaderboardButtonRenderer;

	private SpriteRenderer ribbonRenderer;

	private Color invisible;

	private Color visible;

	/// <summary>
	/// Name of the object under the finger at touch-down, compared with the object under the finger
	/// at touch-up.
	/// </summary>
	private string touchedButton;

	public Tooltip tooltip;

	private GameObject winButton;

	private GameObject giftButton;

	private GameObject watchVidButton;

	private GameObject scoreTextGO;

	private GameObject ribbonGO;

	private void Start()
	{
	}

	public void init()
	{
		this.touchEnabled = true;
		this.buttonsEnabled = false;
		this.touchedButton = string.Empty;

		// GameObject.Find returns only active objects, so init must run while this screen and
		// these children are active; a child that is not found leaves a null field, and the
		// GetComponent calls below then throw.
		this.newHighscoreLabel = GameObject.Find(base.name + "/label_new_highscore");
		this.continueButton = GameObject.Find(base.name + "/stageContinue_btn");
		this.facebookButton = GameObject.Find(base.name + "/facebook_btn");
		this.twitterButton = GameObject.Find(base.name + "/twitter_btn");
		this.leaderboardButton = GameObject.Find(base.name + "/leaderboard_btn");
		
		this.winButton = GameObject.Find(base.name + "/winButton");
		this.giftButton = GameObject.Find(base.name + "/giftButton");
		this.watchVidButton = GameObject.Find(base.name + "/watchvidButton");
		this.scoreTextGO = GameObject.Find(base.name + "/scoreText");
		this.ribbonGO = GameObject.Find(base.name + "/ribbon");

		this.newHighscoreLabelRenderer = this.newHighscoreLabel.GetComponent<SpriteRenderer>();
		this.continueButtonRenderer = this.continueButton.GetComponent<SpriteRenderer>();
		this.facebookButtonRenderer = this.facebookButton.GetComponent<SpriteRenderer>();
		this.twitterButtonRenderer = this.twitterButton.GetComponent<SpriteRenderer>();
		this.leaderboardButtonRenderer = this.leaderboardButton.GetComponent<SpriteRenderer>();
		this.ribbonRenderer = this.ribbonGO.GetComponent<SpriteRenderer>();
		this.invisible = new Color(1f, 1f, 1f, 0f);
		this.visible = new Color(1f, 1f, 1f, 1f);
		// Callbacks are wired once here; the ribbon buttons then stay disabled and fully
		// transparent until showRibbonWithButtons fades them in.
		this.continueButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(this.tapContinue), string.Empty);
		this.facebookButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(this.shareFacebook), string.Empty);
		this.twitterButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(this.shareTwitter), string.Empty);
		this.leaderboardButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(this.showLeaderboard), string.Empty);
		this.winButton.GetComponent<ADButton>().init(new CallbackButton.CallbackDelegate(this.onWinCharacter));
		this.giftButton.GetComponent<ADButton>().init(new CallbackButton.CallbackDelegate(this.onOpenGift));
		this.watchVidButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(this.onWatchVid), string.Empty);
		this.winButton.SetActive(false);
		this.giftButton.SetActive(false);
		this.watchVidButton.SetActive(false);
		this.continueButton.GetComponent<CallbackButton>().disable();
		this.facebookButton.GetComponent<CallbackButton>().disable();
		this.twitterButton.GetComponent<CallbackButton>().disable();
		this.leaderboardButton.GetComponent<CallbackButton>().disable();
		this.newHighscoreLabelRenderer.color = this.invisible;
		this.continueButtonRenderer.color = this.invisible;
		this.facebookButtonRenderer.color = this.invisible;
		this.twitterButtonRenderer.color = this.invisible;
		this.leaderboardButtonRenderer.color = this.invisible;
		this.ribbonRenderer.color = this.invisible;
	}

	public void show()
	{
		// Activates the panel but hides every button and the ribbon, so showGameOver or
		// showHighscore can reveal them in stages.
		base.gameObject.SetActive(true);
		this.winButton.SetActive(false);
		this.giftButton.SetActive(false);
		this.watchVidButton.SetActive(false);
		this.ribbonGO.SetActive(false);
		this.continueButton.SetActive(false);
		this.facebookButton.SetActive(false);
		this.leaderboardButton.SetActive(false);
		this.twitterButton.SetActive(false);
	}

	public void hide()
	{
		// Disables input only on the four ribbon buttons; the reward buttons keep their state
		// until the next checkButtonStates or disableButtons.
		base.gameObject.SetActive(false);
		this.continueButton.GetComponent<CallbackButton>().disable();
		this.facebookButton.GetComponent<CallbackButton>().disable();
		this.twitterButton.GetComponent<CallbackButton>().disable();
		this.leaderboardButton.GetComponent<CallbackButton>().disable();
	}

	private void OnPostFailed()
	{
	}

	private void OnPostSuccses()
	{
	}

	public void showGameOver(int score)
	{
		// The score argument is not used. The ribbon and its buttons appear at once and the reward
		// buttons 1 s later, while the highscore label and score text are hidden.
		this.showRibbonWithButtons();
		base.StartCoroutine(this.showExtraButtonsWithDelay(1f));
		this.newHighscoreLabel.SetActive(false);
		this.scoreTextGO.SetActive(false);
	}

	public void showHighscore()
	{
		// Timeline: the label appears now, the ribbon and its buttons at 1 s and the reward
		// buttons at 2 s, each delayed step started by its own coroutine.
		this.newHighscoreLabel.SetActive(true);
		this.scoreTextGO.SetActive(false);
		this.showNewHighscore();
		base.StartCoroutine(this.showRibbonWithButtonsWithDelay(1f));
		base.StartCoroutine(this.showExtraButtonsWithDelay(2f));
	}

	private void scheduleGift()
	{
		List<int> giftSizes = new List<int>();
		giftSizes.Add(60);
		giftSizes.Add(70);
		giftSizes.Add(80);
		giftSizes.Add(90);
		giftSizes.Add(100);
		giftSizes.Add(110);
		giftSizes.Add(120);
		// Picks one of 60, 70, ... 120 coins, each equally likely, because integer Random.Range
		// excludes its upper bound.
		int giftCoins = giftSizes[UnityEngine.Random.Range(0, giftSizes.Count)];
		// The wait grows with gifts already received: a count of 1 gives 180 s, 2 gives 1800 s, 3
		// gives 7200 s, and any other count, including 0, gives 14400 s.
		if (CoinGift.getInstance().getReceivedGiftsCount() == 1)
		{
			CoinGift.getInstance().scheduleGift(giftCoins, 180, "Your gift is ready!");
		}
		else if (CoinGift.getInstance().getReceivedGiftsCount() == 2)
		{
			CoinGift.getInstance().scheduleGift(giftCoins, 1800, "Your gift is ready!");
		}
		else if (CoinGift.getInstance().getReceivedGiftsCount() == 3)
		{
			CoinGift.getInstance().scheduleGift(giftCoins, 7200, "Your gift is ready!");
		}
		else
		{
			CoinGift.getInstance().scheduleGift(giftCoins, 14400, "Your gift is ready!");
		}
	}

	private void showExtraButtons()
	{
		this.tooltip.hideTipAnimation();
		this.winButton.SetActive(true);
		this.giftButton.SetActive(true);
		this.watchVidButton.SetActive(true);
		// Running tweens are stopped and each button is reset to y = 1.7, so a repeated call
		// restarts the slide instead of stacking it; the buttons then ease down to y = -0.54,
		// -2.18 and -3.82 over 0.5 s.
		iTween.Stop(this.winButton);
		iTween.Stop(this.giftButton);
		iTween.Stop(this.watchVidButton);
		this.winButton.transform.position = new Vector3(0f, 1.7f, 0f);
		this.giftButton.transform.position = new Vector3(0f, 1.7f, 0f);
		this.watchVidButton.transform.position = new Vector3(0f, 1.7f, 0f);
		iTween.MoveTo(this.winButton, iTween.Hash(new object[]
		{
			"y",
			-0.54f,
			"easetype",
			"easeOutQuad",
			"time",
			0.5f
		}));
		iTween.MoveTo(this.giftButton, iTween.Hash(new object[]
		{
			"y",
			-2.18f,
			"easetype",
			"easeOutQuad",
			"time",
			0.5f
		}));
		// Without a ready ad, the video button stays active at y = 1.7 and does not slide into its
		// row.
		if (CoinSystem.getInstance().isAdReady())
		{
			iTween.MoveTo(this.watchVidButton, iTween.Hash(new object[]
			{
				"y",
				-3.82f,
				"easetype",
				"easeOutQuad",
				"time",
				0.5f
			}));
			this.watchVidButton.GetComponent<CallbackButton>().enable();
		}
		// Checked last, so the video button stays off within 60 s of the last rewarded ad.
		this.checkButtonStates();
	}

	private void checkButtonStates()
	{
		// Each call first puts all three reward buttons in their locked state and then unlocks
		// each one whose condition holds, so calling it again is how any change in coins, gift
		// timer or ads is shown.
		this.buttonsEnabled = true;
		this.winButton.GetComponent<ADButton>().showDeactiveState();
		this.giftButton.GetComponent<ADButton>().showDeactiveState();
		this.watchVidButton.GetComponent<CallbackButton>().disable();
		if (CoinSystem.getInstance().getCoinsCount() >= 100)
		{
			this.winButton.GetComponent<ADButton>().showActiveState();
		}
		else
		{
			// Shows progress toward the 100-coin price; for example, 37 coins gives 37/100.
			this.winButton.GetComponent<ADButton>().setText(CoinSystem.getInstance().getCoinsCount() + "/100");
		}
		// A value of 0 counts as ready here, and -1 leads to scheduling a gift first, so the label
		// shows the fresh countdown rather than -1.
		if (CoinGift.getInstance().getRemainingSeconds() == 0)
		{
			this.giftButton.GetComponent<ADButton>().showActiveState();
		}
		else if (CoinGift.getInstance().getRemainingSeconds() == -1)
		{
			this.scheduleGift();
			this.giftButton.GetComponent<ADButton>().setText(this.formatTime(CoinGift.getInstance().getRemainingSeconds()));
		}
		else
		{
			this.giftButton.GetComponent<ADButton>().setText(this.formatTime(CoinGift.getInstance().getRemainingSeconds()));
		}
		if (CoinSystem.getInstance().isAdReady())
		{
			// A result of -1 from getSecondsSinceLastAd is accepted along with any gap over 60 s.
			if (CoinSystem.getInstance().getSecondsSinceLastAd() == -1 || CoinSystem.getInstance().getSecondsSinceLastAd() > 60)
			{
				this.watchVidButton.GetComponent<CallbackButton>().enable();
			}
		}
	}

	private IEnumerator showExtraButtonsWithDelay(float time)
	{
        yield return new WaitForSeconds(time);        

		this.showExtraButtons();
	}

	private void onOpenGift()
	{
		GA.API.Design.NewEvent("Post-Lose:Open-Gift");
		MasterAudio.PlaySound("coin_multi_drop", 1f, null, 0f, null);
		// Spawns 25 coin prefabs at the gift button's local position as a visual burst; the coins
		// actually credited come from receiveGift.
		for (int i = 0; i < 25; i++)
		{
			UnityEngine.Object.Instantiate(this.coinPrefab, this.giftButton.transform.localPosition, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		}
		int giftCoins = CoinGift.getInstance().receiveGift();
		this.coinCounter.showAddCoins(giftCoins);
		// scheduleGift runs after receiveGift, so its delay tier reads getReceivedGiftsCount as it
		// stands after this gift; checkButtonStates then relocks the gift button and shows the new
		// countdown.
		this.scheduleGift();
		this.checkButtonStates();
	}

	private void onWinCharacter()
	{
		GA.API.Design.NewEvent("Post-Lose:Win-Character");
		// The timer is hidden only when no new-highscore label is showing; slotMachineClosed
		// applies the same test, so the two calls stay paired.
		if (!this.newHighscoreLabel.activeSelf)
		{
			this.gameUI.hideTimer();
		}
		this.gameUI.hideHighscoreLabel();
		this.gameUI.disableTouch();
		// If coins are below 100 here, the win button returns to its locked look; all buttons are
		// then disabled while the slot machine is open.
		if (CoinSystem.getInstance().getCoinsCount() < 100)
		{
			this.winButton.GetComponent<ADButton>().showDeactiveState();
		}
		this.disableButtons();
		this.slotMachine.show(false);
	}

	public void slotMachineClosed()
	{
		// Reverses onWinCharacter's UI changes and re-evaluates every reward button through
		// enableButtons.
		if (!this.newHighscoreLabel.activeSelf)
		{
			this.gameUI.showTimer();
		}
		this.gameUI.showHighscoreLabel();
		this.gameUI.enableTouch();
		this.enableButtons();
	}

	public void enableButtons()
	{
		this.buttonsEnabled = true;
		// checkButtonStates decides which reward buttons unlock, while the four ribbon buttons are
		// enabled unconditionally.
		this.checkButtonStates();
		this.continueButton.GetComponent<CallbackButton>().enable();
		this.facebookButton.GetComponent<CallbackButton>().enable();
		this.twitterButton.GetComponent<CallbackButton>().enable();
		this.leaderboardButton.GetComponent<CallbackButton>().enable();
	}

	public void disableButtons()
	{
		this.buttonsEnabled = false;
		this.winButton.GetComponent<ADButton>().disable();
		this.giftButton.GetComponent<ADButton>().disable();
		this.watchVidButton.GetComponent<CallbackButton>().disable();
		this.continueButton.GetComponent<CallbackButton>().disable();
		this.facebookButton.GetComponent<CallbackButton>().disable();
		this.twitterButton.GetComponent<CallbackButton>().disable();
		this.leaderboardButton.GetComponent<CallbackButton>().disable();
	}

	private void onWatchVid()
	{
		GA.API.Design.NewEvent("Post-Lose:Earn");
		this.gameUI.disableTouch();
		this.watchVidButton.GetComponent<CallbackButton>().disable();
		// The handler is attached before showRewardAd, so a CoinSystemEvent raised while the ad
		// runs reaches videoFinished; the button is then moved back to y = 1.7, out of its row.
		CoinSystem.getInstance().CoinSystemEvent += this.videoFinished;
		CoinSystem.getInstance().showRewardAd();
		this.watchVidButton.transform.position = new Vector3(0f, 1.7f, 0f);
	}

	private void videoFinished(StringEvent e)
	{
		this.gameUI.enableTouch();
		// Unsubscribing here means one video pays out once. The StringEvent is not inspected, so
		// any CoinSystemEvent raised while subscribed runs this reward path.
		CoinSystem.getInstance().CoinSystemEvent -= this.videoFinished;
		MasterAudio.PlaySound("coin_multi_drop", 1f);
		for (int i = 0; i < 25; i++)
		{
			UnityEngine.Object.Instantiate(this.coinPrefab, this.giftButton.transform.localPosition, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		}
		// The credited amount comes from getCoinsPerVideo; the 25 spawned coins only animate.
		this.coinCounter.showAddCoins(CoinSystem.getInstance().getCoinsPerVideo());
		this.checkButtonStates();
	}

	private string formatTime(int seconds)
	{
		// Integer division truncates each part. For example, 3725 s gives hours 1 and minutes 62 %
		// 60 = 2, shown as 1:02; 600 s gives 0:10; 45 s gives 45 Sec, because seconds appear only
		// under one minute.
		string hours = Mathf.Floor(seconds / 3600).ToString();
		string minutes = Mathf.Floor(seconds / 60 % 60).ToString("00");
		string secs = Mathf.Floor(seconds % 60).ToString("00");
		if (minutes.Equals("00") && hours.Equals("0"))
		{
			return secs + " Sec";
		}
		return hours + ":" + minutes;
	}

	private void showRibbonWithButtons()
	{
		this.ribbonGO.SetActive(true);
		this.continueButton.SetActive(true);
		this.facebookButton.SetActive(true);
		this.leaderboardButton.SetActive(true);
		this.twitterButton.SetActive(true);
		// FadeFrom starts each sprite at alpha 0. When each fade begins, onStart sends a message
		// to this object naming a private method, which makes the sprite visible and enables its
		// button; renaming showRibbon or the show...Button methods breaks these calls without a
		// compile error.
		iTween.FadeFrom(this.ribbonGO, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"linear",
			"time",
			0.5f,
			"delay",
			0f,
			"onStart",
			"showRibbon",
			"onStartTarget",
			base.gameObject
		}));
		iTween.FadeFrom(this.continueButton, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"linear",
			"time",
			0.5f,
			"delay",
			0f,
			"onStart",
			"showContinueButton",
			"onStartTarget",
			base.gameObject
		}));
		iTween.FadeFrom(this.facebookButton, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"linear",
			"time",
			0.5f,
			"delay",
			0f,
			"onStart",
			"showFacebookButton",
			"onStartTarget",
			base.gameObject
		}));
		iTween.FadeFrom(this.leaderboardButton, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"linear",
			"time",
			0.5f,
			"delay",
			0f,
			"onStart",
			"showLeaderboardButton",
			"onStartTarget",
			base.gameObject
		}));
		iTween.FadeFrom(this.twitterButton, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"linear",
			"time",
			0.5f,
			"delay",
			0f,
			"onStart",
			"showTwitterButton",
			"onStartTarget",
			base.gameObject
		}));
	}

	private IEnumerator showRibbonWithButtonsWithDelay(float time)
	{
        yield return new WaitForSeconds(time);

        this.showRibbonWithButtons();
	}

	public void showNewHighscore()
	{
		// Places the label at y = 2.5, fades it in and scales it up from half size over 0.5 s,
		// then after a 1 s delay eases it up to y = 3.75.
		this.newHighscoreLabel.transform.position = new Vector3(0f, 2.5f, 0f);
		this.newHighscoreLabelRenderer.color = this.visible;
		iTween.FadeFrom(this.newHighscoreLabel, iTween.Hash(new object[]
		{
			"alpha",
			0.0,
			"easeType",
			"easeOutQuad",
			"time",
			0.5
		}));
		iTween.ScaleFrom(this.newHighscoreLabel, iTween.Hash(new object[]
		{
			"x",
			0.5,
			"y",
			0.5,
			"easeType",
			"easeOutQuad",
			"time",
			0.5
		}));
		iTween.MoveTo(this.newHighscoreLabel, iTween.Hash(new object[]
		{
			"y",
			3.75f,
			"easeType",
			"easeOutQuad",
			"time",
			0.5,
			"delay",
			1
		}));
	}

	private void showRibbon()
	{
		this.ribbonRenderer.color = this.visible;
	}

	private void showContinueButton()
	{
		this.continueButtonRenderer.color = this.visible;
		this.continueButton.GetComponent<CallbackButton>().enable();
	}

	private void showFacebookButton()
	{
		this.facebookButtonRenderer.color = this.visible;
		this.facebookButton.GetComponent<CallbackButton>().enable();
	}

	private void showTwitterButton()
	{
		this.twitterButtonRenderer.color = this.visible;
		this.twitterButton.GetComponent<CallbackButton>().enable();
	}

	private void showLeaderboardButton()
	{
		this.leaderboardButtonRenderer.color = this.visible;
		this.leaderboardButton.GetComponent<CallbackButton>().enable();
	}

	private void Update()
	{
		if (base.gameObject.activeSelf)
		{
			// At a countdown of 0, the gift button unlocks only while buttonsEnabled is true, so
			// it stays locked while the slot machine is open; otherwise the countdown label is
			// refreshed every frame.
			if (CoinGift.getInstance().getRemainingSeconds() == 0 && this.buttonsEnabled)
			{
				this.giftButton.GetComponent<ADButton>().showActiveState();
			}
			else if (CoinGift.getInstance().getRemainingSeconds() == -1)
			{
				this.scheduleGift();
				this.giftButton.GetComponent<ADButton>().setText(this.formatTime(CoinGift.getInstance().getRemainingSeconds()));
			}
			else
			{
				this.giftButton.GetComponent<ADButton>().setText(this.formatTime(CoinGift.getInstance().getRemainingSeconds()));
			}
		}
		// CoinGift's per-frame update is driven from here, so it advances only while this screen's
		// Update runs.
		CoinGift.getInstance().update();
		// Touch handling runs only on Android and iPhone players and reads only the first touch's
		// Began and Ended phases.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					this.checkTouch(Input.GetTouch(0).position, Input.GetTouch(0).phase);
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					this.checkTouch(Input.GetTouch(0).position, Input.GetTouch(0).phase);
				}
			}
		}
	}

	private void checkTouch(Vector2 pos, TouchPhase phase)
	{
		if (!this.touchEnabled)
		{
			return;
		}
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPoint = new Vector2(worldPoint.x, worldPoint.y);
		Collider2D collider2D = Physics2D.OverlapPoint(touchPoint);
		// Every path past the touchEnabled check ends in resetButtons, so the continue, Facebook
		// and Twitter tints return to full white on each touch-down and touch-up.
		if (!collider2D)
		{
			this.resetButtons();
		}
		if (collider2D)
		{
			if (phase == TouchPhase.Began)
			{
				this.touchedButton = collider2D.transform.gameObject.name;
			}
			if (phase == TouchPhase.Ended && this.touchedButton != collider2D.transform.gameObject.name)
			{
				this.resetButtons();
			}
			this.resetButtons();
		}
	}

	private void resetButtons()
	{
		// Skipped while buttonsEnabled is false, so tints stay unchanged while buttons are
		// disabled.
		if (this.buttonsEnabled)
		{
			this.continueButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			this.facebookButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			this.twitterButton.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
	}

	private void shareFacebook()
	{
		GA.API.Design.NewEvent("Stage:FB");
		// Posts the text without the store link and passes the share image URL separately; Twitter
		// instead gets the link inside the text and an image texture.
		AndroidSocialManager.instance.FacebookPost(this.getShareTextFB(false), AndroidSocialManager.shareImageAppUrl);
	}

	private void shareTwitter()
	{
		GA.API.Design.NewEvent("Stage:Twitter");
		AndroidSocialManager.instance.TwitterPost(this.getShareTextTwitter(), this.getShareImage(), 0);
	}

	private Texture2D getShareImage()
	{
		return SharePicLoader.ShareApp;
	}

	private string getShareTextFB(bool withLink = true)
	{
		// platformIsIOS chooses the iOS or Android store link. The text is PART1, the saved
		// highscore and PART2, followed by a newline and the link only when withLink is true.
		string appLink = (!GlobalData.platformIsIOS) ? GlobalData.APP_LINK_ANDROID : GlobalData.APP_LINK_IOS;
		string result = string.Empty;
		if (withLink)
		{
			result = string.Concat(new object[]
			{
				GlobalData.SHARE_TEXT_PART1,
				SaveGameManager.getValue(SaveGameManager.HIGHSCORE),
				GlobalData.SHARE_TEXT_PART2,
				"\n",
				appLink
			});
		}
		else
		{
			result = GlobalData.SHARE_TEXT_PART1 + SaveGameManager.getValue(SaveGameManager.HIGHSCORE) + GlobalData.SHARE_TEXT_PART2;
		}
		return result;
	}

	private string getShareTextTwitter()
	{
		string appLink = (!GlobalData.platformIsIOS) ? GlobalData.APP_LINK_ANDROID : GlobalData.APP_LINK_IOS;
		return GlobalData.SHARE_TEXT_PART1 + SaveGameManager.getValue(SaveGameManager.HIGHSCORE) + GlobalData.SHARE_TEXT_PART2 + "\n" + appLink;
	}

	private void showLeaderboard()
	{
		GA.API.Design.NewEvent("Stage:Leaderboard");
		// Amazon builds use GameCircle, showing the leaderboards overlay when the service is ready
		// and its sign-in page otherwise; other builds call the LeaderboardManager on the object
		// found by name.
		if (GlobalData.isAmazonStore)
		{
			if (GlobalData.isAmazonStore)
			{
				if (AGSClient.IsServiceReady())
				{
					AGSLeaderboardsClient.ShowLeaderboardsOverlay();
				}
				else
				{
					AGSClient.ShowSignInPage();
				}
			}
		}
		else
		{
			GameObject.Find("LeaderboardManager").GetComponent<LeaderboardManager>().showLeaderBoard(LeaderboardManager.HICHSCOREBOARD_ID);
		}
	}

	private void tapContinue()
	{
		GA.API.Design.NewEvent("Stage:Continue");
		// Stops any reward-button slide, hides the tooltip and disables the ribbon buttons before
		// handing control to GameCore.
		iTween.Stop(this.winButton);
		iTween.Stop(this.giftButton);
		iTween.Stop(this.watchVidButton);
		this.tooltip.hideTip();
		this.continueButton.GetComponent<CallbackButton>().disable();
		this.facebookButton.GetComponent<CallbackButton>().disable();
		this.twitterButton.GetComponent<CallbackButton>().disable();
		this.leaderboardButton.GetComponent<CallbackButton>().disable();
		GameCore.instance.tapContinue();
	}
}
