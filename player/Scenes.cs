using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes the scripts expect, in place of the engine's scene files: "Boot" (Main
/// and the objects kept across loads) and "Game". Every object is one a script looks up by name,
/// tag or public field. Art is a blank sprite of one world unit.
///
/// Layout: the monk starts at y -3. Obstacle bands start every 10 units (marker k at 10k - 14),
/// the settings 2 to 6 start at 20, 40, 60, 80 and 100, the tree tops change at 2, 20, 40, 60 and
/// 80, rain and storm lightning play from 60 to 80, snow from 80 to 100 (the snowman from 82 to
/// 96) and the background loops between 110 and 130.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Scene loads look builders up by these two names.
	/// </summary>
	public static void register() {
		Host.RegisterScene("Boot", buildBoot);
		Host.RegisterScene("Game", buildGame);
	}

	// ---- helpers ----

	public static GameObject make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are always relative to the parent,
		// and world coordinates when there is none.
		if (parent != null) Host.SetParent(go, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject sprite(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject go = make(name, parent, x, y, z);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// w and h are in world units before scaling, so a 1 by 1 box matches the one-unit sprite.
	/// </summary>
	public static BoxCollider2D box(GameObject go, float w, float h, bool trigger = false) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return c;
	}

	public static GameObject button(string name, GameObject parent, float x, float y, float w = 1.5f, float h = 1f) {
		GameObject go = sprite(name, parent, x, y);
		box(go, w, h);
		go.AddComponent<CallbackButton>();
		return go;
	}

	public static DynamicText text(string name, GameObject parent, float x = 0, float y = 0) {
		return make(name, parent, x, y).AddComponent<DynamicText>();
	}

	public static GameObject animated(string name, GameObject parent) {
		GameObject go = sprite(name, parent);
		go.AddComponent<Animator>();
		return go;
	}

	static GameObject particles(string name, GameObject parent = null) {
		GameObject go = make(name, parent);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject obstacle(string name) {
		GameObject go = sprite(name);
		// Every object built through here carries this tag, including projectiles such as
		// lightning, gifts and bananas.
		go.tag = "Obstacle";
		return go;
	}

	static GameObject prefab(GameObject go) { return Host.MakePrefab(go); }

	// ---- Boot ----

	static void buildBoot() {
		make("Main").AddComponent<Main>();
		make("ObstacleHitCounter").AddComponent<ObstacleHitCounter>();
		make("LeaderboardManager").AddComponent<LeaderboardManager>();
		make("AdCounter").AddComponent<AdCounter>();
		make("PaymentManager").AddComponent<PaymentManager>();
	}

	// ---- Game ----

	static Dictionary<string, GameObject> m;

	/// <summary>
	/// Registers the marker in m under the shared "marker" parent. A repeated name replaces the
	/// entry, but both objects stay in the scene. m is set only while buildGame runs, so a call at
	/// any other time throws.
	/// </summary>
	static GameObject marker(string name, float y, float x = 0) {
		GameObject go = make(name, m["marker"], x, y);
		m[name] = go;
		return go;
	}

	static void buildGame() {
		// A fresh dictionary on each build, so markers from an earlier load of Game are never
		// reused.
		m = new Dictionary<string, GameObject>();
		m["marker"] = make("marker");
		// Same y as the monk, who is built at (0, -3) below.
		marker("startPos", -3);
		// Marker k sits at 10k - 14: k = 1 gives -4, and k = 11 gives 96.
		for (int k = 1; k <= 11; k++) marker("obstacleArea" + k, 10 * k - 14);
		// Setting k starts at 20(k - 1), so setting 2 is at 20 and setting 6 at 100. There is no
		// setting1Start.
		for (int k = 2; k <= 6; k++) marker("setting" + k + "Start", 20 * (k - 1));
		float[] tops = { 2, 20, 40, 60, 80 };
		// treeTop k takes tops[k - 1], so treeTop1 is at 2 and treeTop5 at 80.
		for (int k = 1; k <= 5; k++) marker("treeTop" + k, tops[k - 1]);
		marker("setting6LoopRepeat", 110);
		marker("setting6Loop", 130);
		marker("cloudStart", 0);
		marker("cloudEnd", 100);
		marker("extraCloudStart", 100);
		marker("extraCloudEnd", 140);
		marker("whiteAreaStart", 80);
		marker("whiteAreaStop", 100);
		marker("rainStart", 60);
		marker("rainEnd", 80);
		marker("snowStart", 80);
		marker("snowEnd", 100);
		marker("snowmanStart", 82);
		marker("snowmanEnd", 96);
		// From here the markers give x positions and leave y at 0.
		marker("ObstacleStartXRight", 0, 9);
		marker("ObstacleStartXLeft", 0, -9);
		marker("startPosHelicopter", 0, 10);
		marker("endPosHelicopter", 0, 4);
		marker("startPosZeus", 0, -10);
		marker("endPosZeus", 0, -4);
		marker("endPosSanta", 0, 10);
		marker("endPosUfo", 0, -4);
		marker("endPosUfo2", 0, -4);
		marker("startGorilla", 0, -10);
		marker("endGorilla", 0, -4.5f);
		marker("coinEndPos", 0, 0);
		iTweenPath path = make("bananapath").AddComponent<iTweenPath>();
		path.pathName = "bananapath";
		// Four nodes ending at the origin. pathName is the same string as the object name.
		path.nodes.AddRange(new[] { new Vector3(-3.5f, -0.3f, 0), new Vector3(-2.2f, 1.6f, 0), new Vector3(-0.8f, 1f, 0), new Vector3(0, 0, 0) });

		// Cameras first: the HUD and screens hang under a camera of their own that stays at the
		// origin and is Camera.main; the stage camera moves with the monk.
		GameObject cameras = make("Cameras");
		GameObject hud = make("HudCamera", cameras, 0, 0, -10);
		hud.tag = "MainCamera";
		hud.AddComponent<Camera>();
		GameObject stage = make("StageCamera", cameras, 0, 0, -10);
		stage.AddComponent<Camera>();
		StageCam stageCam = stage.AddComponent<StageCam>();
		stage.AddComponent<RumbleCam>();
		stage.AddComponent<JiggleCam>();
		// delays[i] goes to camera i + 1: 1.5, 2, 3 and 4. The mountain camera's 2.5 falls between
		// cameras 2 and 3.
		float[] delays = { 1.5f, 2, 3, 4 };
		GameObject[] bgrCams = new GameObject[4];
		for (int i = 0; i < 4; i++) bgrCams[i] = parallaxCamera("BackgroundParallaxCamera" + (i + 1), cameras, delays[i]);
		GameObject mountainCam = parallaxCamera("BackgroundParallaxCameraMountain", cameras, 2.5f);
		GameObject pauseCam = make("PauseCamera", null, 0, 0, -10);
		// Built disabled, so it renders nothing until a script enables it.
		pauseCam.AddComponent<Camera>().enabled = false;
		GameObject swipe = make("CharacterSwipeCamera", null, 0, 0, -10);
		swipe.AddComponent<Camera>();
		// A linear drag of 10 slows the swipe camera's body quickly once nothing pushes it.
		swipe.AddComponent<Rigidbody2D>().drag = 10;
		SwipeCamera swipeCamera = swipe.AddComponent<SwipeCamera>();

		// The monk, before GameCore: his Start finds the tooltip before the HUD is hidden.
		GameObject shaolinGO = make("shaolin", null, 0, -3);
		Shaolin shaolin = shaolinGO.AddComponent<Shaolin>();
		GameObject monkGfx = make("monkGfx", shaolinGO, 0.41f, 0);
		box(monkGfx, 0.6f, 1.2f);
		monkGfx.AddComponent<RandomBalance>();
		shaolin.shaolinGfx = monkGfx;
		ShaolinAnimation anim = monkAnimation(monkGfx);
		GameObject jumpHolder = make("specialJumpHolder", monkGfx);
		ShaolinSpecialJump special = jumpHolder.AddComponent<ShaolinSpecialJump>();
		foreach (int c in new[] { 8, 10, 11, 12, 16, 19, 22, 29 }) {
			GameObject a = sprite("character" + c + "Animation", jumpHolder);
			// Each id needs a public field character<id>Animation on ShaolinSpecialJump. For a
			// missing one, GetField gives null and SetValue throws.
			typeof(ShaolinSpecialJump).GetField("character" + c + "Animation").SetValue(special, a.AddComponent<Animation>());
		}
		// The coin particle systems are children of the monk, so they move with him.
		shaolin.coinParticleGold = particles("coinParticleGold", shaolinGO).GetComponent<ParticleSystem>();
		shaolin.coinParticleSilver = particles("coinParticleSilver", shaolinGO).GetComponent<ParticleSystem>();
		shaolin.coinParticleBonze = particles("coinParticleBronze", shaolinGO).GetComponent<ParticleSystem>();

		stageCam.shaolin = shaolinGO;
		stageCam.bgrCam1 = bgrCams[0];
		stageCam.bgrCam2 = bgrCams[1];
		stageCam.bgrCam3 = bgrCams[2];
		stageCam.bgrCam4 = bgrCams[3];
		stageCam.bgrCamMountain = mountainCam;

		// Screens under the HUD camera; a smaller z is nearer, so it takes the touch.
		GameObject tapArea = make("tapArea", hud, 0, 0, 9);
		box(tapArea, 14, 10);
		// Must run before the Find calls below, which look up objects this creates.
		GameUI gameUI = buildHud(hud);
		sprite("label_getReady", hud, 0, 1, 3);
		sprite("label_go", hud, 0, 1, 3);
		sprite("flyingCoinTarget", hud, 5, 4, 3);
		GameObject pause = make("pauseScreen", hud, 0, 0, 1);
		pause.AddComponent<Pause>();
		button("pauseContinue_btn", pause, 0, 0.5f, 3, 1.2f);
		button("home_btn", pause, 0, -1.5f, 3, 1.2f);
		Tutorial tutorial = buildTutorial(hud);

		// The world: tree, background, clouds, weather.
		Tree tree = buildTree(stage);
		// z 10 puts the background behind the clouds (z 5) and the tree (z 1).
		GameObject stageBackground = make("stageBackground", null, 0, 0, 10);
		StageBackground sb = stageBackground.AddComponent<StageBackground>();
		sb.bgr1 = sprite("bgr1", stageBackground); sb.bgr2 = sprite("bgr2", stageBackground); sb.bgr3 = sprite("bgr3", stageBackground);
		sb.bgr4 = sprite("bgr4", stageBackground); sb.bgr5 = sprite("bgr5", stageBackground); sb.bgr6 = sprite("bgr6", stageBackground);
		// The start clouds are built with moving false: no BackgroundItem tag and no
		// ParallaxElement.
		GameObject startCloud1 = cloud("startCloud1", -3, 1, false);
		GameObject startCloud2 = cloud("startCloud2", 3, 3, false);
		// Parented to the mountain parallax camera, so the snowman moves with that camera.
		GameObject snowmanGO = sprite("snowman", mountainCam);
		snowmanGO.AddComponent<Animator>();
		Snowman snowman = snowmanGO.AddComponent<Snowman>();
		snowman.endMarker = m["snowmanEnd"];
		snowman.snowballPrefab = prefab(burster<Snowball>("snowball"));
		GameObject snow = make("snow");
		particles("snowParticleSystemNormal", snow);
		particles("snowParticleSystemLeft", snow);
		particles("snowParticleSystemRight", snow);
		SnowParticles snowParticles = snow.AddComponent<SnowParticles>();
		snowParticles.startPoint = m["snowStart"]; snowParticles.endPoint = m["snowEnd"]; snowParticles.shaolinGO = shaolinGO;
		GameObject rain = particles("rain");
		ParticleController rainController = rain.AddComponent<ParticleController>();
		rainController.startPoint = m["rainStart"]; rainController.endPoint = m["rainEnd"]; rainController.shaolin = shaolinGO;
		GameObject lightningGO = make("backgroundLightning");
		BackgroundLightning lightning = lightningGO.AddComponent<BackgroundLightning>();
		lightning.startPoint = m["rainStart"]; lightning.endPoint = m["rainEnd"]; lightning.shaolin = shaolinGO;
		lightning.gfx = animated("gfx", lightningGO);

		// Title screen, game over, shop and slot machine.
		StartScreen startScreen = buildTitle(hud);
		// Both paths rely on names given in buildHud. GameObject.Find gives null when nothing
		// active matches, so a rename or a hidden HUD makes GetComponent throw here.
		GameOverScreen gameOver = buildGameOver(hud, gameUI, GameObject.Find("GameUI/pause_btn/coinCounter").GetComponent<CoinCounter>(), GameObject.Find("GameUI/tooltip_bgr").GetComponent<Tooltip>());
		buildShop(hud, startScreen, swipeCamera);
		SlotMachine slot = buildSlotMachine(hud, gameOver, startScreen, anim);
		// The slot machine takes gameOver when built, so this back reference can only be set
		// afterwards.
		gameOver.slotMachine = slot;

		// GameCore and the obstacles.
		GameObject factoryGO = make("ObstacleFactory");
		ObstacleFactory factory = factoryGO.AddComponent<ObstacleFactory>();
		// Reads markers from m, so it must stay ahead of m being cleared.
		buildObstacles(factory, shaolinGO, snowmanGO);
		GameObject core = make("GameCore");
		GameCore gc = core.AddComponent<GameCore>();
		gc.shaolinGO = shaolinGO;
		gc.stageCamera = stage;
		gc.stageBackgroundGO = stageBackground;
		gc.gameUIGO = gameUI.gameObject;
		gc.treeGO = tree.gameObject;
		gc.pauseScreenGO = pause;
		gc.tutorialGO = tutorial.gameObject;
		gc.tapArea = tapArea;
		gc.startCloud1 = startCloud1;
		gc.startCloud2 = startCloud2;
		gc.gameOverScreenGO = gameOver.gameObject;
		gc.markerStartWhiteArea = m["whiteAreaStart"];
		gc.markerStopWhiteArea = m["whiteAreaStop"];
		GameObject[] clouds = new GameObject[8];
		// Built at the origin with moving true, so each is tagged BackgroundItem and gets a
		// ParallaxElement before it becomes a prefab.
		for (int i = 0; i < 8; i++) clouds[i] = prefab(cloud("cloud" + (i + 1), 0, 0, true));
		gc.cloud1Prefab = clouds[0]; gc.cloud2Prefab = clouds[1]; gc.cloud3Prefab = clouds[2]; gc.cloud4Prefab = clouds[3];
		gc.cloud5Prefab = clouds[4]; gc.cloud6Prefab = clouds[5]; gc.cloud7Prefab = clouds[6]; gc.cloud8Prefab = clouds[7];
		gc.snowman = snowmanGO;
		gc.snowParticle = snow;
		gc.rainParticle = rain;
		gc.tutorialWindPrefab = prefab(winds<TutorialWind>(make("tutorialWind")));
		GameObject tutorialBees = sprite("tutorialBees");
		tutorialBees.AddComponent<TutorialBees>();
		gc.tutorialBeesPrefab = prefab(tutorialBees);

		make("Gesture").AddComponent<DragDetector>();
		// After this, any marker() call or m lookup throws. buildTree and buildObstacles read m,
		// so they must run before this line. The marker objects themselves stay under "marker".
		m = null;
	}

	/// <summary>The monk's sprites: for each of the 32 characters upright, leaning right and left.</summary>
	public static ShaolinAnimation monkAnimation(GameObject monkGfx) {
		GameObject go = make("monkAnimation", monkGfx);
		ShaolinAnimation anim = go.AddComponent<ShaolinAnimation>();
		// Needs 96 public fields, character1_std through character32_left. For a missing one,
		// GetField gives null and SetValue throws.
		for (int c = 1; c <= 32; c++) {
			foreach (string state in new[] { "std", "right", "left" }) {
				typeof(ShaolinAnimation).GetField("character" + c + "_" + state).SetValue(anim, sprite("character" + c + "_" + state, go));
			}
		}
		return anim;
	}

	static GameObject parallaxCamera(string name, GameObject parent, float delay) {
		GameObject go = make(name, parent, 0, 0, -10);
		go.AddComponent<Camera>();
		go.AddComponent<ParallaxCam>().delay = delay;
		go.AddComponent<RumbleCam>();
		return go;
	}

	static GameObject cloud(string name, float x, float y, bool moving) {
		// z 5 sits in front of the background at 10 and behind the tree at 1.
		GameObject go = sprite(name, null, x, y, 5);
		Cloud c = go.AddComponent<Cloud>();
		c.orangeCloud = sprite("orangeCloud", go);
		c.whiteCloud = sprite("whiteCloud", go);
		c.stormCloud = sprite("stormCloud", go);
		if (moving) {
			go.tag = "BackgroundItem";
			ParallaxElement p = go.AddComponent<ParallaxElement>();
			p.randomXStartPosition = true;
			p.loopDelay = 1;
			p.additionalSize = 1;
		}
		return go;
	}

	static GameUI buildHud(GameObject screens) {
		GameObject hud = make("GameUI", screens, 0, 0, 4);
		GameUI gameUI = hud.AddComponent<GameUI>();
		make("timer2", hud).AddComponent<GUIText>();
		make("remixScore1", hud).AddComponent<GUIText>();
		make("remixScore2", hud).AddComponent<GUIText>();
		GameObject pauseButton = make("pause_btn", hud, 6, 4, 0);
		box(pauseButton, 0.8f, 0.8f);
		sprite("pause_btn_holder", pauseButton);
		// buildGame finds this object by the path GameUI/pause_btn/coinCounter, so these three
		// names must stay as they are.
		GameObject counterGO = make("coinCounter", pauseButton, -2, 0);
		CoinCounter counter = counterGO.AddComponent<CoinCounter>();
		counter.text = text("coinText", counterGO);
		counter.plusTextHolder = make("plusTextHolder", counterGO, 0, -0.7f);
		counter.plusText = text("plusText", counter.plusTextHolder);
		counter.plusIcon = sprite("plusIcon", counter.plusTextHolder, -1, 0);
		GameObject overlayGO = make("unlockOverlay", hud);
		UnlockOverlay overlay = overlayGO.AddComponent<UnlockOverlay>();
		overlay.character1 = sprite("character1", overlayGO); overlay.character2 = sprite("character2", overlayGO);
		overlay.character3 = sprite("character3", overlayGO); overlay.character4 = sprite("character4", overlayGO);
		overlay.character5 = sprite("character5", overlayGO);
		overlay.label = text("label", overlayGO, 0, -2).gameObject;
		overlay.bgr = sprite("bgr", overlayGO);
		// Starts at y -10, the same as invisiblePositionY, so the tooltip begins hidden. Its shown
		// position is -3.5. buildGame looks it up by the name tooltip_bgr.
		GameObject tipGO = sprite("tooltip_bgr", hud, 0, -10);
		Tooltip tip = tipGO.AddComponent<Tooltip>();
		tip.visiblePositionY = -3.5f;
		tip.invisiblePositionY = -10;
		foreach (string t in new[] { "textWind", "textMonkeys", "textBees", "textGorilla", "textHelicopter", "textRedBird", "textHawk", "textMilitaryCopter", "textSuperShaolin", "textZeus", "textStormWind", "textYellowBird", "textSanta", "textSnowman", "textIceShard ", "textUFOTractorBeam", "textUFOLaser", "textMeteor", "textSatellite" }) {
			sprite(t, tipGO);
		}
		return gameUI;
	}

	static Tutorial buildTutorial(GameObject screens) {
		GameObject go = make("tutorial", screens, 0, 0, 3);
		Tutorial t = go.AddComponent<Tutorial>();
		sprite("tapAnimationRight", go);
		sprite("tapAnimationLeft", go);
		sprite("instr_text1_right", go);
		sprite("instr_text1_left", go);
		sprite("instr_text2", go);
		return t;
	}

	static Tree buildTree(GameObject stage) {
		GameObject go = make("Tree", null, 0, -0.5f, 1);
		Tree tree = go.AddComponent<Tree>();
		tree.stem = sprite("stem", go);
		tree.topHolder = make("topHolder", go);
		tree.sproud = sprite("sproud", go);
		GameObject[] tops = new GameObject[6];
		for (int i = 0; i < 6; i++) tops[i] = sprite("tree_top" + i, tree.topHolder);
		tree.top0 = tops[0]; tree.top1 = tops[1]; tree.top2 = tops[2]; tree.top3 = tops[3]; tree.top4 = tops[4]; tree.top5 = tops[5];
		tree.leafParticle1GO = particles("leafParticle1", tree.topHolder);
		tree.leafParticle2GO = particles("leafParticle2", tree.topHolder);
		// Needs public fields branch1Prefab to branch21Prefab on Tree. Each branch becomes a
		// prefab before it is assigned.
		for (int i = 1; i <= 21; i++) {
			GameObject branch = sprite("branch" + i);
			branch.AddComponent<Branch>();
			typeof(Tree).GetField("branch" + i + "Prefab").SetValue(tree, prefab(branch));
		}
		tree.stageCam = stage;
		// Reads m, so buildTree works only while buildGame is running.
		tree.treeTopMarker1 = m["treeTop1"]; tree.treeTopMarker2 = m["treeTop2"]; tree.treeTopMarker3 = m["treeTop3"];
		tree.treeTopMarker4 = m["treeTop4"]; tree.treeTopMarker5 = m["treeTop5"];
		return tree;
	}

	static StartScreen buildTitle(GameObject screens) {
		GameObject go = make("StartScreen", screens, 0, 0, 5);
		StartScreen s = go.AddComponent<StartScreen>();
		sprite("logo_part1", go, 0, 3);
		sprite("logo_part2", go, 0, 2);
		button("play_btn", go, 0, -1, 2.5f, 1.2f);
		button("rate_btn", go, -3, -1);
		button("shop_btn", go, 3, -1);
		// soundOn_btn and soundOff_btn share position and size, so they overlap exactly.
		button("soundOn_btn", go, 5, -4, 1, 1);
		button("soundOff_btn", go, 5, -4, 1, 1);
		button("share_btn", go, 5, 4, 1, 1);
		button("leaderboard_button", go, 4, 4, 1, 1);
		GameObject promo = make("promo_btn", go, -5, -4);
		button("banner_bots", promo, 0, 0, 2, 1);
		GameObject slotButton = button("slotMachineButton", go, 0, -3, 2.5f, 1);
		SlotMachineStartButton sb = slotButton.AddComponent<SlotMachineStartButton>();
		sb.backgroundStd = sprite("backgroundStd", slotButton);
		sb.backgroundExpanded = sprite("backgroundExpanded", slotButton);
		sb.text = text("coinText", slotButton);
		sb.text_expanded = text("coinTextExpanded", slotButton);
		// This is the CallbackButton that button() added, not a new one.
		sb.callbackButton = slotButton.GetComponent<CallbackButton>();
		return s;
	}

	static GameObject adButton(string name, GameObject parent, string activeName, out ADButton ad) {
		GameObject go = make(name, parent, 0, 1.7f);
		ad = go.AddComponent<ADButton>();
		ad.activeButton = button(activeName, go, 0, 0, 3, 1.4f);
		ad.deactiveButton = sprite(name + "Inactive", go);
		ad.deactiveText = text(name + "Text", go).gameObject;
		return go;
	}

	public static GameOverScreen buildGameOver(GameObject screens, GameUI gameUI, CoinCounter coinCounter, Tooltip tooltip) {
		GameObject go = make("gameOverScreen", screens, 0, 0, 6);
		GameOverScreen g = go.AddComponent<GameOverScreen>();
		sprite("ribbon", go, 0, 2.6f);
		sprite("label_new_highscore", go, 0, 2.5f);
		sprite("scoreText", go, 0, 1.5f);
		button("stageContinue_btn", go, -4.5f, -2, 2.5f, 1.2f);
		button("facebook_btn", go, 4, -1, 1, 1);
		button("twitter_btn", go, 5.2f, -1, 1, 1);
		button("leaderboard_btn", go, 4.6f, -2.4f, 1, 1);
		ADButton ad;
		adButton("winButton", go, "winActive_btn", out ad);
		adButton("giftButton", go, "giftActive_btn", out ad);
		button("watchvidButton", go, 0, 1.7f, 3, 1.4f);
		GameObject coin = sprite("flyingCoin");
		coin.AddComponent<FlyingCoin>();
		g.coinPrefab = prefab(coin);
		g.coinCounter = coinCounter;
		g.gameUI = gameUI;
		g.tooltip = tooltip;
		return g;
	}

	static void buildShop(GameObject screens, StartScreen startScreen, SwipeCamera swipeCamera) {
		GameObject go = make("Shop", screens, 0, 0, 2.5f);
		Shop shop = go.AddComponent<Shop>();
		sprite("shop_bgr", go, 0, 0, 1);
		button("close_btn", go, -5.5f, 4.35f, 1, 1);
		button("btn_remove_ads", go, 4, -4.33f, 2, 1);
		shop.purchaseSuccessfullLabel = sprite("label_purchase_successful", go, 0, 2);
		shop.startScreenGO = startScreen.gameObject;
		GameObject section = make("characterSection", go);
		shop.characterSection = section;
		ShopPanelManager manager = make("panelManager", section).AddComponent<ShopPanelManager>();
		shop.characterPanelManager = manager;
		manager.swipeCamera = swipeCamera;
		manager.btn_play = button("btn_play", section, 0, -3, 2.5f, 1.2f);
		manager.btn_buy = button("btn_buy", section, 0, -3, 2.5f, 1.2f);
		manager.headline = text("headline", section, 0, 3.5f);
		manager.headline2 = text("headline2", section, 0, 3.5f);
		manager.shop = shop;
		GameObject barGO = make("characterBar", section, 0, -2);
		CharacterBar bar = barGO.AddComponent<CharacterBar>();
		bar.panel_bar_full = sprite("panel_bar_full", barGO);
		bar.panel_bar_full.AddComponent<EasySprite_Clip>();
		bar.panel_bar_bgr = sprite("panel_bar_bgr", barGO);
		bar.label_balance_for = text("label_balance_for", barGO).gameObject;
		manager.characterBar = bar;
		GameObject panel = make("shopPanel");
		ShopItem item = panel.AddComponent<ShopItem>();
		item.charactersForSaleBox = forSaleBox(panel);
		manager.panelPrefab = prefab(panel);
	}

	/// <summary>A box with one sprite per character and the "all characters" one.</summary>
	public static GameObject forSaleBox(GameObject parent) {
		GameObject box = make("charactersForSale", parent);
		CharactersForSaleBox b = box.AddComponent<CharactersForSaleBox>();
		// Fills public fields character1 to character32 with one sprite each, plus unlockAll.
		for (int c = 1; c <= 32; c++) typeof(CharactersForSaleBox).GetField("character" + c).SetValue(b, sprite("character" + c, box));
		b.unlockAll = sprite("unlockAll", box);
		return box;
	}

	static SlotMachine buildSlotMachine(GameObject screens, GameOverScreen gameOver, StartScreen startScreen, ShaolinAnimation anim) {
		GameObject go = make("SlotMachine", screens, 0, 0, 2);
		SlotMachine slot = go.AddComponent<SlotMachine>();
		slot.gameOverScreen = gameOver;
		slot.shaolinAnimation = anim;
		slot.startScreen = startScreen;
		button("touchArea", go, 0, 0, 6, 3);
		GameObject handle = sprite("handle", go, 4.5f, 0);
		Animation handleAnimation = handle.AddComponent<Animation>();
		SlotHandle slotHandle = handle.AddComponent<SlotHandle>();
		slotHandle.handleAnimation = handleAnimation;
		slotHandle.collider = box(handle, 1, 3);
		slotHandle.handleTop = make("handleTop", handle, 0, 1.5f);
		slotHandle.slotMachine = slot;
		sprite("arrows", go, 0, -2);
		text("coinText", go, 0, 3);
		GameObject overlayGO = make("unlockOverlay", go);
		SlotUnlockOverlay overlay = overlayGO.AddComponent<SlotUnlockOverlay>();
		overlay.characterHolder = make("characterHolder", overlayGO);
		for (int c = 1; c <= 32; c++) sprite("character" + c, overlay.characterHolder);
		overlay.label = text("label", overlayGO, 0, -2).gameObject;
		overlay.bgr = sprite("bgr", overlayGO);
		sprite("unlockFader", go).AddComponent<Fader>();
		button("back_btn", go, -5.5f, 4.35f, 1, 1);
		for (int i = 1; i <= 3; i++) sprite("coinDropAnimation" + i, go, 0, 2).AddComponent<Animation>();
		// The index is the character number. Slots 0 and 1 stay null because slot characters start
		// at 2.
		GameObject[] characters = new GameObject[33];
		for (int c = 2; c <= 32; c++) {
			GameObject ch = sprite("slotCharacter" + c);
			// id is one less than the number: slotCharacter2 gets id 1 and slotCharacter32 gets id
			// 31.
			ch.AddComponent<SlotCharacter>().id = c - 1;
			characters[c] = prefab(ch);
		}
		SlotCharacterHolder[] reels = new SlotCharacterHolder[3];
		for (int r = 0; r < 3; r++) {
			// Reels sit at x -2, 0 and 2 at half scale. Only the middle reel (r = 1) has
			// directionRight.
			GameObject reel = make("reel" + (r + 1), go, -2 + 2 * r, 0);
			reel.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			reels[r] = reel.AddComponent<SlotCharacterHolder>();
			reels[r].directionRight = r % 2 == 1;
			// All three reels share the same 31 prefabs, in fields character2Prefab to
			// character32Prefab.
			for (int c = 2; c <= 32; c++) typeof(SlotCharacterHolder).GetField("character" + c + "Prefab").SetValue(reels[r], characters[c]);
		}
		slot.reel1 = reels[0]; slot.reel2 = reels[1]; slot.reel3 = reels[2];
		return slot;
	}

	// ---- obstacles ----

	public static GameObject winds<T>(GameObject go) where T : MonoBehaviour {
		T script = go.AddComponent<T>();
		for (int i = 1; i <= 4; i++) {
			// GetField gives null when T lacks the field, so T may have any of windAnim1GO to
			// windAnim4GO and gets a child only for those it has.
			System.Reflection.FieldInfo f = typeof(T).GetField("windAnim" + i + "GO");
			if (f != null) f.SetValue(script, animated("windAnim" + i, go));
		}
		return go;
	}

	static void buildObstacles(ObstacleFactory f, GameObject shaolinGO, GameObject snowmanGO) {
		f.shaolinGO = shaolinGO;
		f.snowman = snowmanGO;
		// Needs fields obstacleAreaMarker1 to obstacleAreaMarker11, and reads m.
		for (int k = 1; k <= 11; k++) typeof(ObstacleFactory).GetField("obstacleAreaMarker" + k).SetValue(f, m["obstacleArea" + k]);
		f.snowmanMarker = m["snowmanStart"];
		f.windPrefab = prefab(winds<Wind>(obstacle("wind")));
		f.heavyWindPrefab = prefab(winds<HeavyWind>(obstacle("heavyWind")));
		f.helicopterPrefab = prefab(winds<Helicopter>(obstacle("helicopter")));
		f.helicopter2Prefab = prefab(winds<Helicopter2>(obstacle("helicopter2")));
		f.birdPrefab = prefab(simple<Bird>("bird"));
		f.bird2Prefab = prefab(simple<Bird>("bird2"));
		f.beesPrefab = prefab(simple<Bees>("bees"));
		f.dovePrefab = prefab(simple<Dove>("dove"));
		f.satellitePrefab = prefab(simple<Satellite>("satellite"));
		f.supermanPrefab = prefab(simple<Superman>("superman"));
		f.iceShardPrefab = prefab(burster<IceShard>("iceShard"));
		GameObject asteroid = burster<Asteroid>("asteroid");
		asteroid.GetComponent<Asteroid>().tailParticles = particles("tailParticles", asteroid);
		f.asteroidPrefab = prefab(asteroid);
		// The projectile is built as an obstacle of its own and made a prefab inside thrower.
		f.zeusPrefab = prefab(thrower<Zeus>("zeus", "lightningPrefab", burster<Lightning>("lightning")));
		GameObject gift = obstacle("gift");
		gift.AddComponent<ParticleSystem>();
		Gift g = gift.AddComponent<Gift>();
		g.gfx1 = sprite("gfx1", gift); g.gfx2 = sprite("gfx2", gift); g.gfx3 = sprite("gfx3", gift); g.gfx4 = sprite("gfx4", gift);
		f.santaPrefab = prefab(thrower<Santa>("santa", "giftPrefab", gift));
		GameObject laser = obstacle("laser");
		laser.AddComponent<Laser>().gfx = sprite("gfx", laser);
		GameObject ufo = obstacle("ufoBeam");
		ufo.AddComponent<UfoBeam>().laserPrefab = prefab(laser);
		f.ufoBeamPrefab = prefab(ufo);
		GameObject tractor = obstacle("ufoTractor");
		tractor.AddComponent<UfoTractor>().tractor = sprite("tractor", tractor);
		f.ufoTractorPrefab = prefab(tractor);
		f.gorillaPrefab = prefab(thrower<Gorilla>("gorilla", "bananaPrefab", burster<Banana>("banana")));
		GameObject monkeys = obstacle("monkeys");
		Monkeys ms = monkeys.AddComponent<Monkeys>();
		for (int i = 1; i <= 7; i++) {
			// Odd monkeys sit at x -0.6 and even ones at 0.6, mirrored. y rises by 0.3 each, so
			// monkey1 is at 1.3 and monkey7 at 3.1.
			GameObject monkey = sprite("monkey" + i, monkeys, i % 2 == 0 ? 0.6f : -0.6f, 1 + 0.3f * i);
			monkey.AddComponent<Animator>();
			monkey.AddComponent<Monkey>();
			if (i % 2 == 0) monkey.transform.localScale = new Vector3(-1, 1, 1);
			typeof(Monkeys).GetField("monkey" + i).SetValue(ms, monkey);
		}
		f.monkeysPrefab = prefab(monkeys);
		f.coinBirdPrefab = prefab(coinCarrier<CoinBird>("coinBird"));
		f.coinMonkPrefab = prefab(coinCarrier<CoinMonk>("coinMonk"));
	}

	/// <summary>An obstacle whose script hides its "gfx" child and bursts into particles.</summary>
	static GameObject burster<T>(string name) where T : MonoBehaviour {
		GameObject go = obstacle(name);
		go.AddComponent<ParticleSystem>();
		T script = go.AddComponent<T>();
		// T needs a public field named gfx. Without it, GetField gives null and SetValue throws.
		typeof(T).GetField("gfx").SetValue(script, sprite("gfx", go));
		return go;
	}

	/// <summary>An animated obstacle that throws the given projectile.</summary>
	static GameObject thrower<T>(string name, string field, GameObject projectile) where T : MonoBehaviour {
		GameObject go = obstacle(name);
		go.AddComponent<Animator>();
		// field names T's public field for the projectile prefab, such as "bananaPrefab" on
		// Gorilla.
		typeof(T).GetField(field).SetValue(go.AddComponent<T>(), prefab(projectile));
		return go;
	}

	static GameObject simple<T>(string name) where T : MonoBehaviour {
		GameObject go = obstacle(name);
		go.AddComponent<T>();
		return go;
	}

	static GameObject coinCarrier<T>(string name) where T : MonoBehaviour {
		GameObject go = obstacle(name);
		// Only CoinMonk gets an Animation, and it is added before its script.
		if (typeof(T) == typeof(CoinMonk)) go.AddComponent<Animation>();
		T script = go.AddComponent<T>();
		string[] kinds = { "Gold", "Silver", "Bronze" };
		// values[i] pairs with kinds[i]: gold 3, silver 2, bronze 1.
		int[] values = { 3, 2, 1 };
		for (int i = 0; i < 3; i++) {
			GameObject coin = sprite("coin" + kinds[i]);
			// Trigger colliders, so the coins register contact without pushing anything.
			box(coin, 0.5f, 0.5f, true);
			coin.AddComponent<CoinInGame>().valueOfCoin = values[i];
			typeof(T).GetField("coinInGamePrefab" + kinds[i]).SetValue(script, prefab(coin));
			// Each kind needs the fields coinInGamePrefab<kind> and attachedCoin<kind> on T. The
			// attached coin sits 0.5 below the carrier.
			typeof(T).GetField("attachedCoin" + kinds[i]).SetValue(script, sprite("attachedCoin" + kinds[i], go, 0, -0.5f));
		}
		return go;
	}
}
