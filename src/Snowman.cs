/*
 * Runs a snowman that slides out on go(), throws snowballs at random 1 to 3 second intervals, and
 * slides back to its rest position once the player rises above endMarker. Update sets isGoingAway
 * and go() clears it. Each throw checks the flag, so the retreat happens at the next scheduled
 * throw. If the player is defeated, the throw chain simply stops.
 */
using UnityEngine;
using System.Collections;

public class Snowman : MonoBehaviour {

	private Animator animator;
	private Shaolin shaolin;
	public static float completionTime = 5;
	public static float yOffset = 5;
	public GameObject snowballPrefab;
	public GameObject endMarker;
	private bool isGoingAway;
	
	// Use this for initialization
	void Start () {
		// Renames the instance so it can be found as "snowman".
		name = "snowman";

		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		animator = gameObject.GetComponent<Animator> ();
		animator.SetInteger ("isPlaying", 0);
		// Rest position, off to the side; goAway returns here.
		gameObject.transform.localPosition = new Vector3(-4.36f, -1, 0);
	}

	/// <summary>
	/// Returns to rest at once, with no tween, and stops the throw animation.
	/// </summary>
	public void reset() {
		animator.SetInteger ("isPlaying", 0);
		gameObject.transform.localPosition = new Vector3(-4.36f, -1, 0);
	}	
	
	// Update is called once per frame
	void Update () {
		if (shaolin.gameObject.transform.position.y > endMarker.transform.position.y && !isGoingAway) {
			isGoingAway = true;
		}
	}
	
	/// <summary>
	/// Slides in over 0.5s and starts the throw chain 1 second later.
	/// </summary>
	public void go() {
		iTween.MoveTo(gameObject, iTween.Hash("x", -6.05, "y", -0.52, "easetype", iTween.EaseType.easeOutQuad, "time", 0.5f, "islocal", true));
		isGoingAway = false;
		StartCoroutine(throwSnowball(1));
	}
	
	/// <summary>
	/// Each throw raises the animation, spawns a snowball 0.5s later, lowers the animation at 0.9s
	/// and schedules the next throw.
	/// </summary>
	IEnumerator throwSnowball(float delay) {
		yield return new WaitForSeconds(delay);
		if (!shaolin.isDefeted () && !isGoingAway) {
			animator.SetInteger ("isPlaying", 1);
			StartCoroutine(addSnowball(0.5f));
			StartCoroutine(resetAnimation(0.9f));
			StartCoroutine(throwSnowball(Random.Range(1f,3f)));
		} else if(isGoingAway) {
			goAway();
		}
	}
	
	IEnumerator addSnowball(float delay) {
		yield return new WaitForSeconds(delay);
		if(!isGoingAway) {
			float camDelay = GameObject.Find("BackgroundParallaxCameraMountain").GetComponent<ParallaxCam>().delay;
			// Worked example: shaolin y=10, snowman y=4, camDelay=2 gives distance 10-8=2 and yPos
			// 10-2/2=9, so the snowball spawns at y=10.
			float snowmanShaolinDist = shaolin.gameObject.transform.position.y - gameObject.transform.position.y*camDelay;
			float yPos = shaolin.gameObject.transform.position.y - snowmanShaolinDist/camDelay;
			GameObject snowball = Instantiate(snowballPrefab, new Vector3(transform.position.x + 0.2f, yPos + 1, 0), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
		}
	}
	
	IEnumerator resetAnimation(float delay) {
		yield return new WaitForSeconds(delay);
		animator.SetInteger ("isPlaying", 0);
	}
	
	/// <summary>
	/// Mirrors go(), but with ease-in, so the snowman accelerates away.
	/// </summary>
	private void goAway() {
		animator.SetInteger ("isPlaying", 0);
		iTween.MoveTo(gameObject, iTween.Hash("x", -4.36, "y", -1, "easetype", iTween.EaseType.easeInQuad, "time", 0.5f, "islocal", true));
	}
}
