using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a sprite horizontally across the StageCamera view at a constant speed, then after
/// loopDelay jumps it to the far side and moves again.
/// </summary>
public class ParallaxElement : MonoBehaviour {
	public float speed;
	public bool randomXStartPosition;
	public float loopDelay;
	public float additionalSize;
	
	private float startTime;
	private float journeyLength;
	private Vector3 loopPoint;
	private Vector3 startPoint;
	private Vector3 endPoint;
	
	private Stage parent;
	
	private bool stopped = true;
	private bool looping;
	
	// Use this for initialization
	void Start () {
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>() as SpriteRenderer;
		
		if (sr == null) {
			Debug.Log("ERROR: No SpriteRenderer added to this GameObject!");
		}
		
		// additionalSize widens the travel so the sprite is fully off screen before it loops.
		float width = sr.bounds.size.x + additionalSize;
		
		Camera cam = GameObject.Find("StageCamera").GetComponent<Camera>();
		
		float height  = 2f * cam.orthographicSize;
		// Visible world width of the orthographic camera, e.g. size 5 at 16:9 gives 10 * 1.778 =
		// 17.8 units.
		float calcWidth = height * cam.aspect;
		
		// randomize starting position
		if (randomXStartPosition) {
			transform.position = new Vector3(Random.Range(-calcWidth/2f, calcWidth/2f), transform.position.y, transform.position.z);			
		}
		
		// map start and end positions
		startPoint = transform.position;
		endPoint = new Vector3(-calcWidth/2 - width, transform.position.y, transform.position.z);
		loopPoint = new Vector3(calcWidth/2 + width, transform.position.y, transform.position.z);
		
		// check if speed is positive or negative
		if (speed < 0) {
			// switch start/end/loop position and make speed positive
			Vector3 temp = endPoint;
			endPoint = loopPoint;
			loopPoint = temp;
			speed = Mathf.Abs(speed);
		}
		
		// speed calc properties
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
		stopped = false;
	}
	
	// change the movespeed of this element
	public void changeSpeed(float moveSpeed) {
		speed = moveSpeed;
				
		// recalc movement
		startPoint = transform.position;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	// stop moving
	public void pause() {
		stopped = true;
	}
	
	// continue moving
	public void resume() {
		stopped = false;
		
		// recalc movement
		startPoint = transform.position;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);		
	}
	
	IEnumerator resetPosition() {
		looping = true;
		yield return new WaitForSeconds(loopDelay);
		looping = false;
		transform.position = loopPoint;
		
		// repeat animation
		startPoint = transform.position;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}
	
	// Update is called once per frame
	void Update () {		
		if (stopped) {
			return;
		}
		
		// move element
		float distCovered = (Time.time - startTime) * speed;
	    // Lerp is recomputed from startPoint each frame, so every speed change or resume must
	    // reset startPoint, startTime and journeyLength together.
	    float fracJourney = distCovered / journeyLength;
		transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);
		
		// check if position reached
		if (endPoint.x < loopPoint.x) {
			if (transform.position.x <= endPoint.x && !looping) {
				// One resetPosition at a time, though the end stays reached during loopDelay.
				StartCoroutine(resetPosition());
			}
		} else {
			if (transform.position.x >= endPoint.x && !looping) {
				StartCoroutine(resetPosition());
			}			
		}
		
	}
}
