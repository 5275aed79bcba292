/*
 * Zeus figure that flies in, throws two or three lightning bolts and flies out, staying yOffset
 * above the player while the player is not defeated. Unlike the UFOs, its tilt and marker
 * positions are not mirrored by localScale. It starts leaving at 4s and is destroyed at 5s, after
 * its one second departure.
 */
using UnityEngine;
using System.Collections;

public class Zeus : MonoBehaviour {

	public static float completionTime = 5;

	/// <summary>
	/// Height above the player kept in LateUpdate.
	/// </summary>
	public static float yOffset = 5;

	public GameObject lightningPrefab;

	private Animator animator;
	
	private Shaolin shaolin;
	
	// Use this for initialization
	void Start () {
		name = "zeus";

		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		animator = gameObject.GetComponent<Animator>();
		animator.SetInteger ("isPlaying", 0);
		helicopterFly();
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
		}
	}

	private void helicopterFly() {
		iTween.RotateTo(gameObject, iTween.Hash("z", -8f, "easetype", iTween.EaseType.easeOutQuad, "time", 0.1f));
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("endPosZeus").transform.position.x, "easetype", iTween.EaseType.easeOutQuad, "time", 1f));
		iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0.75f));
		// The integer Random.Range excludes 2, so this is 0 or 1 with equal odds: bolts at 1s and
		// 3s, or at 1s, 2s and 3s.
		if(Random.Range(0,2) == 0) {
			StartCoroutine(throwLightning(1));
			StartCoroutine(throwLightning(3));
		} else {
			StartCoroutine(throwLightning(1));
			StartCoroutine(throwLightning(2));
			StartCoroutine(throwLightning(3));
		}
		StartCoroutine(flyAway(4));
		Destroy (gameObject, 5);
	}

	/// <summary>
	/// Each throw raises the animation, spawns the bolt at 0.68s and lowers the animation at 0.8s,
	/// so the bolt appears near the end of the throw pose.
	/// </summary>
	IEnumerator throwLightning(float delay) {
		yield return new WaitForSeconds(delay);
		if (!shaolin.isDefeted ()) {
			animator.SetInteger ("isPlaying", 1);
			StartCoroutine(addLightning(0.68f));
			StartCoroutine(resetAnimation(0.8f));
		}
	}
	
	/// <summary>
	/// Spawns the bolt whenever the wait ends, with no second defeat check.
	/// </summary>
	IEnumerator addLightning(float delay) {
		yield return new WaitForSeconds(delay);
		// The bolt appears 0.45 units above Zeus's current position.
		GameObject lightning = Instantiate(lightningPrefab, new Vector3(transform.position.x, transform.position.y + 0.45f,0), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
	}

	IEnumerator resetAnimation(float delay) {
		yield return new WaitForSeconds(delay);
		animator.SetInteger ("isPlaying", 0);
	}

	/// <summary>
	/// Drops the throw pose and tilts the other way before moving to the startPosZeus marker's x.
	/// </summary>
	IEnumerator flyAway(float delay) {
		yield return new WaitForSeconds(delay);
		animator.SetInteger ("isPlaying", 0);
		iTween.RotateTo(gameObject, iTween.Hash("z", 8f, "easetype", iTween.EaseType.easeInQuad, "time", 0.1f));
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosZeus").transform.position.x, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
	}
}
