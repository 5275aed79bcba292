/*
 * Walks the first-run tutorial with TUTORIAL_DONE unset: a left press, a right press, then a jump
 * over the bees. It then checks that the flag is saved and that the next run has no tutorial.
 * waitFor steps up to seconds × 30 frames until the condition holds, then asserts it.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	static void waitFor(System.Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 30 && !condition(); i++) Host.Step();
		Assert.True(condition());
	}

	[Fact]
	public void theTutorialTeachesBothSidesAndTheJumpThenTheNextRunHasNone() {
		App.start();
		App.tap("play_btn");
		App.wait(3.5f);
		Host.SetTouches(new Vector2(100, 300));
		App.wait(0.6f);
		// During the intro a left press tilts him by no more than 0.31 degrees, and no obstacles
		// exist yet.
		Assert.InRange(App.tilt, -0.31f, 0.31f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle"));
		Host.SetTouches();
		waitFor(() => App.active("tutorial/tapAnimationRight"), 3);
		Assert.False(GameCore.instance.gameRunning);
		// monkGfx is set to 1 degree about z. After a 0.2-second right press the tilt still reads
		// 1, and he doesn't climb.
		App.find("shaolin/monkGfx").transform.rotation = Quaternion.Euler(0, 0, 1);
		Host.SetTouches(new Vector2(900, 300));
		App.wait(0.2f);
		Assert.Equal(1, App.tilt, 3);
		Host.SetTouches();
		float height = App.monk.transform.position.y;
		App.wait(1.5f);
		Assert.Equal(height, App.monk.transform.position.y);
		App.clearLines();
		Host.SetTouches(new Vector2(900, 300));
		// Holding right until the bling also plays the wind sound, and the tilt stays within 2.5
		// degrees.
		waitFor(() => App.printed("sound: bling"), 3);
		Assert.True(App.printed("sound: wind"));
		Assert.InRange(App.tilt, -2.5f, 2.5f);
		Host.SetTouches();
		waitFor(() => App.active("tutorial/tapAnimationLeft"), 5);
		App.wait(1.5f);
		App.clearLines();
		Host.SetTouches(new Vector2(100, 300));
		waitFor(() => App.printed("sound: bling"), 3);
		Host.SetTouches();
		waitFor(() => App.active("tutorial/instr_text2"), 8);
		Assert.True(App.active("tutorial/tapAnimationLeft") && App.active("tutorial/tapAnimationRight"));
		float bees = App.find("bees").transform.position.x;
		App.wait(1.5f);
		// The bees stay put until both sides are pressed at once. That jump lands and the bees
		// then move more than 1 unit left.
		Assert.Equal(bees, App.find("bees").transform.position.x);
		Host.SetTouches(new Vector2(100, 300), new Vector2(900, 300));
		App.wait(0.1f);
		Host.SetTouches();
		App.wait(0.5f);
		Assert.True(App.printed("sound: land"));
		Assert.True(App.printed("sound: go"));
		Assert.True(App.find("bees").transform.position.x < bees - 1);
		// The flag is still 0 just after the jump and becomes 1 only 2.8 seconds later.
		Assert.Equal(0, App.save(SaveGameManager.TUTORIAL_DONE));
		App.wait(2.8f);
		Assert.Equal(1, App.save(SaveGameManager.TUTORIAL_DONE));
		Play.balance(3);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Obstacle"));

		App.start(true);
		App.tap("play_btn");
		App.wait(3.5f);
		Play.balance(3);
		// After App.start(true) the run has no tutorial and obstacles come.
		Assert.False(App.active("tutorial"));
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Obstacle"));
		Assert.Empty(Host.errors);
	}
}
