/*
 * UFO that flies in from the side, fires three lasers and flies back out, while following the
 * player's height plus yOffset. The sign of localScale.x mirrors everything for the side it faces:
 * tilt, target x, laser offset and laser scale. Its schedule is laser checks at 1, 2 and 3 seconds
 * (each laser spawns 0.68s after its check), departure at 4s and destruction at 5s.
 */
using UnityEngine;
using System.Collections;

public class UfoBeam : MonoBehaviour {
	
	public static float completionTime = 5;
	
	/// <summary>
	/// Height above the player that LateUpdate keeps the UFO at.
	/// </summary>
	public static float yOffset = 1;
	
	public GameObject laserPrefab;
	
	private Shaolin shaolin;
	
	// Use this for initialization
	void Start () {
		name = "ufo_beam";
		
		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		helicopterFly();
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
		}
	}
	
	private void helicopterFly() {
		iTween.RotateTo(gameObject, iTween.Hash("z", -8*transform.localScale.x, "easetype", iTween.EaseType.easeOutQuad, "time", 0.1f));
		// Target x is the endPosUfo marker's x times the facing sign: a marker at x=3 with scale
		// -1 gives -3.
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("endPosUfo").transform.position.x*transform.localScale.x, "easetype", iTween.EaseType.easeOutQuad, "time", 1f));
		iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0.75f));
		StartCoroutine(throwLightning(1));
		StartCoroutine(throwLightning(2));
		StartCoroutine(throwLightning(3));
		StartCoroutine(flyAway(4));
		Destroy (gameObject, 5);
	}
	
	/// <summary>
	/// Defeat is checked both at throw time and again when the laser spawns, so a defeat in between
	/// cancels that laser.
	/// </summary>
	IEnumerator throwLightning(float delay) {
		yield return new WaitForSeconds(delay);
		if (!shaolin.isDefeted ()) {
			StartCoroutine(addLightning(0.68f));
		}
	}
	
	IEnumerator addLightning(float delay) {
		yield return new WaitForSeconds(delay);
		if (!shaolin.isDefeted ()) {
			// The laser spawns 1.4 units ahead in the facing direction and 0.8 below, and is
			// mirrored to match the UFO.
			GameObject laser = Instantiate(laserPrefab, new Vector3(transform.position.x + 1.4f*transform.localScale.x, transform.position.y - 0.8f, 0), Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
			laser.transform.localScale = new Vector3(transform.localScale.x,1,1);
		}
	}
	
	IEnumerator flyAway(float delay) {
		yield return new WaitForSeconds(delay);
		iTween.RotateTo(gameObject, iTween.Hash("z", 8*transform.localScale.x, "easetype", iTween.EaseType.easeInQuad, "time", 0.1f));
		// Leaves toward the startPosZeus marker's x, mirrored by facing, taking one second before
		// the 5 second destroy.
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosZeus").transform.position.x*transform.localScale.x, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
	}
}
