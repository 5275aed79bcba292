/*
 * Wind gust that follows the player's height. It plays its sound and four animations at once,
 * pushes shaolin once after 0.25s and destroys itself at 1.2s.
 */
using UnityEngine;
using System.Collections;

public class Wind : MonoBehaviour {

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

	// Wind power. Changeable for balance.
	private float windPower = 19;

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
	/// Has an effect only before the 0.25s push, which reads windPower once.
	/// </summary>
	public void increaseForce(float force) {
		windPower += force;
	}

	private void go() {
		MasterAudio.PlaySound ("wind");
		wind1Animator.SetInteger ("isPlaying", 1);
		wind2Animator.SetInteger ("isPlaying", 1);
		wind3Animator.SetInteger ("isPlaying", 1);
		wind4Animator.SetInteger ("isPlaying", 1);
		StartCoroutine(addForce());
		Destroy (gameObject, 1.2f);
	}

	/// <summary>
	/// The delay lets the animation start before the push lands.
	/// </summary>
	IEnumerator addForce() {
		yield return new WaitForSeconds(0.25f);
		// check wind direction, invert if backwards
		if(gameObject.transform.localScale.x == 1) {
			windPower *= -1;
		}
		shaolin.addForceBoost(windPower);
	}
}
