/*
 * Launches a gift from its spawn point toward x = 0 at the shaolin's current height and shows one
 * of four graphics at random. While the gift is within 0.8 units of the shaolin, it calls the
 * shaolin's kick. LateUpdate retargets the end point to the shaolin's height every frame, so the
 * straight-line path follows the shaolin vertically until arrival. On arrival the graphics are
 * hidden, a particle burst and sound play, and the object is removed one second later.
 */
using UnityEngine;

public class Gift : MonoBehaviour {
	public GameObject gfx1;
	public GameObject gfx2;
	public GameObject gfx3;
	public GameObject gfx4;
	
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
	private float speed = 9f;
    
	// Use this for initialization
	void Start () {
		gameObject.name = "gift";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		// x is fixed at 0 and arrival is judged by x alone, so a gift spawned at x = 0 goes
		// straight to the burst.
		endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
		
	  // All four start hidden so that go can reveal exactly one.
	  gfx1.SetActive(false);
	  gfx2.SetActive(false);
	  gfx3.SetActive(false);
	  gfx4.SetActive(false);
	  
		go ();
	}
	
	public void increaseSpeed (float force) {
		speed += force;
	}
	
	private void go () {
		MasterAudio.PlaySound("swoosh");
		isDestroyed = false;
	
		startTime = Time.time;
		// This is measured once, against the first end point, and later height changes do not
		// alter it. At speed 9 a 9-unit trip takes 1 s.
		journeyLength = Vector3.Distance(transform.position, endPoint);
		
		// Random.Range with ints excludes the upper bound, so gfxIndex is 0 to 3 and exactly one
		// graphic is shown.
		int gfxIndex = Random.Range(0,4);
		switch(gfxIndex)
		{
      case 0:
			  gfx1.SetActive(true);
      break;
      case 1:
			  gfx2.SetActive(true);
      break;
      case 2:
			  gfx3.SetActive(true);
      break;
      case 3:
			  gfx4.SetActive(true);
      break;
    }
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        // Only y and z follow the shaolin, and x stays 0, so the arrival test in Update is
        // unaffected.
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
			// The window is symmetric, 0.8 units either side of the shaolin's x.
			if (giftX < shaolinX + 0.8f && giftX > shaolinX - 0.8f) {
				bool didKick = shaolin.kick();
				
				if (achievementEarned == false && didKick) {
				  MasterAudio.PlaySound("banana");
				  achievementEarned = true;
        }
			} else if (giftX < shaolinX && achievementEarned == false  && !shaolin.isDefeted()) {
				achievementEarned = true;
			}
		} else if (!isDestroyed) {
		  // Destroy is delayed by 1 s while Update keeps running with x already at the end. This
		  // flag stops the burst and sound from repeating every frame in that second.
		  isDestroyed = true;
		  gfx1.SetActive(false);
		  gfx2.SetActive(false);
		  gfx3.SetActive(false);
		  gfx4.SetActive(false);
			Destroy (gameObject, 1f);
		  gameObject.GetComponent<ParticleSystem>().Play();
      if (!shaolin.isDefeted()) {
        MasterAudio.PlaySound("banana");
      }
		}
	}
}
