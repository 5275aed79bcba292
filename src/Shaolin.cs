/*
 * Drives the player figure through a round: balancing, jumping, being kicked, falling and
 * crashing. Each frame Update moves the object by currSpeed along its y axis. After go, Update
 * also turns touch input into leftPressed and rightPressed and runs balance, which combines
 * steering, a self-tipping weight and outside forces into the tilt of shaolinGfx. A tilt past 90
 * degrees, or a kick, leads to monkFall. monkFall ends the round and sends the figure downward
 * until Update or skipFall starts crash, which reports the failure to GameCore. getReady resets
 * the round state.
 */
using UnityEngine;
using System.Collections;

public class Shaolin : MonoBehaviour {
	
	public ParticleSystem coinParticleGold;
	public ParticleSystem coinParticleSilver;
	public ParticleSystem coinParticleBonze;
	
	/// <summary>
	/// speed is the base per-frame step that setSpeed sets and boosts return to; currSpeed is the
	/// step Update applies, and it becomes -fallSpeed after a fall.
	/// </summary>
	float speed; 
	float currSpeed;
	bool startBalance;
	public bool leftPressed;
	public bool rightPressed;
	/// <summary>
	/// Steering strength: it rises by 0.1 per frame while a side is held, going from powerMin to
	/// about powerMax in 50 frames, and drops back to powerMin on release.
	/// </summary>
	float power;				

	[HideInInspector]
	public bool isJumping;
	
	public GameObject shaolinGfx;

	float monkRotation;
	ShaolinAnimation shaolinAnimation;
	ShaolinSpecialJump specialJump;
	StageCam stageCam;

	const float powerMax = 25.0f;
	const float powerMin = 20.0f;
	public static float stdSpeed = 0.03f;

	public static float fallSpeed = 0.7f;

	/// <summary>
	/// obstacleForce lasts one balance frame; boostForce carries over and shrinks toward zero by
	/// boostForceDecay per frame.
	/// </summary>
	float obstacleForce;
	float boostForce;
	const float boostForceDecay = 2.0f;
	
	bool gameOver;

	bool tutorialActive;
	Tutorial tutorial;

	bool isKicked;

	bool fallSkipped;
	bool isCrashed;

	bool ignoreUserInput;

	Tooltip tooltip;
	
	void Start(){ 
		speed = 0.0f;
		ignoreRightInput = false;
		ignoreLeftInput = false;
		fallSkipped = false;
		isCrashed = false;
		shaolinGfx = GameObject.Find(name + "/monkGfx");
		shaolinAnimation = GameObject.Find(name + "/monkGfx/monkAnimation").GetComponent<ShaolinAnimation>();
		specialJump = GameObject.Find(name + "/monkGfx/specialJumpHolder").GetComponent<ShaolinSpecialJump>();
		stageCam = GameObject.Find("Cameras/StageCamera").GetComponent<StageCam>();
		tooltip = GameObject.Find("tooltip_bgr").GetComponent<Tooltip>();
	}

	//call this from game core
	public void startTutorial(){
		tutorial = GameCore.instance.tutorial;
		tutorialActive = true;
	}

	public void endTutorial(){
		tutorialActive = false;
	}

	public void stopUserInput(){
		ignoreUserInput = true;
	}

	public void startUserInput(){
		ignoreUserInput = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(Time.timeScale != 1) return;

		if(GameCore.instance.gameRunning){
			transform.Translate(0.0f, currSpeed , 0.0f);
			if(gameOver){
				//check if ground has been reached
				if(transform.position.y < -7.0f && currSpeed != 0.0f && !fallSkipped && !isCrashed){
					currSpeed = 0.0f;
					StartCoroutine(crash());
				}
			}
		}

		if(startBalance && !gameOver && !isKicked){
			handleUserInput();
			balance();
		}

	}

	public void skipFall(){
		if(!fallSkipped){
			fallSkipped = true;
			if(!isCrashed)StartCoroutine(crash(0.5f));
		}
	}

	IEnumerator crash(float delay = 0.0f){
		
		isCrashed = true;

		stageCam.disable();
		
		yield return new WaitForSeconds(delay);
		currSpeed = 0.0f;

		rumbleAnimation();
		StartCoroutine(rumbleDone());
		
		//callback
		GameCore.instance.gameFailed();
	}

	public float getCurrSpeed(){
		return currSpeed;
	}

	/// <summary>
	/// Resets the flags, forces and power that a round changes, shows the normal animation and puts
	/// the figure at the startPos marker, upright at local x 0.41.
	/// </summary>
	public void getReady(){
		gameOver = false;
		isKicked = false;
		power = powerMin;
		isJumping = false;
		startBalance = false;
		isCrashed = false;
		monkRotation = 0.0f;
		shaolinAnimation.gameObject.SetActive(true);
		shaolinAnimation.setState(ShaolinAnimation.STD);
		boostForce = 0.0f;
		obstacleForce = 0.0f;
		specialJump.hide();
		gameObject.transform.position = GameObject.Find("marker/startPos").transform.position;
		shaolinGfx.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		shaolinGfx.transform.localPosition = new Vector3(0.41f, 0.0f, 0.0f);
	}

	public void go(){
		startBalance = true;

		//random kick to start from left or right
		float kick; 
		// Random.Range with ints excludes its upper bound, so this gives 0 or 1. balance reads
		// 360.3 as 0.3 and 359.7 as -0.3; without this tilt the self-tipping weight, which scales
		// with the angle, would stay at zero.
		if(Random.Range(0,2)==0){
			kick = 0.3f;
		}else{
			kick = -0.3f;
		}
		shaolinGfx.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 360.0f + kick);
	}

	public void setSpeed(float newSpeed){
		speed = newSpeed;
		currSpeed = speed;
	}

	/// <summary>
	/// Overrides currSpeed only; the base speed comes back after timeInSeconds unless he has
	/// fallen by then. An overlapping boost is cut short when the earlier timer ends.
	/// </summary>
	public void speedBoost(float boostSpeed, float timeInSeconds){
		currSpeed = boostSpeed;
		StartCoroutine(backToNormalSpeed(timeInSeconds));
	}

	IEnumerator backToNormalSpeed(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(!gameOver) currSpeed = speed;
	}

	/// <summary>
	/// Only the next balance call uses this, and then it is cleared, so a steady push must be added
	/// every frame; calls in one frame add up, and 30 tilts by 3 degrees.
	/// </summary>
	public void addConstantForce(float force){
		obstacleForce += force;
	}

	/// <summary>
	/// Fades instead of clearing: 5 tilts by 0.5 degrees and drops to 3, which tilts by 0.3 and
	/// drops to 1, below boostForceDecay, so it is cleared.
	/// </summary>
	public void addForceBoost(float force){
		boostForce += force;
	}

	bool ignoreRightInput;
	bool ignoreLeftInput;

	public void ignoreRightBalanceInput(){
		ignoreRightInput = true;
	}

	public void ignoreLeftBalanceInput(){
		ignoreLeftInput = true;
	}

	public void activateBalanceInput(){
		ignoreRightInput = false;
		ignoreLeftInput = false;
	}
	
	private void balance(){
		
		float grav = 0.0f;
		
		//new power system
		if(leftPressed || rightPressed){
			if(power < powerMax){
				power += 0.1f; 
			}
		}else{
			power = powerMin;
		}
		
		// eulerAngles.z runs from 0 to 360; values above 180 become negative, so 350 reads as -10
		// and left tilts are below zero.
		monkRotation = shaolinGfx.transform.eulerAngles.z;
		if(monkRotation > 180) monkRotation = monkRotation - 360.0f;
		
		if(tutorialActive){
			// The tutorial lets left steer only in phase 2 while tilted below zero, and right only
			// in phase 1 while tilted above zero.
			if(leftPressed && tutorial.getCurrentPhaseID() == 2 && monkRotation < 0.0f){
				grav = power;
			}else if(rightPressed && tutorial.getCurrentPhaseID() == 1 && monkRotation > 0.0f){
				grav = -power;
			}
		}else{ 
			if(leftPressed) grav = power;
			else if(rightPressed) grav = -power;
		}
	
		// Mid-jump steering is a quarter as strong: power 20 adds 0.5 degrees per frame instead of
		// 2.
		if(isJumping) grav /= 4.0f;

		// Self-tipping adds a twentieth of the tilt each frame, away from zero: 10 degrees gains
		// 0.5 and -40 gains -2. Holding left at power 20 adds 2, so it only wins back tilts
		// smaller than 40 degrees; the tutorial turns tipping off.
		float weight = Mathf.Abs(monkRotation) / 2;
		if(monkRotation > 0){
			weight *= 1.0f;
		}else{
			weight *= -1.0f;
		}
		
		if(!tutorialActive)
			monkRotation += weight/10.0f;

		monkRotation += grav/10.0f;
		
		monkRotation += boostForce /10.0f;
		monkRotation += obstacleForce/10.0f;
		
		obstacleForce = 0.0f;
		
		//update states
		if(monkRotation > powerMax){
			shaolinAnimation.setState(ShaolinAnimation.RIGHT);
		}else if(monkRotation < -powerMax){
			shaolinAnimation.setState(ShaolinAnimation.LEFT);
		}else{
			shaolinAnimation.setState(ShaolinAnimation.STD);
		}
		
		//fall condition
		if(monkRotation > 90){
			monkFall();
		}else if(monkRotation < -90){
			monkFall();
		}
		
		if(monkRotation < 0){
			monkRotation = 360 + monkRotation; 
		}

		shaolinGfx.transform.rotation = Quaternion.Euler(0,0, monkRotation);
		
		if(boostForce > 0.0f){
			boostForce -= boostForceDecay;
		}else if(boostForce < 0.0f){
			boostForce += boostForceDecay;
		}
		if(Mathf.Abs(boostForce) < boostForceDecay){ 
			boostForce = 0.0f;
		}
	}

	void monkJump(){
		// A held second finger calls this every frame, so an ongoing jump is not restarted.
		if(isJumping) return;
		if(tutorialActive && tutorial.getCurrentPhaseID() != 3) return;

		if(tutorialActive && tutorial.getCurrentPhaseID() == 3) GameCore.instance.tutorialShaolinJump();

		//if this character has a special jump proceed..
		if(specialJump.hasSpecialAnimation(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER))){
			shaolinAnimation.gameObject.SetActive(false);
			specialJump.showAnimationForCharacterID(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER));
		}

		switch(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER)){
			case 7: MasterAudio.PlaySound("sword"); break;
			case 15: MasterAudio.PlaySound("Drakulin"); break;
			case 29: MasterAudio.PlaySound("Geishao"); break;
			case 26: MasterAudio.PlaySound("Linberjack"); break;
			case 19: MasterAudio.PlaySound("Lindy"); break;
			case 25: MasterAudio.PlaySound("Lushaudor"); break;
			case 16: MasterAudio.PlaySound("Ninja"); break;
			case 20: MasterAudio.PlaySound("Rushaon"); break;
			case 21: MasterAudio.PlaySound("Shao_Beard"); break;
			case 13: MasterAudio.PlaySound("Shaoden"); break;
			case 14: MasterAudio.PlaySound("Shaogun"); break;
			case 27: MasterAudio.PlaySound("Shaombie"); break;
			case 9: MasterAudio.PlaySound("Shaoyu"); break;
			case 24: MasterAudio.PlaySound("Shaungus_Young"); break;
			case 31: MasterAudio.PlaySound("Sir_Shao"); break;
			case 17: MasterAudio.PlaySound("Snake_Charmer"); break;
			case 18: MasterAudio.PlaySound("Tony_Shauntana"); break;
			case 22: MasterAudio.PlaySound("Wolverlin"); break;
			default: MasterAudio.PlaySound("jump"); break;
		}

		// The figure moves up to local y 0.8 in 0.25 seconds, then back to 0 after a 0.25 second
		// delay; the second tween's completion calls monkLand.
		isJumping = true;
		iTween.MoveTo(shaolinGfx, iTween.Hash("y", 0.8f, "easeType", "easeOutQuad", "time", 0.25f, "islocal", true));
		iTween.MoveTo(shaolinGfx, iTween.Hash("y", 0.0f, "easeType", "easeInQuad", "time", 0.25f, "delay", .25f, "onComplete", "monkLand", "onCompleteTarget", gameObject, "islocal", true));
	}

	void monkLand(){
		isJumping = false;
		MasterAudio.PlaySound("land");
		if(specialJump.hasSpecialAnimation(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER))){
			shaolinAnimation.gameObject.SetActive(true);
			specialJump.hide();
		}

		if(tutorialActive && tutorial.getCurrentPhaseID() == 3) GameCore.instance.tutorialNextStep();
	}

	public bool kick(){
		// Refusing mid-jump means a jump dodges the kick. isKicked stops balancing until kickDone
		// runs monkFall 0.15 seconds later, when the lift ends.
		if(gameOver || isJumping || isKicked) return false;
		isKicked = true;
		iTween.Stop(shaolinGfx);
		iTween.MoveTo(shaolinGfx, iTween.Hash("y", shaolinGfx.transform.position.y + 0.3f, "easeType", "easeOutQuad", "time", 0.15f));
		StartCoroutine(kickDone());
		return true;
	}

	IEnumerator kickDone(){
		yield return new WaitForSeconds(0.15f);
		// A tip shows only when the previous loss was to this same obstacle, that is on the second
		// loss in a row.
		if(GameObject.Find("ObstacleHitCounter").GetComponent<ObstacleHitCounter>().lastHitObstacleID == GameCore.instance.obstacleFactory.getCurrJumpObstacleID()){
			tooltip.showTip(GameCore.instance.obstacleFactory.getCurrJumpObstacleID());
		}
		GameObject.Find("ObstacleHitCounter").GetComponent<ObstacleHitCounter>().lastHitObstacleID = GameCore.instance.obstacleFactory.getCurrJumpObstacleID();
		monkFall();
	}
	
	void monkFall(){
		// Runs once per round; later calls return here.
		if(gameOver) return;
		//only show hit reaction for force obstacles, not for jump obstacles
		if(!isKicked){
			if(GameObject.Find("ObstacleHitCounter").GetComponent<ObstacleHitCounter>().lastHitObstacleID == GameCore.instance.obstacleFactory.getCurrForceObstacleID()){
				tooltip.showTip(GameCore.instance.obstacleFactory.getCurrForceObstacleID());
			}
			GameObject.Find("ObstacleHitCounter").GetComponent<ObstacleHitCounter>().lastHitObstacleID = GameCore.instance.obstacleFactory.getCurrForceObstacleID();
		}

		MasterAudio.PlaySound("slam");
		// Allows skipFall to shorten this fall.
		fallSkipped = false;
		gameOver = true;

		GameCore.instance.startShaolinFall();
		stageCam.startShaolinFall();
		
		//slow down!
		currSpeed = -fallSpeed;
		
		iTween.Stop(shaolinGfx);
		// Turns to one degree off upside down: 181 when tilted below zero (eulerAngles.z above
		// 180), else 179.
		int rotateValue = (shaolinGfx.transform.eulerAngles.z > 180) ? 181 : 179;
		iTween.RotateTo(shaolinGfx, iTween.Hash("z", rotateValue, "easeType", "easeInQuad", "time", 0.5f));
	}
	
	IEnumerator rumbleDone(){
		yield return new WaitForSeconds(0.5f);
	}
	
	void rumbleAnimation(){
		GameObject.Find("Cameras/StageCamera").GetComponent<StageCam>().rumble();
		MasterAudio.PlaySound("gameover");
	}

	public bool isGameOver(){
		return gameOver;
	}

	public void showCoinParticles(int value){
		// 1 plays bronze, 2 silver and 3 gold; other values play nothing.
		if(value == 1){
			coinParticleBonze.Play();
		}else if(value == 2){
			coinParticleSilver.Play();
		}else if(value == 3){
			coinParticleGold.Play();
		}
	}

	void handleUserInput(){

		if(Input.touchCount > 0 && !ignoreUserInput){

			// Any second finger asks for a jump; steering follows the first touch alone.
			if(Input.touchCount > 1){
				monkJump();
			}

			if(Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary){
				// The left half of the screen presses left and the right half presses right; an
				// ended or cancelled first touch presses neither.
				if(Input.GetTouch(0).position.x < Screen.width/2){
					leftPressed = !ignoreLeftInput;
					rightPressed = false;
				}else{
					leftPressed = false;
					rightPressed = !ignoreRightInput;
				}
			}else{
				leftPressed = false;
				rightPressed = false;
			}

		}else{

			leftPressed = false;
			rightPressed = false;

		}

	}

	public bool isDefeted(){
		return (gameOver || isKicked) ? true : false;
	}
	
}
