/*
 * Builds a small scene by hand for each script, or in the jet test starts a played game, then
 * calls the script's methods and checks positions, scales, colors and active objects.
 * App.startScene runs the lambda that builds the scene, and the tests keep references taken inside
 * it. Scenes helpers make the objects, sprites and buttons. Time moves on either with App.wait or
 * one frame at a time with Host.Step, with Host.SetTouches setting touches between steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Scripts that no other script looks up, each in a scene of only what it looks up.</summary>
public class ComponentTests {
	/// <summary>
	/// Placed at z −10 and tagged MainCamera, the tag by which Camera.main finds a camera in Unity.
	/// </summary>
	static GameObject camera(string name, float x = 0, float y = 0) {
		GameObject go = Scenes.make(name, null, x, y, -10);
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	[Fact]
	public void gameOverScreenTesterOpensTheScreenInHighScoreMode() {
		App.startScene(() => {
			camera("camera");
			Tooltip tip = Scenes.sprite("tooltip_bgr").AddComponent<Tooltip>();
			GameOverScreen screen = Scenes.buildGameOver(null, null, null, tip);
			Scenes.make("tester").AddComponent<GameOverScreenTester>().gos = screen;
		});
		App.wait(0.1f);
		Assert.True(App.active("label_new_highscore"));
		// At 0.1 s the ribbon is still clear and continue is off. Both are on by 1.6 s, and the
		// win button appears between 1.6 s and 2.1 s.
		Assert.Equal(0f, App.get<SpriteRenderer>("ribbon").color.a);
		Assert.False(App.get<BoxCollider2D>("stageContinue_btn").enabled);
		App.wait(1.5f);
		Assert.Equal(1f, App.get<SpriteRenderer>("ribbon").color.a);
		Assert.True(App.get<BoxCollider2D>("stageContinue_btn").enabled);
		Assert.False(App.active("winButton"));
		App.wait(0.5f);
		Assert.True(App.active("winButton"));
		Assert.True(App.active("giftActive_btn"));
		Assert.Empty(Host.errors);
	}

	static readonly string[] finishParts = { "finish_cliff", "finish_dojo_part1", "finish_dojo_part2", "finish_volcano_part1", "finish_volcano_part2", "finish_sumo_part1", "finish_sumo_part2", "finish_sumo_part3", "finish_pond_part1", "finish_pond_part2", "finish_mountain_part1", "finish_mountain_part2", "finish_train_part1", "finish_train_part2", "finish_liberty", "finish_bgr" };

	static float alpha(string name) { return App.get<SpriteRenderer>(name).color.a; }

	[Fact]
	public void finalScreenShowsAStageFadingInAndPausesResumesAndHides() {
		FinalScreen screen = null;
		App.startScene(() => {
			screen = Scenes.make("finalScreen").AddComponent<FinalScreen>();
			foreach (string part in finishParts) Scenes.sprite(part, screen.gameObject);
		});
		screen.init();
		foreach (string part in finishParts) Assert.Equal(0f, alpha(part));
		// Stage 4 is seen through its sumo parts, which fade in together with the background,
		// while the dojo parts stay hidden.
		screen.show(4);
		App.wait(0.25f);
		float mid = alpha("finish_sumo_part3");
		Assert.InRange(mid, 0.3f, 0.7f);
		Assert.Equal(mid, alpha("finish_bgr"), 3);
		screen.pause();
		App.wait(0.5f);
		Assert.Equal(mid, alpha("finish_sumo_part3"));
		screen.resume();
		App.wait(0.5f);
		Assert.Equal(1f, alpha("finish_sumo_part1"));
		Assert.Equal(0f, alpha("finish_dojo_part1"));
		screen.hide();
		foreach (string part in finishParts) Assert.Equal(0f, alpha(part));
	}

	[Fact]
	public void dragCameraFollowsTheFingerWithinTheMapAndTweensToAPoint() {
		DragCamera drag = null;
		App.startScene(() => {
			GameObject cam = camera("camera");
			cam.AddComponent<Rigidbody2D>();
			drag = cam.AddComponent<DragCamera>();
			Scenes.sprite("map_bg").transform.localScale = new Vector3(40, 10, 1);
		});
		App.wait(0.1f);
		// The bounds keep the view inside the map, which reaches ±20: each edge is pulled in by a
		// half view width of 20/3.
		Assert.Equal(-20 + 20f / 3, drag.minX, 3);
		Assert.Equal(20 - 20f / 3, drag.maxX, 3);
		Host.SetTouches(new Vector2(512, 300));
		Host.Step();
		// The finger moves 192 px left. A view 40/3 units wide over 1024 px gives 76.8 px per
		// unit, so that is 2.5 units, and the camera moves right by as much.
		Host.SetTouches(new Vector2(320, 300));
		Host.Step();
		Assert.Equal(2.5f, drag.transform.position.x, 3);
		// A drag far past the map is held at maxX, where getPrecPosition reports 1.
		Host.SetTouches(new Vector2(-3000, 300));
		Host.Step();
		Assert.Equal(drag.maxX, drag.transform.position.x, 3);
		Assert.Equal(1f, drag.getPrecPosition(), 3);
		Host.SetTouches();
		App.wait(0.1f);
		drag.moveTo(-5, 1);
		App.wait(1.1f);
		Assert.Equal(-5f, drag.transform.position.x, 3);
		// The expected values fit the fraction of the way from minX to maxX: (−5 − minX)/(maxX −
		// minX). With minX = −maxX that gives 0.5 − 5/(2·maxX), about 0.31 for maxX = 40/3.
		Assert.Equal(0.5f - 5 / (2 * drag.maxX), drag.getPrecPosition(), 2);
	}

	[Fact]
	public void smoothCameraEasesUntilTheTargetIsCentred() {
		GameObject cam = null;
		App.startScene(() => {
			cam = camera("camera");
			cam.AddComponent<SmoothCamera2D>().target = Scenes.make("target", null, 3, 2).transform;
		});
		App.wait(0.1f);
		Assert.InRange(cam.transform.position.x, 0.1f, 2.9f);
		App.wait(2);
		Assert.Equal(3f, cam.transform.position.x, 2);
		Assert.Equal(2f, cam.transform.position.y, 2);
	}

	[Fact]
	public void heartPulsesBetweenOneAndOnePointTwoUntilStopped() {
		HeartPulse heart = null;
		App.startScene(() => heart = Scenes.sprite("heart").AddComponent<HeartPulse>());
		heart.startPulse();
		float max = 0;
		// 60 steps of 1/30 s are two seconds. The largest scale seen is 1.2, and the pulse is back
		// at 1 after them.
		for (int i = 0; i < 60; i++) { Host.Step(); max = Mathf.Max(max, heart.transform.localScale.x); }
		Assert.Equal(1.2f, max, 2);
		Assert.Equal(1f, heart.transform.localScale.x, 2);
		Assert.Equal(FilterMode.Bilinear, heart.GetComponent<SpriteRenderer>().sprite.texture.filterMode);
		App.wait(0.5f);
		heart.stopPulse();
		App.wait(1.5f);
		Assert.Equal(1f, heart.transform.localScale.x, 3);
		Assert.Equal(FilterMode.Point, heart.GetComponent<SpriteRenderer>().sprite.texture.filterMode);
	}

	[Fact]
	public void textOutlineMakesFourBlackCopiesThatFollowTheText() {
		GUIText main = null;
		App.startScene(() => {
			GameObject go = Scenes.make("label");
			main = go.AddComponent<GUIText>();
			main.fontSize = 20;
			go.AddComponent<TextOutline>();
		});
		App.wait(0.1f);
		// The label's own GUIText comes first, since collect takes the root's components before
		// its children's, so indices 1 to 4 are the four outline copies.
		GUIText[] copies = main.gameObject.GetComponentsInChildren<GUIText>();
		Assert.Equal(5, copies.Length);
		HashSet<string> offsets = new HashSet<string>();
		for (int i = 1; i < 5; i++) {
			Assert.Equal(Color.black.r, copies[i].color.r);
			offsets.Add(copies[i].pixelOffset.ToString());
		}
		Assert.Equal(new HashSet<string> { "(4.00, 4.00)", "(-4.00, 4.00)", "(4.00, -4.00)", "(-4.00, -4.00)" }, offsets);
		main.text = "99";
		main.fontSize = 30;
		// The copies pick up the new text and size once updateTextOutline is called.
		main.GetComponent<TextOutline>().updateTextOutline();
		Assert.Equal("99", copies[3].text);
		Assert.Equal(30, copies[3].fontSize);
	}

	[Fact]
	public void sortingScriptsSetTheOrderAndTheParticleLayer() {
		GameObject mesh = null, particles = null;
		App.startScene(() => {
			mesh = Scenes.make("mesh");
			mesh.AddComponent<MeshRenderer>();
			mesh.AddComponent<MeshSorting>().sortingOrder = 7;
			particles = Scenes.make("particles");
			particles.AddComponent<ParticleSystem>();
			particles.AddComponent<ParticleSortingLayer>();
		});
		App.wait(0.1f);
		Assert.Equal(7, mesh.GetComponent<MeshRenderer>().sortingOrder);
		Assert.Equal("Particles", particles.GetComponent<ParticleSystem>().renderer.sortingLayerName);
		Assert.Equal(100, particles.GetComponent<ParticleSystem>().renderer.sortingOrder);
	}

	[Fact]
	public void aStarFadesUpAndDownOverThreeSecondsEachWay() {
		SpriteRenderer star = null;
		App.startScene(() => { star = Scenes.sprite("star").GetComponent<SpriteRenderer>(); star.gameObject.AddComponent<Star>(); });
		float min = 1, max = 0, last = -1, biggestStep = 0;
		// 7 × 30 = 210 frames are 7 s, long enough for a fade up and a fade down of 3 s each.
		for (int i = 0; i < 7 * 30; i++) {
			Host.Step();
			float a = star.color.a;
			min = Mathf.Min(min, a);
			max = Mathf.Max(max, a);
			// Changes of 0.5 or more are left out of the largest step, so a jump between the two
			// ends does not count. A 3 s fade at 30 frames a second moves about 1/90 ≈ 0.011 a
			// frame, inside the checked range.
			if (last >= 0 && Mathf.Abs(a - last) < 0.5f) biggestStep = Mathf.Max(biggestStep, Mathf.Abs(a - last));
			last = a;
		}
		Assert.InRange(min, 0, 0.02f);
		Assert.InRange(max, 0.98f, 1);
		Assert.InRange(biggestStep, 0.005f, 0.0125f);
	}

	[Fact]
	public void aBackgroundItemIsPlacedAtItsHeightOverTheCameraDelay() {
		GameObject item = null;
		App.startScene(() => {
			GameObject cam = Scenes.make("parallaxCamera");
			cam.AddComponent<ParallaxCam>().delay = 2.5f;
			item = Scenes.make("item", null, 1, 10);
			item.AddComponent<BackgroundItem>().parallaxCamera = cam;
		});
		// Checked without any wait: the height is 10 / 2.5 = 4 already when startScene returns,
		// and x stays 1.
		Assert.Equal(4f, item.transform.position.y, 4);
		Assert.Equal(1f, item.transform.position.x);
	}

	/// <summary>
	/// Builds a panel object with the child sprites, texts and buttons ShopPanel works with, then
	/// sets its public fields.
	/// </summary>
	static ShopPanel shopPanel(string name, int id, string itemID, string price, GameObject manager, float x) {
		GameObject go = Scenes.make(name, null, x, 0);
		foreach (string part in new[] { "panel_bgr", "panel_bgr_unlocked", "panel_frame_selected", "panel_bar_bgr", "btn_selected", "label_price_$0.99", "label_price_$2.99", "label_price_$9.99" }) Scenes.sprite(part, go);
		Scenes.text("headline", go);
		Scenes.text("label_balance_for", go);
		Scenes.sprite("panel_bar_full", go).AddComponent<EasySprite_Clip>();
		Scenes.button("btn_select", go, 0, -1);
		Scenes.button("btn_buy", go, 0, -1);
		Scenes.button("btn_buy_single_char", go, 0, -1);
		Scenes.forSaleBox(go);
		ShopPanel panel = go.AddComponent<ShopPanel>();
		panel.id = id;
		panel.itemID = itemID;
		panel.price = price;
		panel.headline = GlobalData.characterNames[id];
		panel.manager = manager;
		return panel;
	}

	[Fact]
	public void shopPanelsShowTheirStateSelectAndBuy() {
		ShopPanel owned = null, timed = null, priced = null;
		App.startScene(() => {
			GameObject cam = camera("CharacterSwipeCamera");
			Scenes.make("PaymentManager").AddComponent<PaymentManager>();
			GameObject monk = Scenes.make("shaolin");
			Scenes.monkAnimation(Scenes.make("monkGfx", monk));
			GameObject manager = Scenes.make("manager");
			manager.AddComponent<ShopPanelManager>().swipeCamera = cam.AddComponent<SwipeCamera>();
			manager.SetActive(false);
			owned = shopPanel("panelA", 7, "character7", "099", manager, 0);
			timed = shopPanel("panelB", 2, "character2", "", manager, 3);
			priced = shopPanel("panelC", 9, "character9", "099", manager, 6);
			PlayerPrefs.SetInt("character7", 1);
			PlayerPrefs.SetInt(SaveGameManager.HIGHSCORE, 12);
		});
		foreach (ShopPanel p in new[] { owned, timed, priced }) p.init();
		App.wait(0.1f);
		Assert.True(App.active("panelA_7/panel_bgr_unlocked"));
		Assert.True(App.active("btn_selectpanelA_77"));
		// With a high score of 12, the panel needing 30 seconds is 12/30 = 0.4 done, so its bar is
		// clipped by 0.6 on the right.
		Assert.Equal("BALANCE FOR 30 SECONDS", App.get<DynamicText>("panelB_2/label_balance_for").text);
		Assert.Equal(0.6f, App.get<EasySprite_Clip>("panelB_2/panel_bar_full")._ClipRight, 3);
		Assert.True(App.active("btn_buy_single_charpanelB_22"));
		Assert.True(App.active("panelC_9/label_price_$0.99"));
		Assert.False(App.active("panelC_9/panel_bgr_unlocked"));
		App.tap("btn_selectpanelA_77");
		Assert.Equal(7, App.save(SaveGameManager.SELECTED_CHARACTER));
		Assert.True(App.active("monkAnimation/character8_std"));
		App.tap("btn_buypanelC_99");
		// Tapping buy on the priced panel starts a store purchase, which the host refuses as not
		// paid.
		Assert.True(App.printed("store: purchase " + PaymentManager.SHAOYU + ": refused, not paid"));
	}

	[Fact]
	public void aJetFliesInPushesTheMonkWhileItHoversAndLeaves() {
		App.startPlayed();
		App.tap("play_btn");
		App.wait(3.5f);
		GameCore.instance.obstacleFactory.stopFactory();
		Play.balance(1);
		// The jet is made at x 10 and comes to rest at the x 4 of endPosJet, as checked below.
		Scenes.make("endPosJet", null, 4, 0);
		GameObject jet = Scenes.winds<Jet>(Scenes.sprite("jet", null, 10, 0));
		Play.balance(1.3f);
		Assert.True(App.printed("sound: jet_loop"));
		Assert.Equal(4f, jet.transform.position.x, 3);
		float before = App.tilt;
		App.wait(0.3f);
		// Tilt is positive to the left, so a drop of more than 5 degrees in 0.3 s means he leans
		// right.
		Assert.True(App.tilt < before - 5, "the jet pushes him right");
		Play.balance(4);
		// The jet has been destroyed by then, and the engine's null check is true for destroyed
		// objects.
		Assert.True(jet == null);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aShakeStartedDuringAnotherEndsWhereTheFirstBegan() {
		RumbleCam rumble = null;
		JiggleCam jiggle = null;
		App.startScene(() => { rumble = Scenes.make("rumble").AddComponent<RumbleCam>(); jiggle = Scenes.make("jiggle").AddComponent<JiggleCam>(); });
		rumble.rumble();
		jiggle.jiggleCam(5, 0.5f);
		Host.Step();
		// The second shakes start one frame into the first ones, while those are still running,
		// and both still settle back at y 0.
		rumble.rumble();
		jiggle.jiggleCam(5, 0.5f);
		App.wait(1);
		Assert.Equal(0f, rumble.transform.position.y);
		Assert.Equal(0f, jiggle.transform.position.y);
	}
}
