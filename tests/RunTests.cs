/*
 * Checks a whole run: the start, climbing, the balance and jump physics, an unlock earned by
 * surviving, pause, the crash tap, continue, and a fall during the start boost. Most tests begin
 * with startRun, which taps play on a played session and waits 3.5 seconds. Results are read
 * through App: printed lines such as "sound: go", saved values through App.save, and objects by
 * path. A touch set with Host.SetTouches stays down until it is changed, and Host.Step advances
 * one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests {
	static void startRun() {
		App.startPlayed();
		App.tap("play_btn");
		App.wait(3.5f);
	}

	[Fact]
	public void aRunEndsInAFallAndTheGameOverScreenWithTheHighScoreSavedAndSent() {
		App.startPlayed();
		App.tap("play_btn");
		// The play button's collider is off straight after the tap.
		Assert.False(App.get<BoxCollider2D>("play_btn").enabled);
		App.wait(0.6f);
		Assert.True(App.printed("sound: go"));
		// 0.6 plus 2.9 makes the same 3.5-second start that startRun waits.
		App.wait(2.9f);
		float start = App.monk.transform.position.y;
		Play.balance(6);
		// Six seconds of balancing should climb between 4.5 and 6.5 units, and the timer should
		// read 7.
		Assert.InRange(App.monk.transform.position.y - start, 4.5f, 6.5f);
		Assert.Equal("7", App.get<GUIText>("GameUI/timer2").text);
		Assert.InRange(App.tilt, -10f, 10f);
		// Clearing the log lets the printed checks below see only what the fall produced.
		App.clearLines();
		Play.fall();
		Assert.True(App.printed("sound: slam"));
		Assert.True(App.printed("sound: gameover"));
		int best = App.save(SaveGameManager.HIGHSCORE);
		Assert.InRange(best, 7, 12);
		// The score sent to the leaderboard is the same value that was saved as the high score.
		Assert.True(App.printed("leaderboard: submitted " + best + " to " + LeaderboardManager.HICHSCOREBOARD_ID));
		Assert.True(App.active("gameOverScreen/label_new_highscore"));
		Assert.True(App.active("gameOverScreen/ribbon"));
		App.wait(1.1f);
		Assert.True(App.active("gameOverScreen/winButton"));
		Assert.True(App.active("gameOverScreen/giftButton"));
		// The score label starts with five spaces.
		Assert.Equal("     SCORE: " + best, App.get<GUIText>("GameUI/remixScore2").text);
		// The high score must survive App.start(true).
		App.start(true);
		Assert.Equal(best, App.save(SaveGameManager.HIGHSCORE));
	}

	[Fact]
	public void balancePushesAwayFromTheTouchedSideAndAJumpLandsHalfASecondLater() {
		startRun();
		Host.SetTouches(new Vector2(100, 300));
		App.wait(0.4f);
		// A touch at x 100 is on the left, and a lean to the left reads as a positive tilt.
		Assert.True(App.tilt > 25, "a left touch leans him left");
		Assert.True(App.active("monkAnimation/character1_right"), "past 25 degrees the leaning sprite shows");
		float leaning = App.tilt;
		Host.SetTouches(new Vector2(900, 300));
		App.wait(0.5f);
		Assert.True(App.tilt < leaning, "a right touch pushes him right");
		Host.SetTouches();
		Play.balance(1, false);
		float before = App.tilt;
		// Two touches at once start a jump. The left touch also pushes him while he is in the air.
		Host.SetTouches(new Vector2(100, 300), new Vector2(500, 600));
		App.wait(0.1f);
		Assert.True(App.monk.isJumping);
		float inAir = App.tilt - before;
		Host.SetTouches();
		App.wait(0.5f);
		Assert.True(App.printed("sound: jump"));
		Assert.True(App.printed("sound: land"));
		Assert.False(App.monk.isJumping);
		Play.balance(0.5f, false);
		before = App.tilt;
		Host.SetTouches(new Vector2(100, 300));
		App.wait(0.1f);
		// The ground push must exceed 2.5 times the push in the air. If he moved 1 degree in the
		// air, for example, he must move more than 2.5 on the ground, which leaves room below the
		// expected factor of four.
		Assert.True(App.tilt - before > 2.5f * inAir, "in the air a push has a quarter of its effect");
	}

	[Fact]
	public void survivingThirtySecondsUnlocksShaoLeeOnce() {
		startRun();
		// Thirty seconds alive saves CHARACTER2, shows the unlock label and empties the timer. 3.2
		// seconds later the timer returns.
		Play.balance(30);
		Assert.Equal(1, App.save(SaveGameManager.CHARACTER2));
		Assert.Equal("SHAO LEE\nUNLOCKED", App.get<DynamicText>("GameUI/unlockOverlay/label").text);
		Assert.Equal("", App.get<GUIText>("GameUI/timer2").text);
		Play.balance(3.2f);
		Assert.False(App.active("GameUI/unlockOverlay/label"));
		Assert.NotEqual("", App.get<GUIText>("GameUI/timer2").text);
		// The epiphany sound plays exactly once, and no other character is unlocked.
		Assert.Equal(1, App.count("sound: epiphany"));
		Assert.Equal(0, App.save(SaveGameManager.CHARACTER3));
	}

	[Fact]
	public void pauseStopsTimeAndMutesContinueGoesOnAndHomeReloadsTheTitle() {
		startRun();
		Play.balance(2);
		App.tap("pause_btn");
		Assert.Equal(0f, Time.timeScale);
		MasterAudio.PlaySound("probe");
		Assert.False(App.printed("sound: probe"), "muted");
		Assert.True(App.get<Camera>("PauseCamera").enabled);
		float height = App.monk.transform.position.y;
		string time = App.get<GUIText>("GameUI/timer2").text;
		// While paused, two seconds pass without changing the height or the timer.
		App.wait(2);
		Assert.Equal(height, App.monk.transform.position.y);
		Assert.Equal(time, App.get<GUIText>("GameUI/timer2").text);
		App.tap("pauseContinue_btn");
		Assert.Equal(1f, Time.timeScale);
		MasterAudio.PlaySound("probe");
		Assert.True(App.printed("sound: probe"), "unmuted");
		Play.balance(1);
		Assert.True(App.monk.transform.position.y > height);
		App.tap("pause_btn");
		App.tap("home_btn");
		App.wait(0.5f);
		// Going home restores timeScale 1, enables play again and puts the monk back at -3.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(App.get<BoxCollider2D>("play_btn").enabled);
		Assert.Equal(-3f, App.monk.transform.position.y);
		// Each of these root objects must exist exactly once after the title reloads.
		foreach (string kept in new[] { "AdCounter", "PaymentManager", "LeaderboardManager", "ObstacleHitCounter" }) {
			Assert.Single(Host.RootObjects(), o => o.name == kept);
		}
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aTapOnTheTapAreaWhileHeFallsCrashesHimHalfASecondLater() {
		startRun();
		Play.balance(20);
		Host.SetTouches(new Vector2(100, 300));
		// The left press is held for up to 90 frames until he goes over. The fingers are then
		// lifted.
		for (int i = 0; i < 90 && !App.monk.isGameOver(); i++) Host.Step();
		Host.SetTouches();
		Host.Step();
		App.clearLines();
		App.tap("tapArea");
		App.wait(0.5f);
		Assert.True(App.printed("sound: gameover"));
		// The tap crashes him while he is still above 0.
		Assert.True(App.monk.transform.position.y > 0, "he crashed before the ground");
		App.wait(3.2f);
		Assert.True(App.active("gameOverScreen/stageContinue_btn"));
		App.wait(2);
		// The screens stay in view however high the stage camera stopped: a finger takes the gift.
		Vector2 gift = App.screenOf(App.find("giftActive_btn").transform.position);
		Assert.InRange(gift.x, 0, Screen.width);
		Assert.InRange(gift.y, 0, Screen.height);
		int coins = CoinSystem.getInstance().getCoinsCount();
		Host.SetTouches(gift);
		Host.Step();
		Host.SetTouches();
		Host.Step();
		// Touching the gift adds exactly 100 coins.
		Assert.Equal(coins + 100, CoinSystem.getInstance().getCoinsCount());
	}

	[Fact]
	public void continueStartsANewRunFromTheBottom() {
		startRun();
		Play.balance(8);
		Play.fall();
		App.wait(0.6f);
		App.tap("gameOverScreen/stageContinue_btn");
		// Continue clears all obstacles and resets the monk, the camera, the tree tops and the 38
		// background items.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
		Assert.False(App.active("gameOverScreen"));
		Assert.Equal(-3f, App.monk.transform.position.y);
		Assert.Equal(0f, App.find("Cameras/StageCamera").transform.position.y);
		Assert.False(App.active("tree_top1"));
		Assert.Equal(38, GameObject.FindGameObjectsWithTag("BackgroundItem").Length);
		App.wait(3);
		Play.balance(3);
		Assert.True(App.monk.transform.position.y > -1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void aFallWhileTheStartBoostRunsStillEndsTheRun() {
		App.startPlayed();
		App.tap("play_btn");
		// At 3.65 seconds the start sequence is just past its 3.5 seconds. The boost of 1000 then
		// throws him off, and within 4 seconds the run has ended below -7.
		App.wait(3.65f);
		App.monk.addForceBoost(1000);
		App.wait(4);
		Assert.True(App.active("gameOverScreen/stageContinue_btn"));
		Assert.True(App.monk.transform.position.y < -7);
	}
}
