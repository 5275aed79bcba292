/*
 * Tutorial wind gust that follows the player's height. It starts its four wind animations and
 * freezes them after 0.4s, then waits for resume(). resume() unfreezes the animations, plays the
 * sound, pushes shaolin once and destroys the gust 0.5s later.
 */
using UnityEngine;
using System.Collections;

public class TutorialWind : MonoBehaviour {

	public static float completionTime = 1;
	public GameObject windAnim1GO;
	public GameObject windAnim2GO;
	public GameObject windAnim3GO;
	public GameObject windAnim4GO;
	private Animator wind1Animator;
	private Animator wind2Animator;
	private Animator wind3Animator;
	private Animator wind4Animator;
	private Shaolin shaolin;
	
	/// <summary>
	/// Base push strength, stronger than the regular Wind's 19.
	/// </summary>
	private float windPower = 45;
	
	// Use this for initialization
	void Start () {
		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		wind1Animator = windAnim1GO.GetComponent<Animator>();
		wind2Animator = windAnim2GO.GetComponent<Animator>();
		wind3Animator = windAnim3GO.GetComponent<Animator>();
		wind4Animator = windAnim4GO.GetComponent<Animator>();
		wind1Animator.SetInteger ("isPlaying", 0);
		wind2Animator.SetInteger ("isPlaying", 0);
		wind3Animator.SetInteger ("isPlaying", 0);
		wind4Animator.SetInteger ("isPlaying", 0);
		go ();
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Takes effect only if called before resume(), since the push is applied once there.
	/// </summary>
	public void increaseForce(float force) {
		windPower += force;
	}

	private void go() {
		wind1Animator.SetInteger ("isPlaying", 1);
		wind2Animator.SetInteger ("isPlaying", 1);
		wind3Animator.SetInteger ("isPlaying", 1);
		wind4Animator.SetInteger ("isPlaying", 1);
		StartCoroutine(pause());
	}
	
	/// <summary>
	/// Disabling an Animator holds it on its current frame, so the gust appears frozen mid-motion
	/// until resume().
	/// </summary>
	IEnumerator pause() {
		yield return new WaitForSeconds(0.4f);
		wind1Animator.enabled = false;
		wind2Animator.enabled = false;
		wind3Animator.enabled = false;
		wind4Animator.enabled = false;
	}
	
	public void resume() {
		MasterAudio.PlaySound ("wind");
		wind1Animator.enabled = true;
		wind2Animator.enabled = true;
		wind3Animator.enabled = true;
		wind4Animator.enabled = true;
		addForce();
		// The 0.5s delay lets the resumed animation play out before the object is removed.
		Destroy (gameObject, 0.5f);
	}
	
	/// <summary>
	/// A localScale.x of exactly 1 flips the push negative, for example 45 to -45; any other scale,
	/// such as -1, keeps it positive.
	/// </summary>
	private void addForce() {
		// check wind direction, invert if backwards
		if(gameObject.transform.localScale.x == 1) {
			windPower *= -1;
		}
		shaolin.addForceBoost(windPower);
	}
}
