/*
 * Spawns obstacles around a climbing character on two independent timers, a "jump" stream and a
 * "force" stream, once startFactory has armed it. Each Update places the character in one of
 * eleven height bands by comparing its y to marker objects, which also sets an extra delay between
 * spawns, and then counts both timers down. When a timer reaches zero, a name is picked from that
 * band's row of the matching table. addObstacleByName then routes the name to a spawner, which
 * instantiates a prefab at the character's height and adds the obstacle's completionTime back onto
 * the timer. A one-time snowman trigger and a one-shot override of the next jump pick sit beside
 * the random picks.
 */
using System;
using UnityEngine;

public class ObstacleFactory : MonoBehaviour
{
	/// <summary>
	/// Character whose y selects the band and sets every spawn height; its Shaolin component is
	/// checked for defeat before anything is spawned.
	/// </summary>
	public GameObject shaolinGO;

	public GameObject windPrefab;

	public GameObject heavyWindPrefab;

	public GameObject birdPrefab;

	public GameObject bird2Prefab;

	public GameObject beesPrefab;

	public GameObject dovePrefab;

	public GameObject satellitePrefab;

	public GameObject supermanPrefab;

	public GameObject helicopterPrefab;

	public GameObject helicopter2Prefab;

	public GameObject iceShardPrefab;

	public GameObject asteroidPrefab;

	public GameObject zeusPrefab;

	public GameObject santaPrefab;

	public GameObject ufoBeamPrefab;

	public GameObject ufoTractorPrefab;

	public GameObject gorillaPrefab;

	public GameObject monkeysPrefab;

	public GameObject coinBirdPrefab;

	public GameObject coinMonkPrefab;

	public GameObject snowman;

	/// <summary>
	/// Eleven band floors: being above markerN, tested from 11 down, puts the character in band
	/// N-1.
	/// </summary>
	public GameObject obstacleAreaMarker1;

	public GameObject obstacleAreaMarker2;

	public GameObject obstacleAreaMarker3;

	public GameObject obstacleAreaMarker4;

	public GameObject obstacleAreaMarker5;

	public GameObject obstacleAreaMarker6;

	public GameObject obstacleAreaMarker7;

	public GameObject obstacleAreaMarker8;

	public GameObject obstacleAreaMarker9;

	public GameObject obstacleAreaMarker10;

	public GameObject obstacleAreaMarker11;

	/// <summary>
	/// Height above which the snowman is started, at most once per factory run.
	/// </summary>
	public GameObject snowmanMarker;

	/// <summary>
	/// Band index shared by every instance and readable from other classes; it also indexes both
	/// obstacle tables, so it must stay below their length of 11.
	/// </summary>
	[HideInInspector]
	public static int currObstacleAreaID;

	/// <summary>
	/// Update does nothing until startFactory sets this, and stopFactory clears it again.
	/// </summary>
	private bool isActive;

	/// <summary>
	/// Seconds until the next force obstacle; counted down in Update and raised by each spawner's
	/// completionTime plus the band delay.
	/// </summary>
	private float secondsToNextObstacleForce;

	private float secondsToNextObstacleJump;

	/// <summary>
	/// Most recent picks, including the "noneJump" and "noneForce" placeholders; empty after
	/// startFactory until the first pick.
	/// </summary>
	private string currJumpObstacleID;

	private string currForceObstacleID;

	/// <summary>
	/// Row i belongs to band i and each row is sampled uniformly, so a row with one name always
	/// yields that name.
	/// </summary>
	private string[][] obstacleJumpIDs;

	private string[][] obstacleForceIDs;

	/// <summary>
	/// One-shot override for the next jump pick; the empty string means no override.
	/// </summary>
	private string forceNextJumpObstacle = string.Empty;

	/// <summary>
	/// Stops the snowman from being triggered more than once per run; reset by startFactory.
	/// </summary>
	private bool snowmanActivated;

	/// <summary>
	/// Extra seconds added after each spawn, set per band: 2 in bands 0 to 2, 1 in bands 3 to 6, 0
	/// from band 7 up.
	/// </summary>
	private float delayBetweenObstacles;

	private void Awake()
	{
		isActive = false;
		// Row i holds the jump obstacles for band i; "noneJump" in band 8 spawns nothing and only
		// waits.
		obstacleJumpIDs = new string[11][]
		{
			new string[1] { "bees" },
			new string[1] { "bees" },
			new string[2] { "gorilla", "dove" },
			new string[2] { "gorilla", "dove" },
			new string[1] { "bird" },
			new string[2] { "bird", "superman" },
			new string[2] { "zeus", "bird2" },
			new string[3] { "bird", "iceShard", "superman" },
			new string[1] { "noneJump" },
			new string[3] { "bird", "iceShard", "santa" },
			new string[3] { "ufoBeam", "satellite", "asteroid" }
		};
		// Row i holds the force obstacles for band i; in band 8 wind and a pause are each picked
		// half the time.
		obstacleForceIDs = new string[11][]
		{
			new string[1] { "wind" },
			new string[2] { "wind", "monkeys" },
			new string[2] { "wind", "monkeys" },
			new string[3] { "helicopter", "monkeys", "wind" },
			new string[2] { "wind", "helicopter2" },
			new string[2] { "wind", "helicopter2" },
			new string[2] { "noneForce", "heavyWind" },
			new string[1] { "noneForce" },
			new string[2] { "wind", "noneForce" },
			new string[1] { "noneForce" },
			new string[1] { "ufoTractor" }
		};
	}

	public string getCurrJumpObstacleID()
	{
		return currJumpObstacleID;
	}

	public string getCurrForceObstacleID()
	{
		return currForceObstacleID;
	}

	/// <summary>
	/// Accepts any name addObstacleByName knows, including the coin obstacles that appear in
	/// neither table, so within this class those can only be reached through here; the name is used
	/// by one jump pick and then cleared.
	/// </summary>
	public void setNextJumpObstacle(string name)
	{
		forceNextJumpObstacle = name;
	}

	/// <summary>
	/// Resets all per-run state, so calling it again restarts the schedule; the first force
	/// obstacle comes after 0.5 to 3 seconds and the first jump obstacle after 1 to 3.
	/// </summary>
	public void startFactory()
	{
		secondsToNextObstacleForce = UnityEngine.Random.Range(0.5f, 3f);
		secondsToNextObstacleJump = UnityEngine.Random.Range(1f, 3f);
		currJumpObstacleID = string.Empty;
		currForceObstacleID = string.Empty;
		forceNextJumpObstacle = string.Empty;
		snowmanActivated = false;
		isActive = true;
	}

	public void stopFactory()
	{
		isActive = false;
	}

	private void Update()
	{
		// A timeScale of zero means paused, so neither the band nor the timers advance while
		// paused.
		if (!isActive || Time.timeScale == 0f)
		{
			return;
		}
		// The band is updated before the timers so that a pick made this frame uses the row and
		// delay for the character's current height.
		determineCurrObstacleArea();
		secondsToNextObstacleForce -= Time.deltaTime;
		secondsToNextObstacleJump -= Time.deltaTime;
		// Both timers are checked in the same frame, so a force and a jump obstacle can spawn
		// together.
		if (secondsToNextObstacleForce <= 0f)
		{
			addNewObstacleForce();
		}
		if (secondsToNextObstacleJump <= 0f)
		{
			addNewObstacleJump();
		}
	}

	private void determineCurrObstacleArea()
	{
		// The first marker the character is above wins, which gives one band per marker only if
		// the markers rise in y from 1 to 11. Below marker1 no branch runs, so the band and delay
		// keep their previous values (0 on first use).
		if (shaolinGO.transform.position.y > obstacleAreaMarker11.transform.position.y)
		{
			currObstacleAreaID = 10;
			delayBetweenObstacles = 0f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker10.transform.position.y)
		{
			currObstacleAreaID = 9;
			delayBetweenObstacles = 0f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker9.transform.position.y)
		{
			currObstacleAreaID = 8;
			delayBetweenObstacles = 0f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker8.transform.position.y)
		{
			currObstacleAreaID = 7;
			delayBetweenObstacles = 0f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker7.transform.position.y)
		{
			currObstacleAreaID = 6;
			delayBetweenObstacles = 1f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker6.transform.position.y)
		{
			currObstacleAreaID = 5;
			delayBetweenObstacles = 1f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker5.transform.position.y)
		{
			currObstacleAreaID = 4;
			delayBetweenObstacles = 1f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker4.transform.position.y)
		{
			currObstacleAreaID = 3;
			delayBetweenObstacles = 1f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker3.transform.position.y)
		{
			currObstacleAreaID = 2;
			delayBetweenObstacles = 2f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker2.transform.position.y)
		{
			currObstacleAreaID = 1;
			delayBetweenObstacles = 2f;
		}
		else if (shaolinGO.transform.position.y > obstacleAreaMarker1.transform.position.y)
		{
			currObstacleAreaID = 0;
			delayBetweenObstacles = 2f;
		}
		// Checked apart from the bands. The flag is set before the spawn call, so if that call
		// returns early because the character is defeated, the snowman is still not tried again
		// this run.
		if (shaolinGO.transform.position.y > snowmanMarker.transform.position.y && !snowmanActivated)
		{
			snowmanActivated = true;
			addObstacleByName("snowman");
		}
	}

	private void addNewObstacleForce()
	{
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length-1.
		// Example: in band 3 the row has three names, and each is chosen one time in three.
		currForceObstacleID = obstacleForceIDs[currObstacleAreaID][UnityEngine.Random.Range(0, obstacleForceIDs[currObstacleAreaID].Length)];
		addObstacleByName(currForceObstacleID);
		// Added after the spawner's own completionTime. Example: a "noneForce" pick in band 6 sets
		// the timer to 2 and this adds 1, so the next force obstacle comes 3 seconds later.
		secondsToNextObstacleForce += delayBetweenObstacles;
	}

	private void addNewObstacleJump()
	{
		// The override wins over the random pick and is cleared right after use, so it affects
		// exactly one jump obstacle.
		if (forceNextJumpObstacle == string.Empty)
		{
			currJumpObstacleID = obstacleJumpIDs[currObstacleAreaID][UnityEngine.Random.Range(0, obstacleJumpIDs[currObstacleAreaID].Length)];
		}
		else
		{
			currJumpObstacleID = forceNextJumpObstacle;
			forceNextJumpObstacle = string.Empty;
		}
		addObstacleByName(currJumpObstacleID);
		// Example: Santa picked in band 9 with the timer at -0.01 gets 5 from Santa.completionTime
		// plus 0 delay, so the next jump obstacle is due in 4.99 seconds.
		secondsToNextObstacleJump += delayBetweenObstacles;
	}

	private void addObstacleByName(string obstacleName)
	{
		// While the character is defeated nothing spawns and no completionTime is added, so the
		// callers only add the band delay and keep picking whenever the timer is at or below zero.
		if (shaolinGO.GetComponent<Shaolin>().isDefeted())
		{
			return;
		}
		if (obstacleName == "bird")
		{
			addBird();
		}
		else if (obstacleName == "bird2")
		{
			addBird2();
		}
		else if (obstacleName == "wind")
		{
			addWind();
		}
		else if (obstacleName == "heavyWind")
		{
			addHeavyWind();
		}
		else if (obstacleName == "helicopter")
		{
			addHelicopter();
		}
		else if (obstacleName == "bees")
		{
			addBees();
		}
		else if (obstacleName == "dove")
		{
			addDove();
		}
		else if (obstacleName == "satellite")
		{
			addSatellite();
		}
		else if (obstacleName == "superman")
		{
			addSuperman();
		}
		else if (obstacleName == "helicopter2")
		{
			addHelicopter2();
		}
		else if (obstacleName == "iceShard")
		{
			addIceShard();
		}
		else if (obstacleName == "asteroid")
		{
			addAsteroid();
		}
		else if (obstacleName == "zeus")
		{
			addZeus();
		}
		else if (obstacleName == "santa")
		{
			addSanta();
		}
		else if (obstacleName == "snowman")
		{
			activateSnowman();
		}
		else if (obstacleName == "ufoBeam")
		{
			addUfoBeam();
		}
		else if (obstacleName == "ufoTractor")
		{
			addUfoTractor();
		}
		else if (obstacleName == "gorilla")
		{
			addGorilla();
		}
		else if (obstacleName == "monkeys")
		{
			addMonkeys();
		}
		else if (obstacleName == "noneForce")
		{
			// Placeholder picks spawn nothing; the timer is set outright rather than raised, so
			// any overshoot below zero is dropped.
			secondsToNextObstacleForce = 2f;
		}
		else if (obstacleName == "noneJump")
		{
			secondsToNextObstacleJump = 2f;
		}
		else if (obstacleName == "coinBird")
		{
			addCoinBird();
		}
		else if (obstacleName == "coinMonk")
		{
			addCoinMonk();
		}
		else
		{
			// Unknown names only log; the calling method still adds the band delay to its timer.
			Debug.Log("No obstacle with name " + obstacleName + " found.");
		}
	}

	private void addCoinBird()
	{
		// Each jump spawner adds its obstacle's duration to the jump timer before instantiating,
		// so the next jump obstacle waits for this one; the spawn x comes from a scene object
		// found by name and the y from the character.
		secondsToNextObstacleJump += CoinBird.completionTime;
		UnityEngine.Object.Instantiate(coinBirdPrefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addCoinMonk()
	{
		secondsToNextObstacleJump += CoinMonk.completionTime;
		UnityEngine.Object.Instantiate(coinMonkPrefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addBird()
	{
		secondsToNextObstacleJump += Bird.completionTime;
		UnityEngine.Object.Instantiate(birdPrefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addBird2()
	{
		secondsToNextObstacleJump += Bird.completionTime;
		UnityEngine.Object.Instantiate(bird2Prefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addBees()
	{
		secondsToNextObstacleJump += Bees.completionTime;
		UnityEngine.Object.Instantiate(beesPrefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addDove()
	{
		secondsToNextObstacleJump += Dove.completionTime;
		UnityEngine.Object.Instantiate(dovePrefab, new Vector3(GameObject.Find("ObstacleStartXRight").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addSatellite()
	{
		secondsToNextObstacleJump += Satellite.completionTime;
		// Random.Range(0, 2) returns 0 or 1, so each side is chosen half the time.
		GameObject startMarker = ((UnityEngine.Random.Range(0, 2) != 0) ? GameObject.Find("ObstacleStartXLeft") : GameObject.Find("ObstacleStartXRight"));
		UnityEngine.Object.Instantiate(satellitePrefab, new Vector3(startMarker.transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addSuperman()
	{
		secondsToNextObstacleJump += Superman.completionTime;
		UnityEngine.Object.Instantiate(supermanPrefab, new Vector3(GameObject.Find("ObstacleStartXLeft").transform.position.x, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	/// <summary>
	/// Public, unlike the other spawners. A direction of 0 keeps the random sign; any other value
	/// becomes the x scale directly, so -1 or 1 forces a side.
	/// </summary>
	public void addWind(float direction = 0f)
	{
		secondsToNextObstacleForce += Wind.completionTime;
		float xScale = 1f;
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			xScale = -1f;
		}
		if (direction != 0f)
		{
			xScale = direction;
		}
		// Spawned at x 0 at the character's height; the x scale set afterwards mirrors the
		// instance.
		GameObject wind = UnityEngine.Object.Instantiate(windPrefab, new Vector3(0f, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		wind.transform.localScale = new Vector3(xScale, 1f, 1f);
	}

	private void addHeavyWind()
	{
		secondsToNextObstacleForce += HeavyWind.completionTime;
		float xScale = 1f;
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			xScale = -1f;
		}
		GameObject heavyWind = UnityEngine.Object.Instantiate(heavyWindPrefab, new Vector3(0f, shaolinGO.transform.position.y, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		heavyWind.transform.localScale = new Vector3(xScale, 1f, 1f);
	}

	private void addHelicopter()
	{
		secondsToNextObstacleForce += Helicopter.completionTime;
		UnityEngine.Object.Instantiate(helicopterPrefab, new Vector3(GameObject.Find("startPosHelicopter").transform.position.x, shaolinGO.transform.position.y + Helicopter.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addHelicopter2()
	{
		secondsToNextObstacleForce += Helicopter2.completionTime;
		UnityEngine.Object.Instantiate(helicopter2Prefab, new Vector3(GameObject.Find("startPosHelicopter").transform.position.x, shaolinGO.transform.position.y + Helicopter.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addJet()
	{
	}

	private void addIceShard()
	{
		secondsToNextObstacleJump += IceShard.completionTime;
		GameObject startMarker = ((UnityEngine.Random.Range(0, 2) != 0) ? GameObject.Find("ObstacleStartXLeft") : GameObject.Find("ObstacleStartXRight"));
		GameObject iceShard = UnityEngine.Object.Instantiate(iceShardPrefab, new Vector3(startMarker.transform.position.x, shaolinGO.transform.position.y + IceShard.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		// Mirroring follows the chosen marker's name, so the flip matches whichever side the coin
		// toss picked.
		if (startMarker.name == "ObstacleStartXRight")
		{
			iceShard.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	private void addAsteroid()
	{
		secondsToNextObstacleJump += Asteroid.completionTime;
		GameObject startMarker = ((UnityEngine.Random.Range(0, 2) != 0) ? GameObject.Find("ObstacleStartXLeft") : GameObject.Find("ObstacleStartXRight"));
		GameObject asteroid = UnityEngine.Object.Instantiate(asteroidPrefab, new Vector3(startMarker.transform.position.x, shaolinGO.transform.position.y + IceShard.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		if (startMarker.name == "ObstacleStartXRight")
		{
			asteroid.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	private void addZeus()
	{
		secondsToNextObstacleJump += Zeus.completionTime;
		UnityEngine.Object.Instantiate(zeusPrefab, new Vector3(GameObject.Find("startPosZeus").transform.position.x, shaolinGO.transform.position.y + Zeus.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addSanta()
	{
		secondsToNextObstacleJump += Santa.completionTime;
		// The start is startPosZeus's x or its negative, and the instance is mirrored whenever
		// that x is positive, so facing follows the sign whichever side the marker sits on.
		float startX = ((UnityEngine.Random.Range(0, 2) == 0) ? GameObject.Find("startPosZeus").transform.position.x : (GameObject.Find("startPosZeus").transform.position.x * -1f));
		GameObject santa = UnityEngine.Object.Instantiate(santaPrefab, new Vector3(startX, shaolinGO.transform.position.y + Helicopter.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		if (startX > 0f)
		{
			santa.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	private void addUfoBeam()
	{
		float startX = ((UnityEngine.Random.Range(0, 2) == 0) ? GameObject.Find("startPosZeus").transform.position.x : (GameObject.Find("startPosZeus").transform.position.x * -1f));
		secondsToNextObstacleJump += UfoBeam.completionTime;
		GameObject ufoBeam = UnityEngine.Object.Instantiate(ufoBeamPrefab, new Vector3(startX, shaolinGO.transform.position.y + UfoBeam.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		if (startX > 0f)
		{
			ufoBeam.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	private void addUfoTractor()
	{
		float startX = ((UnityEngine.Random.Range(0, 2) == 0) ? GameObject.Find("startPosZeus").transform.position.x : (GameObject.Find("startPosZeus").transform.position.x * -1f));
		secondsToNextObstacleForce += UfoTractor.completionTime;
		GameObject ufoTractor = UnityEngine.Object.Instantiate(ufoTractorPrefab, new Vector3(startX, shaolinGO.transform.position.y + UfoTractor.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f))) as GameObject;
		if (startX > 0f)
		{
			ufoTractor.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Starts an object already in the scene instead of instantiating one, and changes neither
	/// timer.
	/// </summary>
	private void activateSnowman()
	{
		snowman.GetComponent<Snowman>().go();
	}

	private void addGorilla()
	{
		secondsToNextObstacleJump += Gorilla.completionTime;
		UnityEngine.Object.Instantiate(gorillaPrefab, new Vector3(GameObject.Find("startGorilla").transform.position.x, shaolinGO.transform.position.y + Gorilla.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void addMonkeys()
	{
		secondsToNextObstacleForce += Monkeys.completionTime;
		// A force spawner: it advances the force timer, and the monkeys are placed at x 0,
		// Monkeys.yOffset above the character.
		UnityEngine.Object.Instantiate(monkeysPrefab, new Vector3(0f, shaolinGO.transform.position.y + Monkeys.yOffset, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}
}
