/*
 * Checks obstacles and stage scenery in played runs: which obstacle kinds each height band sends,
 * how wind and kickers act on the monk, the tip shown after a repeated hit, and how climbing
 * changes the scenery. Each test starts with startRun. moveMonkTo then lifts the monk straight to
 * a band, so he doesn't have to climb there. Play.balance steps the game at 30 frames a second and
 * presses against his lean. Passing false to it turns off jumping, so a kicker reaches him.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ObstacleTests {
	/// <summary>
	/// Row n lists the jump obstacle IDs allowed while the monk is in obstacleArea n+1. The test
	/// only asks that what comes is a subset, so a row may hold kinds that never appear within 8
	/// seconds.
	/// </summary>
	static string[][] jumpRows = {
		new[] { "bees" }, new[] { "bees" }, new[] { "gorilla", "dove" }, new[] { "gorilla", "dove" }, new[] { "bird" },
		new[] { "bird", "superman" }, new[] { "zeus", "bird2" }, new[] { "bird", "iceShard", "superman" }, new[] { "noneJump" },
		new[] { "bird", "iceShard", "santa" }, new[] { "ufoBeam", "satellite", "asteroid" } };
	/// <summary>
	/// Same indexing as jumpRows, for the force obstacles that push the monk sideways.
	/// </summary>
	static string[][] forceRows = {
		new[] { "wind" }, new[] { "wind", "monkeys" }, new[] { "wind", "monkeys" }, new[] { "helicopter", "monkeys", "wind" },
		new[] { "wind", "helicopter2" }, new[] { "wind", "helicopter2" }, new[] { "noneForce", "heavyWind" }, new[] { "noneForce" },
		new[] { "wind", "noneForce" }, new[] { "noneForce" }, new[] { "ufoTractor" } };

	static void startRun() {
		App.startPlayed();
		App.tap("play_btn");
		App.wait(3.5f);
	}

	static void moveMonkTo(float y) {
		Transform t = App.monk.transform;
		// Only y changes, so the monk keeps his x and z.
		t.position = new Vector3(t.position.x, y, t.position.z);
	}

	[Fact]
	public void eachBandSpawnsOnlyTheKindsOfItsRow() {
		HashSet<string> seen = new HashSet<string>();
		// Each of the 11 bands gets a fresh run, so obstacles and factory state from the previous
		// band don't carry over.
		for (int band = 0; band < 11; band++) {
			startRun();
			ObstacleFactory factory = GameCore.instance.obstacleFactory;
			// The area objects are numbered from 1 while bands count from 0. Band 0, for example,
			// puts him 0.5 above obstacleArea1.
			moveMonkTo(App.find("obstacleArea" + (band + 1)).transform.position.y + 0.5f);
			HashSet<string> jumps = new HashSet<string>(), forces = new HashSet<string>();
			// The IDs current at the start are recorded but not counted, so only IDs the factory
			// switches to during play are collected.
			string lastJump = factory.getCurrJumpObstacleID(), lastForce = factory.getCurrForceObstacleID();
			// Runs for at most 240 frames (8 seconds) and stops early if the monk is defeated.
			for (int i = 0; i < 8 * 30 && !App.monk.isDefeted(); i++) {
				Play.balance(1f / 30);
				// Every frame the factory's static area ID must equal the zero-based band, so
				// balancing must not carry him into the next band.
				Assert.Equal(band, ObstacleFactory.currObstacleAreaID);
				if (factory.getCurrJumpObstacleID() != lastJump) jumps.Add(lastJump = factory.getCurrJumpObstacleID());
				if (factory.getCurrForceObstacleID() != lastForce) forces.Add(lastForce = factory.getCurrForceObstacleID());
			}
			// The coin carriers appear in no row, so they are removed before the subset check.
			jumps.Remove("coinBird");
			jumps.Remove("coinMonk");
			Assert.Subset(new HashSet<string>(jumpRows[band]), jumps);
			Assert.Subset(new HashSet<string>(forceRows[band]), forces);
			seen.UnionWith(jumps);
			seen.UnionWith(forces);
			Assert.Empty(Host.errors);
		}
		// At least 15 distinct kinds must have appeared across all 11 bands together.
		Assert.True(seen.Count >= 15, "most kinds came");
	}

	/// <summary>Plays, jumping what comes, until the factory has sent the given jump obstacle.</summary>
	static void waitForJump(string id) {
		ObstacleFactory factory = GameCore.instance.obstacleFactory;
		// Obstacles already on screen are snapshotted, so one left from earlier can't satisfy the
		// wait.
		HashSet<GameObject> before = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("Obstacle"));
		factory.setNextJumpObstacle(id);
		// Matches by a case-insensitive name prefix, which lets Unity's "(Clone)" suffix through.
		// Note that "bird" also matches "bird2".
		System.Func<bool> came = () => System.Array.Exists(GameObject.FindGameObjectsWithTag("Obstacle"), o => !before.Contains(o) && o.name.ToLower().StartsWith(id.ToLower()));
		for (int i = 0; i < 30 * 8 && !came(); i++) Play.balance(1f / 30);
		Assert.True(came());
	}

	[Fact]
	public void aKickerTopplesAStandingMonkButNotAJumpingOneAndPushersTiltTowardTheirSide() {
		startRun();
		ObstacleFactory factory = GameCore.instance.obstacleFactory;
		// The factory is stopped so no obstacle disturbs the wind checks. Each wind is followed by
		// 2 seconds of balancing to bring him upright again.
		factory.stopFactory();
		Play.balance(1);
		factory.addWind(1);
		App.wait(0.5f);
		Assert.True(App.tilt < -3, "a wind of x scale 1 tilts him right");
		Play.balance(2);
		factory.addWind(-1);
		App.wait(0.5f);
		Assert.True(App.tilt > 3, "a wind of x scale -1 tilts him left");
		Play.balance(2);
		factory.startFactory();
		waitForJump("bird");
		Play.balance(2);
		Assert.False(App.monk.isDefeted());
		Assert.True(App.printed("sound: bird"));
		waitForJump("bird");
		// With jumping off, the second bird hits him while he stands and defeats him.
		Play.balance(2, false);
		Assert.True(App.monk.isDefeted());
		Assert.Equal("bird", factory.getCurrJumpObstacleID());
	}

	[Fact]
	public void theSameHitTwiceShowsItsTipTheIceShardsIncluded() {
		startRun();
		Play.balance(1);
		waitForJump("iceShard");
		Play.balance(1.5f, false);
		Assert.True(App.monk.isDefeted());
		// After the first ice shard hit, the textWind tip shows, not the ice shard tip.
		Assert.True(App.active("tooltip_bgr/textWind"), "no tip yet");
		Play.fall();
		App.wait(0.6f);
		App.tap("stageContinue_btn");
		App.wait(3.5f);
		Play.balance(1);
		waitForJump("iceShard");
		Play.balance(1.5f, false);
		Assert.True(App.monk.isDefeted());
		// The second hit by the same kind shows that kind's tip and hides the wind tip.
		Assert.True(App.active("tooltip_bgr/textIceShard "));
		Assert.False(App.active("tooltip_bgr/textWind"));
	}

	[Fact]
	public void climbingChangesTheStageAndFallingStepsTheCloudsBack() {
		startRun();
		Play.balance(1);
		Assert.True(App.active("tree_top0"));
		moveMonkTo(21.5f);
		Play.balance(2.5f);
		Assert.True(App.active("tree_top2"));
		Assert.False(App.active("tree_top1"));
		Assert.Equal(0f, App.get<SpriteRenderer>("bgr1").color.a);
		Assert.Equal(1f, App.get<SpriteRenderer>("bgr2").color.a);
		Assert.Equal(0f, App.get<SpriteRenderer>("startCloud1/orangeCloud").color.a, 2);
		Assert.True(App.active("startCloud1/whiteCloud"));
		float cam = App.find("Cameras/StageCamera").transform.position.y;
		Assert.InRange(cam - App.monk.transform.position.y, 1.4f, 1.6f);
		// The parallax cameras follow the stage camera at fractions of its height. With the stage
		// camera at 23, for example, they should sit at about 15.3 and 5.75 (checked to one
		// decimal).
		Assert.Equal(cam / 1.5f, App.find("BackgroundParallaxCamera1").transform.position.y, 1);
		Assert.Equal(cam / 4f, App.find("BackgroundParallaxCamera4").transform.position.y, 1);
		moveMonkTo(61.5f);
		Play.balance(3.5f);
		Assert.True(App.active("tree_top4"));
		Assert.True(App.active("startCloud1/stormCloud"));
		Assert.True(App.get<ParticleSystem>("rain").isPlaying);
		Assert.True(App.printed("sound: lightning"));
		moveMonkTo(82.5f);
		Play.balance(5);
		Assert.Equal(-6.05f, App.find("snowman").transform.localPosition.x, 2);
		Assert.True(App.printed("sound: snowball"));
		Assert.True(App.get<ParticleSystem>("snowParticleSystemNormal").isPlaying);
		moveMonkTo(96.5f);
		Play.balance(4);
		Assert.Equal(-4.36f, App.find("snowman").transform.localPosition.x, 2);
		Assert.False(App.monk.isDefeted());
		// Falling brings the orange cloud back to full alpha and fades the storm cloud out.
		Play.fall();
		Assert.Equal(1f, App.get<SpriteRenderer>("startCloud1/orangeCloud").color.a, 2);
		Assert.Equal(0f, App.get<SpriteRenderer>("startCloud1/stormCloud").color.a, 2);
		Assert.Empty(Host.errors);
	}
}
