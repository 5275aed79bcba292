using UnityEngine;

/// <summary>
/// Like the flying kicker but with no hit; during the tutorial it halts in front of the player
/// until continueMoving is called.
/// </summary>
public class TutorialBees : MonoBehaviour {

	public static float completionTime = 4;

	private float startTime;
	
	private float journeyLength;
	
	private Vector3 startPoint;
	
	private Vector3 endPoint;
	
	private bool achievementEarned;
	
	private float lastShaolinPosY;
	
	private Shaolin shaolin;
	
	private bool movementStopped;
	
	private bool tutorialActive;
	
	private float speed = 5;

	void Start() {
		name = "bees";
		
		// Keep a note of the time the movement started.
		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		startPoint = transform.position;
		// Mirrors the start across x = 0, so a spawn at x = 6 ends at x = -6.
		endPoint = new Vector3 (-transform.position.x, transform.position.y, transform.position.z);
		go();
	}
	
	public void increaseSpeed(float force) {
		speed += force;
	}
	
	public void startTutorial() {
		tutorialActive = true;
	}
	
	public void stopMoving() {
		movementStopped = true;
	}
	
	public void continueMoving() {
		tutorialActive = false;
		movementStopped = false;
		// Restarting the lerp from the current spot with fresh time and distance keeps the
		// remaining path from jumping after the pause.
		startTime = Time.time;
		startPoint = transform.position;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	private void go() {
		MasterAudio.PlaySound ("bees", 1f, null, 0f);
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
			lastShaolinPosY = shaolin.gameObject.transform.position.y;
		} else {
			transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
		}
	}
	
	void Update() {
		
		if(movementStopped) {
			// Pausing skips the x movement only; LateUpdate still keeps the height in step with
			// the player.
			return;
		}
		
		if(transform.position.x != endPoint.x) {
			// Distance moved equals elapsed time times speed..
			float distCovered = (Time.time - startTime) * speed; // modified speed
			
			// Fraction of journey completed equals current distance dimension distance to move..
			float fractionOfJourney = distCovered / journeyLength;
			
			// Move object along X-axis
			transform.position = Vector3.Lerp(startPoint, endPoint, fractionOfJourney);
			
			// Stop in front of shaolin if near during the tutorial
			if(transform.position.x < (shaolin.transform.position.x + 1.8f) && transform.position.x > (shaolin.transform.position.x - 0.3f)) {
				// Outside the tutorial the bees pass through the band with no effect.
				if(tutorialActive) {
					stopMoving();
				}
			// Update achievement if shaolin has past
			} else if(transform.position.x < shaolin.transform.position.x && !achievementEarned && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else {
			// destroy object after move
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
	
}
