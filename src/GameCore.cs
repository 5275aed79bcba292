/*
 * Runs one round of the game and the first-run tutorial. Start caches the scene controllers, and
 * the sky is filled with clouds on two parallax layers. startNewGame decides whether the tutorial
 * or an interstitial ad comes first, and then startCurrStage launches the player, tree, camera and
 * obstacles after a delay. While gameRunning is set and time runs at normal scale, Update advances
 * the timer, background, tree, coin spawns and tutorial steps. gameFailed counts losses toward the
 * next ad and shows the game-over screen after two seconds. tapContinue calls reset and then
 * startNewGame, so the shared flags must be cleared before the next round starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCore : MonoBehaviour
{
	// Debugging
	public float debugShaolinStart = 0; // Lets Shaolin start at a lower Y-Position
	public float debugStartTime = 0f;

	public GameObject shaolinGO;
	public GameObject stageCamera;
	public GameObject stageBackgroundGO;
	public GameObject gameUIGO;
	public GameObject treeGO;
	public GameObject pauseScreenGO;
	public GameObject tutorialGO;
	public GameObject tapArea;
	public GameObject startCloud1;
	public GameObject startCloud2;
	public GameObject gameOverScreenGO;
	public GameObject markerStartWhiteArea;
	public GameObject markerStopWhiteArea;
	public GameObject cloud1Prefab;
	public GameObject cloud2Prefab;
	public GameObject cloud3Prefab;
	public GameObject cloud4Prefab;
	public GameObject cloud5Prefab;
	public GameObject cloud6Prefab;
	public GameObject cloud7Prefab;
	public GameObject cloud8Prefab;
	public GameObject snowman;
	public GameObject snowParticle;
	public GameObject rainParticle;
	public GameObject tutorialWindPrefab;
	public GameObject tutorialBeesPrefab;

	/// <summary>
	/// Assigned in Awake, so it points to the last GameCore that woke. It is public and static so
	/// other components can call back into the game flow.
	/// </summary>
	public static GameCore instance = null;

	private Shaolin shaolin;
	private StageCam stageCam;
	private StageBackground stageBackground;
	private GameUI gameUI;
	private Tree tree;
	private Pause pauseScreen;
	public Tutorial tutorial;
	public ObstacleFactory obstacleFactory;
	private GameOverScreen gameOverScreen;

	/// <summary>
	/// Tutorial phases also clear this, which freezes the timer, coins and later tutorial steps
	/// while a phase is on screen.
	/// </summary>
	public bool gameRunning = false; // Is the player currently active (False when the game is over)
	/// <summary>
	/// Set by startShaolinFall and cleared by reset. While true, Update only handles the tap that
	/// skips the fall.
	/// </summary>
	private bool gameIsOver;
	/// <summary>
	/// These IDs also set cloud depth: a cloud is placed at z = layerId * -0.01, so layer 18 sits
	/// at -0.18. Only layers 18 and 19 are used here.
	/// </summary>
	private int BackgroundParallaxLayer1ID = 18;
	private int BackgroundParallaxLayer2ID = 19;
	private int BackgroundParallaxLayer3ID = 20;
	private int BackgroundParallaxLayer4ID = 21;
	/// <summary>
	/// Static, so the flag survives across rounds until startNewGame, tapContinue or
	/// restartCurrStage clears it.
	/// </summary>
	public static bool userHasNewHighscore = false;
	/// <summary>
	/// Seconds since the stage started, beginning at debugStartTime. It is shown rounded up, so 0.3
	/// displays as 1.
	/// </summary>
	private float currStageTime = 0;
	private int cloudCounter = 0;
	private GameObject[] cloudPrefabs;

	private bool showAd = false;
	private bool showTutorial = false;

	private AdCounter adCounter;

	private bool tutorialShowing = false;
	private TutorialWind tutorialWind1;
	private TutorialWind tutorialWind2;
	private TutorialBees tutorialBees;
	/// <summary>
	/// Counts tutorial steps from 0 to 3. Each step in Update fires only when this matches and then
	/// increments it, so each step runs once per tutorial.
	/// </summary>
	private int tutorialStepID;
	private bool isWaitingForLeftPress;
	private bool isWaitingForRightPress;
	/// <summary>
	/// Set half a second after a wind resumes. Update then advances the tutorial once the figure is
	/// nearly upright.
	/// </summary>
	private bool isWaitingForStablePosition;

	/// <summary>
	/// Every loss adds one to adCounter.counter. On the fourth the counter returns to 0 and the
	/// next startNewGame may show an ad.
	/// </summary>
	private const int showAdAfterGamePlays = 4;

	/// <summary>
	/// Seconds left until the next coin obstacle is queued, redrawn between 10 and 20 each time it
	/// runs out.
	/// </summary>
	private float timeUntilNextCoin;
	private float timeUntilNextCoinRangeFrom = 10f;
	private float timeUntilNextCoinRangeTo = 20f;


	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
	
		
		gameRunning = false;
		showAd = false;
		showTutorial = false;
		tutorialShowing = false;
		isWaitingForLeftPress = false;
		isWaitingForRightPress = false;
		isWaitingForStablePosition = false;

		timeUntilNextCoin = UnityEngine.Random.Range(timeUntilNextCoinRangeFrom, timeUntilNextCoinRangeTo);

		// Get Controllers
		shaolin = shaolinGO.GetComponent<Shaolin>();
		// Found by its scene path at runtime instead of through an inspector field.
		stageCam = GameObject.Find("Cameras/StageCamera").GetComponent<StageCam>();
		stageBackground = stageBackgroundGO.GetComponent<StageBackground>();
		gameUI = (GameUI)gameUIGO.GetComponent(typeof(GameUI));
		gameOverScreen = gameOverScreenGO.GetComponent<GameOverScreen>();
		tree = (Tree)treeGO.GetComponent(typeof(Tree));
		pauseScreen = (Pause)pauseScreenGO.GetComponent(typeof(Pause));
		tutorial = (Tutorial)tutorialGO.GetComponent(typeof(Tutorial));
		adCounter = GameObject.Find("AdCounter").GetComponent<AdCounter>();
		obstacleFactory = GameObject.Find("ObstacleFactory").GetComponent<ObstacleFactory>();
		// The skip area only matters once the fall has started, so it stays hidden until
		// startShaolinFall.
		tapArea.SetActive(false);

		// Cloud Prefabs
		cloudPrefabs = new GameObject[] { cloud1Prefab, cloud2Prefab, cloud3Prefab, cloud4Prefab, cloud5Prefab, cloud6Prefab, cloud7Prefab, cloud8Prefab };

		// Initial Set Up
		gameUI.init();
		gameUI.hide();
		gameOverScreen.init();
		gameOverScreen.hide();

		// Start Background
		generateBackground();
	}

	// Set the game back to its initial state
	public void reset()
	{
		gameRunning = false;
		gameIsOver = false;
		stageCam.reset();
		stageBackground.reset();
		tree.reset();
		// Old background objects are removed before new clouds are generated, so repeated resets
		// do not pile up clouds.
		clearBackground();
		generateBackground();
		shaolin.getReady();
		startCloud1.GetComponent<Cloud>().reset();
		startCloud2.GetComponent<Cloud>().reset();
		snowman.GetComponent<Snowman>().reset();
		snowParticle.GetComponent<SnowParticles>().reset();
		rainParticle.GetComponent<ParticleController>().reset();
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Obstacle");
		foreach(GameObject o in objects) {
			// A helicopter's tween is stopped before the object is destroyed; its sound bus is
			// stopped after the loop.
			if(o.name == "helicopter") {
				iTween.Stop(o);
			}
			if(o != null) { Destroy(o); }
		}
		MasterAudio.StopBus("helicopterBus");
	}
	
	public void pauseGame()
	{
		disableSkipArea();
		pauseScreen.show();
		gameOverScreen.disableButtons();
		// With timeScale at 0, the gameplay branch of Update is skipped and the WaitForSeconds
		// coroutines here stop counting.
		Time.timeScale = 0f;
	}


	public void resumeGame()
	{
		enableSkipArea();
		Time.timeScale = 1f;
		pauseScreen.hide();
		gameOverScreen.enableButtons();
	}

	// Fill the sky with clouds
	private void generateBackground()
	{
		cloudCounter = 0;
		// Layer 1 gets 17 plus 7 clouds and layer 2 gets 10 plus 4. Each group is spread between
		// its own pair of named marker objects.
		generateClouds(BackgroundParallaxLayer1ID, 17, "cloudStart", "cloudEnd", GameObject.Find("Cameras/BackgroundParallaxCamera1").GetComponent<ParallaxCam>().delay);
		generateClouds(BackgroundParallaxLayer2ID, 10, "cloudStart", "cloudEnd", GameObject.Find("Cameras/BackgroundParallaxCamera2").GetComponent<ParallaxCam>().delay);
		generateClouds(BackgroundParallaxLayer1ID, 7, "extraCloudStart", "extraCloudEnd", GameObject.Find("Cameras/BackgroundParallaxCamera1").GetComponent<ParallaxCam>().delay);
		generateClouds(BackgroundParallaxLayer2ID, 4, "extraCloudStart", "extraCloudEnd", GameObject.Find("Cameras/BackgroundParallaxCamera2").GetComponent<ParallaxCam>().delay);
	}

	//   Helper - Generate and place clouds
	private void generateClouds(int layerId, int amount, string from, string to, float positionOffset)
	{
		for(int i = 0; i < amount; i++) {
			int cloudPrefabId = 0;
			// Get random height
			float randHeight = UnityEngine.Random.Range(GameObject.Find(from).transform.position.y / positionOffset, GameObject.Find(to).transform.position.y / positionOffset);

			// Get random cloud type
			if(layerId == BackgroundParallaxLayer1ID) {
				// The integer Range excludes its upper bound, so this picks prefab 0, 1, 2 or 3.
				cloudPrefabId = UnityEngine.Random.Range(0, 4);
				// Heights in [77, 80) drop by 3 and heights in [80, 82] drop by 5. For example, 81
				// becomes 76, so no layer-1 cloud lands in that band.
				if(randHeight >= 77 && randHeight < 80) {
					randHeight -= 3;
				} else if(randHeight >= 80 && randHeight <= 82) {
					randHeight -= 5;
				}
			} else if(layerId == BackgroundParallaxLayer2ID) {
				cloudPrefabId = UnityEngine.Random.Range(4, 8);
				// On layer 2, heights in [61, 65) drop by 5 into [56, 60).
				if(randHeight >= 61 && randHeight < 65) {
					randHeight -= 5;
				}
			}

			// Create Cloud
			GameObject newCloud = Instantiate(cloudPrefabs[cloudPrefabId], new Vector3(0, randHeight, layerId * -0.01f), Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
			newCloud.name = "backgroundCloud" + cloudCounter.ToString();
			newCloud.GetComponent<Cloud>().setLayer(layerId);
			if(layerId == BackgroundParallaxLayer1ID) {
				// Layer-1 clouds scroll three times as fast as layer-2 clouds (0.3 against 0.1).
				newCloud.GetComponent<ParallaxElement>().speed = 0.3f;
			} else if(layerId == BackgroundParallaxLayer2ID) {
				newCloud.GetComponent<ParallaxElement>().speed = 0.1f;
			}
			cloudCounter++;
		}
	}

	// Delete all background elements
	private void clearBackground()
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag("BackgroundItem");
		foreach(GameObject o in objects) {
			if(o != null) { Destroy(o); }
		}
	}

	private void showTheAd()
	{
		AdManager.getInstance().showAdMobInterstitialAd();
		showAd = false;
		// Time stays frozen until startAfterAd sets timeScale back to 1.
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Continues exactly as the no-ad branch of startNewGame does.
	/// </summary>
	public void startAfterAd()
	{
		showAd = false;
		Time.timeScale = 1f;
		gameOverScreen.hide();
		gameUI.show();
		gameUI.showStart();
		StartCoroutine(startCurrStage());
	}

	// Restart Game
	public void tapContinue()
	{
		userHasNewHighscore = false;
		reset();
		startNewGame();
	}


	// Restart Game
	public void startNewGame()
	{
		userHasNewHighscore = false;
		shaolin.getReady();
		// A TUTORIAL_DONE value of 0 means the tutorial runs. Obstacles and user input are
		// stopped, and the step state is zeroed so Update begins at the first step.
		if(SaveGameManager.getValue(SaveGameManager.TUTORIAL_DONE) == 0) {
			showTutorial = true;
			tutorial.initTutorial();
			obstacleFactory.stopFactory();
			shaolin.startTutorial();
			shaolin.stopUserInput();
			tutorialShowing = false;
			tutorialStepID = 0;
			isWaitingForLeftPress = false;
			isWaitingForRightPress = false;
			isWaitingForStablePosition = false;
		} else {
			showTutorial = false;
		}

		// All three must hold: a pending ad, an ad that is ready, and ads not deactivated in the
		// save data. Otherwise play starts at once.
		if(showAd && AdManager.getInstance().isReady() && SaveGameManager.getValue(SaveGameManager.ADS_DEACTIVATED) == 0) {
			showTheAd();
		} else {
			gameOverScreen.hide();
			gameUI.show();
			gameUI.showStart();
			StartCoroutine(startCurrStage());
		}
	}

	// Start the current stage
	IEnumerator startCurrStage()
	{
		// Nothing moves for 2.75 seconds while showStart is displayed.
		yield return new WaitForSeconds (2.75f);
		// Set up current stage
		currStageTime = debugStartTime;
		shaolin.setSpeed(Shaolin.stdSpeed);   // Set to standard
		shaolin.speedBoost(0.1f, 0.5f);       // Speed up until standard speed has been reached
		shaolin.go();
		tree.go();
		stageCam.enable();
		timeUntilNextCoin = UnityEngine.Random.Range(timeUntilNextCoinRangeFrom, timeUntilNextCoinRangeTo);

		// Start Obstacles
		if(!showTutorial) {
			obstacleFactory.startFactory();
		} else {
			shaolin.stopUserInput();
		}

		// Start Game
		gameRunning = true;	

		// Debug - Shaolin not starting on bottom
		if(debugShaolinStart != 0) {
			shaolin.transform.position = new Vector3(shaolin.transform.position.x, debugShaolinStart, shaolin.transform.position.z);
		}
	}

	public void startShaolinFall()
	{
		obstacleFactory.stopFactory();
		// From here Update only watches for the tap that skips the fall, and the tap area becomes
		// visible.
		gameIsOver = true;
		tapArea.SetActive(true);
		// The stored HIGHSCORE value is what gets reported to the leaderboard.
		if(userHasNewHighscore) {
			GA.API.Design.NewEvent("Stage:HighScore");

			long newHighscore = SaveGameManager.getValue(SaveGameManager.HIGHSCORE);
			GameObject.Find("LeaderboardManager").GetComponent<LeaderboardManager>().reportScore(newHighscore, LeaderboardManager.HICHSCOREBOARD_ID);
		}
	}

	// Performed when Shaolin collides with an obstacle - Stop the game
	public void gameFailed()
	{
		// This guard makes repeated calls in one round count only one loss toward the ad.
		if(!gameRunning) {
			return;
		}
		GA.API.Design.NewEvent("Stage:Lost");
		adCounter.counter++;
		if(adCounter.counter >= showAdAfterGamePlays) {
			adCounter.counter = 0;
			showAd = true;
		}
		tapArea.SetActive(false);

		//audio
		MasterAudio.StopEverything();
		MasterAudio.PlaySound("gameover", 1f);
		// A fade time of 0 mutes each loop bus immediately.
		MasterAudio.FadeBusToVolume("loop1", 0f, 0f);
		MasterAudio.FadeBusToVolume("loop2", 0f, 0f);
		MasterAudio.FadeBusToVolume("loop3", 0f, 0f);
		

		gameRunning = false;
		StartCoroutine(restartCurrStage());
	}

	IEnumerator restartCurrStage()
	{
		// Two seconds after the loss, the menu music starts and loop1 fades to 0.6 over 0.5
		// seconds.
		yield return new WaitForSeconds(2.0f);
		MasterAudio.StopEverything();
		MasterAudio.PlaySound("epiphany", 1f);
		MasterAudio.PlaySound("game1", 1f);
		MasterAudio.FadeBusToVolume("loop1", 0.6f, 0.5f);
		

		// Display Highscore, if any
		if(userHasNewHighscore) {
			userHasNewHighscore = false;
			gameUI.hideTimer();
			gameOverScreen.show();
			gameOverScreen.showHighscore();
		} else {
			gameOverScreen.show();
			// The time is rounded up, so 12.1 seconds is shown as 13.
			gameOverScreen.showGameOver((int)Mathf.Ceil(currStageTime));
		}
	}

	public void tutorialNextStep()
	{
		// Acts only while a tutorial phase has paused play, that is, gameRunning is false and the
		// tutorial is active.
		if(gameRunning || !showTutorial) { return; }

		tutorialShowing = false;

		// Phases 1 and 2 just let play continue. Phase 3 ends the tutorial after the same
		// 2.75-second delay as a stage start.
		if(tutorial.getCurrentPhaseID() == 1) {
			gameRunning = true;
			tutorial.hidePhase1();
		} else if(tutorial.getCurrentPhaseID() == 2) {
			gameRunning = true;
			tutorial.hidePhase2();
		} else if(tutorial.getCurrentPhaseID() == 3) {
			gameUI.showStart();
			tutorial.hidePhase3();
			StartCoroutine(endTutorialWithDelay());
		}
	}

	IEnumerator endTutorialWithDelay()
	{
		yield return new WaitForSeconds(2.75f);
		gameRunning = true;
		showTutorial = false;
		obstacleFactory.startFactory();
		shaolin.endTutorial();
		shaolin.startUserInput();
		
		// Storing 1 makes later calls to startNewGame skip the tutorial.
		SaveGameManager.updateValue(SaveGameManager.TUTORIAL_DONE, 1);

		GA.API.Design.NewEvent("Stage:TutorialCompleted");
	}

	/// <summary>
	/// Resumes the first wind, then starts watching for an upright stance half a second later.
	/// </summary>
	private void resumeWind1()
	{
		tutorialWind1.resume();
		StartCoroutine (tutorialWaitingForStablePosition());

	}
	private void resumeWind2()
	{
		tutorialWind2.resume();
		StartCoroutine(tutorialWaitingForStablePosition());
	}

	/// <summary>
	/// tutorialBees is only set by the third tutorial step in Update.
	/// </summary>
	public void tutorialShaolinJump()
	{
		tutorialBees.continueMoving();
	}

	IEnumerator startTutorialPhase1()
	{
		// Waits 0.4 seconds, then pauses play. Input returns one second after that.
		yield return new WaitForSeconds (0.4f);
		gameRunning = false;
		StartCoroutine(startUserInputWithDelay(1f, 0));
		tutorial.show();
		tutorial.showPhase1();
	}

	IEnumerator startTutorialPhase2()
	{
		yield return new WaitForSeconds (0.4f);
		gameRunning = false;
		StartCoroutine(startUserInputWithDelay(1f, 1));
		tutorial.showPhase2();
	}

	IEnumerator startTutorialPhase3()
	{
		yield return new WaitForSeconds(2.0f);
		gameRunning = false;
		StartCoroutine(startUserInputWithDelay(1f, 2));
		tutorial.showPhase3();
	}

	/// <summary>
	/// With id 0, only a right press is accepted and awaited. With id 1, only a left press. Id 2
	/// re-enables input without setting a wait flag.
	/// </summary>
	IEnumerator startUserInputWithDelay(float time, int id)
	{
		yield return new WaitForSeconds(time);
		shaolin.startUserInput();
		shaolin.activateBalanceInput();
		if(id == 0) {
			isWaitingForRightPress = true;
			shaolin.ignoreLeftBalanceInput();
		}
		if(id == 1) {
			isWaitingForLeftPress = true;
			shaolin.ignoreRightBalanceInput();
		}
	}

	IEnumerator tutorialWaitingForStablePosition()
	{
		yield return new WaitForSeconds(0.5f);
		isWaitingForStablePosition = true;
	}

	// Called every Frame - Used for calculating the duration of the current game
	void Update()
	{
		// GUI Timer
		if(shaolinGO.transform.position.y > markerStartWhiteArea.transform.position.y && shaolinGO.transform.position.y < markerStopWhiteArea.transform.position.y) {
			gameUI.setTimerColor(new Color(0.6f, 0.6f, 0.6f, 1f));
		} else {
			gameUI.setTimerColor(Color.white);
		}
		// End of GUI Timer

		if(gameRunning && Time.timeScale == 1f) {    // Only while the game is running
			stageBackground.progress(shaolin.transform.position.y);

			if(!gameIsOver) {
				// Check for success or failure
				tree.growTo(shaolin.transform.position.y - 0.02f);

				currStageTime += Time.deltaTime;
				gameUI.updateTimer((int)Mathf.Ceil(currStageTime));
				
				// Add random coins to the stage
				timeUntilNextCoin -= Time.deltaTime;
				if(timeUntilNextCoin <= 0f) {
					// Each queued coin is a bird or a monk with equal chance.
					if(UnityEngine.Random.Range(0,2) == 0) {
						obstacleFactory.setNextJumpObstacle("coinBird");
					} else {
						obstacleFactory.setNextJumpObstacle("coinMonk");
					}
					timeUntilNextCoin = UnityEngine.Random.Range(timeUntilNextCoinRangeFrom, timeUntilNextCoinRangeTo);
				}


				// Async - Display current tutorial step, if any
				if (showTutorial && currStageTime > 1 && tutorial.getCurrentPhaseID() == 0 && !tutorialShowing && tutorialStepID == 0) {
					GameObject newWind = Instantiate (tutorialWindPrefab, new Vector3 (0, shaolinGO.transform.position.y, 0), Quaternion.Euler (new Vector3 (0, 0, 0))) as GameObject;
					tutorialWind1 = newWind.GetComponent<TutorialWind> ();
					// The first wind is mirrored with x scale -1; the second uses +1.
					newWind.transform.localScale = new Vector3 (-1f, 1f, 1f);
					tutorialStepID++;
					StartCoroutine(startTutorialPhase1());
					tutorialShowing = true;
				} else if(showTutorial && currStageTime > 3 && tutorial.getCurrentPhaseID() == 1 && !tutorialShowing && tutorialStepID == 1) {
					GameObject newWind = Instantiate (tutorialWindPrefab, new Vector3 (0, shaolinGO.transform.position.y, 0), Quaternion.Euler (new Vector3 (0, 0, 0))) as GameObject;
					tutorialWind2 = newWind.GetComponent<TutorialWind> ();
					newWind.transform.localScale = new Vector3 (1f, 1f, 1f);
					tutorialStepID++;
					StartCoroutine(startTutorialPhase2());
					tutorialShowing = true;
				} else if(showTutorial && currStageTime > 5 && tutorial.getCurrentPhaseID() == 2 && !tutorialShowing && tutorialStepID == 2) {
					// The bees start at the x position of ObstacleStartXRight and at the figure's
					// height.
					GameObject newBee = Instantiate (tutorialBeesPrefab, new Vector3 (GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0), Quaternion.Euler (new Vector3 (0, 0, 0))) as GameObject;
					tutorialBees = newBee.GetComponent<TutorialBees>();
					tutorialBees.startTutorial();
					tutorialStepID++;
					StartCoroutine(startTutorialPhase3());
					tutorialShowing = true;
				}
			}
		}

		// Tutorial Waiting for user input
		if(showTutorial) {
			if(isWaitingForRightPress && shaolin.rightPressed) {
				isWaitingForRightPress = false;
				resumeWind1();
			} else if(isWaitingForLeftPress && shaolin.leftPressed) {
				isWaitingForLeftPress = false;
				resumeWind2();
			}

			if(isWaitingForStablePosition) {
				float shaolinRot = shaolin.shaolinGfx.transform.eulerAngles.z;
				// Euler z lies in [0, 360), so it is mapped to a signed angle. For example, 358
				// becomes -2, which rounds to 2 and passes; 357.4 becomes -2.6, which rounds to -3
				// and fails.
				if(shaolinRot > 180) shaolinRot -= 360;
				if(Mathf.Abs(Mathf.Round(shaolinRot)) < 3) {
					isWaitingForStablePosition = false;
					tutorialNextStep();

				}
			}
		}

		// Game Over
		if(gameIsOver && Time.timeScale == 1f) {
			// With two or more touches, only the first touch is tested, and a hit skips the mouse
			// check.
			if(Input.touchCount > 1) {
				if(tappedSkipArea(Input.GetTouch(0).position)) {
					tapArea.SetActive(false);
					shaolin.skipFall();
					return;
				}
			}
			// The mouse path also requires the tap area to be active.
			if(Input.GetMouseButtonDown(0) && tapArea.activeSelf && tappedSkipArea(Input.mousePosition)) {
				tapArea.SetActive(false);
				shaolin.skipFall();
			}

			return;
		}
	}

	/// <summary>
	/// Converts the screen point through the main camera to world space. Returns true only if the
	/// collider found at that point belongs to an object named tapArea.
	/// </summary>
	private bool tappedSkipArea(Vector2 pos)
	{
		Camera c = Camera.main;
		Vector3 pp = c.ScreenToWorldPoint(pos);
		Vector2 v = new Vector2(pp.x, pp.y);
		Collider2D coll = Physics2D.OverlapPoint(v);
		if(coll && coll.transform.gameObject.name == "tapArea") {
			return true;
		}
		return false;
	}

	public void disableSkipArea()
	{
		tapArea.SetActive(false);
	}

	public void enableSkipArea()
	{
		// Resuming during play does not show the skip area; it reappears only once the fall has
		// begun.
		if(gameIsOver) { tapArea.SetActive(true); }
	}
}
