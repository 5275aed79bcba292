/*
 * Moves a dove in a straight line from its spawn point to the mirror-image x position at a fixed
 * speed, calling the shaolin's kick while it passes close by. Update advances the path and checks
 * distance, and LateUpdate then replaces the height with the shaolin's. Once the shaolin is
 * defeated, it holds the last height it recorded.
 */
using UnityEngine;

public class Dove : MonoBehaviour {
	public static float completionTime = 3f;
	
	private float startTime;
    private float journeyLength;
	private Vector3 startPoint;
	private Vector3 endPoint;
	
	private bool achievementEarned = false;
	
	private float lastShaolinPosY;
	private Shaolin shaolin;
	private float speed = 6f;
    
	// Use this for initialization
	void Start () {
		gameObject.name = "dove";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		// Mirroring across x = 0 keeps y and z, so a dove spawned at x = 8 flies to x = -8, a
		// 16-unit trip.
		endPoint = new Vector3(-transform.position.x, transform.position.y, transform.position.z);
		
		go ();
	}
	
	public void increaseSpeed (float force) {
		speed += force;
	}
	
	private void go () {
		MasterAudio.PlaySound("parrot");
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
  	    lastShaolinPosY = shaolin.gameObject.transform.position.y;
      } else {
        transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
      }
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x != endPoint.x) {
			// Elapsed time times speed, divided by length, gives the path fraction. At speed 6 the
			// 16-unit trip takes about 2.67 s. Vector3.Lerp clamps the fraction at 1, so x ends
			// exactly on endPoint.x and the else branch runs.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp (startPoint, endPoint, fracJourney);
			
			float shaolinX = shaolin.transform.position.x;
			float doveX = transform.position.x;
			// The window runs from 0.3 units behind to 1 unit ahead of the shaolin's x.
			if (doveX < shaolinX + 1 && doveX > shaolinX - 0.3f) {
				bool didKick = shaolin.kick();
				
				if (achievementEarned == false && didKick)
				  achievementEarned = true;
			} else if (doveX < shaolinX && achievementEarned == false && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else {
		  // Deactivating first keeps LateUpdate from running on it this frame, since Destroy only
		  // completes at the end of the frame.
		  gameObject.SetActive(false);
			Destroy (gameObject);
		}
	}
}
