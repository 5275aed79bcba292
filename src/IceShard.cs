/*
 * Launches an ice shard from its spawn point toward x = 0 at the shaolin's current height. While
 * the shard is within 0.6 units of the shaolin, it calls the shaolin's kick. LateUpdate retargets
 * the end point to the shaolin's height each frame, so the path follows the shaolin vertically
 * until arrival. On arrival the graphic is hidden, a particle burst and sound play, and the object
 * is removed one second later.
 */
using UnityEngine;

public class IceShard : MonoBehaviour {
  public GameObject gfx;
	
	public static float completionTime = 2.2f;
	public static float yOffset = 6f;
	
	private float startTime;
    private float journeyLength;
	private Vector3 startPoint;
	private Vector3 endPoint;
	
	private bool achievementEarned = false;
	
	private float lastShaolinPosY;
	private bool isDestroyed;
	
	private Shaolin shaolin;
	private float speed = 10f;
    
	// Use this for initialization
	void Start () {
		gameObject.name = "iceshard";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		// x is fixed at 0 and arrival is judged by x alone, so a shard spawned at x = 0 goes
		// straight to the burst.
		endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
		
		go ();
	}
	
	public void increaseSpeed (float force) {
		speed += force;
	}
	
	private void go () {
		MasterAudio.PlaySound("swoosh");
		isDestroyed = false;
	
		startTime = Time.time;
		// This is measured once, against the first end point. At speed 10 a 10-unit trip takes 1
		// s.
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
      }
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x != endPoint.x) {
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp (startPoint, endPoint, fracJourney);
			
			float shaolinX = shaolin.transform.position.x;
			float giftX = transform.position.x;
			// The window is 0.6 units either side of the shaolin's x, narrower than the gift's
			// 0.8.
			if (giftX < shaolinX + 0.6f && giftX > shaolinX - 0.6f) {
				bool didKick = shaolin.kick();
				
				if (achievementEarned == false && didKick) {
				  MasterAudio.PlaySound("ice_shard");
				  achievementEarned = true;
        }
			} else if (giftX < shaolinX && achievementEarned == false  && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else if (!isDestroyed) {
		  // Update keeps running during the 1 s Destroy delay, and this flag keeps the burst and
		  // sound from repeating each frame.
		  isDestroyed = true;
		  gfx.SetActive(false);
			Destroy (gameObject, 1f);
		  gameObject.GetComponent<ParticleSystem>().Play();
      if (!shaolin.isDefeted()) {
        MasterAudio.PlaySound("ice_shard");
      }
		}
	}
}
