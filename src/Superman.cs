using UnityEngine;

/// <summary>
/// Flies horizontally across the screen at the player's height and kicks the player when passing
/// through a narrow band around them.
/// </summary>
public class Superman : MonoBehaviour {

	public static float completionTime = 3;

	private float startTime;
	
	private float journeyLength;
	
	private Vector3 startPoint;
	
	private Vector3 endPoint;
	
	private bool achievementEarned;
	
	private float lastShaolinPosY;
	
	private Shaolin shaolin;
	
	private float speed = 9;

	void Start() {
		name = "superman";
		
		// Keep a note of the time the movement started.
		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		startPoint = transform.position;
		// Mirrors the start across x = 0, so a spawn at x = 5 ends at x = -5.
		endPoint = new Vector3 (transform.position.x*-1, transform.position.y, transform.position.z);
		go();
	}
	
	public void increaseSpeed(float force) {
		speed += force;
	}
	
	private void go() {
		startTime = Time.time;
		// Distance is fixed here, so a later increaseSpeed only shortens the remaining time, it
		// does not change the path.
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
			lastShaolinPosY = shaolin.gameObject.transform.position.y;
		} else {
			// After defeat it holds the last live height instead of following the falling player.
			transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
		}
	}
	
	void Update() {
		
		// Exact float comparison works because Lerp clamps the fraction to 1 and then returns
		// endPoint exactly.
		if(transform.position.x != endPoint.x) {
			// Distance moved equals elapsed time times speed..
			float distCovered = (Time.time - startTime) * speed;
			
			// Fraction of journey completed equals current distance dimension distance to move..
			float fractionOfJourney = distCovered / journeyLength;
			
			// Move object along X-axis
			transform.position = Vector3.Lerp(startPoint, endPoint, fractionOfJourney);
			
			// Apply kicking power to shaolin if near
			if(transform.position.x < (shaolin.transform.position.x + 1) && transform.position.x > (shaolin.transform.position.x - 0.3f)) {
				bool result = shaolin.kick();
				if(!achievementEarned && result) {
					achievementEarned = true;
				}
			// Update achievement if shaolin has past
			} else if(transform.position.x < shaolin.transform.position.x && !achievementEarned && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else {
			// destroy object after move
			gameObject.SetActive(false);
			// Deactivated first so nothing else sees it in the frame before Destroy takes effect.
			Destroy(gameObject);
		}
	}
	
}
