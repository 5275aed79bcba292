/*
 * Fires a laser horizontally across the screen at the shaolin's height plus a small offset. While
 * the laser is within 0.3 units of the shaolin, it calls the shaolin's kick. When the laser
 * reaches its end x it hides its graphic and destroys itself at once. The graphic grows in from
 * zero width over 0.5 s, and LateUpdate pins the height to the shaolin. After defeat, the height
 * stays at the last recorded value.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
  public GameObject gfx;
	
	public static float completionTime = 2.2f;
	public static float yOffset = 0.17f;
	
	private float startTime;
  private float journeyLength;
	private Vector3 startPoint;
	private Vector3 endPoint;
	
	private bool achievementEarned = false;
	
	private float lastShaolinPosY;
  private bool isDestroyed;
  
  private float endXPos;
	
	private Shaolin shaolin;
	private float speed = 8f;
    
	// Use this for initialization
	void Start () {
	  gameObject.name = "laser";
	  shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    
    // The end x is 6 - x, or -x - 6 when the x scale is -1. A laser at x = -10 with scale 1 ends
    // at x = 16. One at x = 10 with scale -1 ends at x = -16.
    endXPos = (transform.position.x - 6) * -1;
    startPoint = transform.position;
    if (transform.localScale.x == -1) {
      endXPos = (transform.position.x + 6) * -1;
    }
    	  
		// The end keeps the spawn height plus yOffset. LateUpdate overrides y every frame anyway.
		endPoint = new Vector3(endXPos, transform.position.y + yOffset, transform.position.z);
		
		go ();
	}
	
	public void increaseSpeed (float force) {
		speed += force;
	}
	
	private void go () {
		MasterAudio.PlaySound("laser");
		startTime = Time.time;
    isDestroyed = false;
		// At speed 8 a 26-unit trip takes about 3.25 s.
		journeyLength = Vector3.Distance(transform.position, endPoint);
    // Only the x scale starts at 0, so the beam stretches out over 0.5 s while keeping its height.
    iTweenExtensions.ScaleFrom(gfx, new Vector3(0f, 1f, 1f), 0.5f, 0f);
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
  	    lastShaolinPosY = shaolin.gameObject.transform.position.y + yOffset;
      } else {
        transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
      }
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x != endPoint.x) {
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp (startPoint, endPoint, fracJourney);
			
			float shaolinX = shaolin.transform.position.x;
			float laserX = transform.position.x;
			// The window is 0.3 units either side of the shaolin's x, the tightest of these
			// projectiles.
			if (laserX < shaolinX + 0.3f && laserX > shaolinX - 0.3f) {
				bool didKick = shaolin.kick();
				
				if (achievementEarned == false && didKick)
				  achievementEarned = true;
			} else if (laserX < shaolinX && achievementEarned == false && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else if (!isDestroyed) {
      // The flag stops this branch from running again on a later Update before Destroy completes.
      isDestroyed = true;
		  gfx.SetActive(false);
			Destroy (gameObject);
		}
	}
}
