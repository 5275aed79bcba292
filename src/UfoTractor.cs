/*
 * UFO that flies in, holds a tractor beam from 1 to 3 seconds, flies out at 4s and is destroyed at
 * 5s. It follows the player's height plus yOffset. Every frame it passes tractorPower to shaolin
 * as a constant force, and that force is nonzero only while the beam is on.
 */
using UnityEngine;
using System.Collections;

public class UfoTractor : MonoBehaviour {
	
	public static float completionTime = 5;
	
	public static float yOffset = 3;
	
	public GameObject tractor;
	
	private Shaolin shaolin;
	
	/// <summary>
	/// Force sent to shaolin each frame; 0 outside the beam window.
	/// </summary>
	private float tractorPower;
	
	// Use this for initialization
	void Start () {
		name = "ufo_beam";
		
		shaolin = GameObject.Find ("shaolin").GetComponent<Shaolin> ();
		tractor.SetActive(false);
		tractorPower = 0;
		helicopterFly();
	}
	
	void Update() {
		// Called every frame even when the force is 0.
		shaolin.addConstantForce(tractorPower);
	}
	
	void LateUpdate() {
		if(!shaolin.isDefeted()) {
			// Move object along Y-axis with shaolin
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
		}
	}
	
	private void helicopterFly() {
		iTween.RotateTo(gameObject, iTween.Hash("z", -8*transform.localScale.x, "easetype", iTween.EaseType.easeOutQuad, "time", 0.1f));
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("endPosUfo2").transform.position.x*transform.localScale.x, "easetype", iTween.EaseType.easeOutQuad, "time", 1f));
		iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0.75f));
		// Beam on at 1s, just after the one second fly-in ends, and off at 3s, before the
		// departure at 4s.
		StartCoroutine(startTractorBeam(1));
		StartCoroutine(stopTractorBeam(3));
		StartCoroutine(flyAway(4));
		Destroy(gameObject, 5);
	}
	
	IEnumerator startTractorBeam(float delay) {
		yield return new WaitForSeconds(delay);
		MasterAudio.PlaySound ("tractor");
		tractor.SetActive(true);
		// The facing sign sets the pull direction: scale -1 gives -9 and scale 1 gives 9.
		tractorPower = 9*transform.localScale.x;
	}
	
	IEnumerator stopTractorBeam(float delay) {
		yield return new WaitForSeconds(delay);
		tractor.SetActive(false);
		tractorPower = 0;
	}
	
	IEnumerator flyAway(float delay) {
		yield return new WaitForSeconds(delay);
		iTween.RotateTo(gameObject, iTween.Hash("z", 8*transform.localScale.x, "easetype", iTween.EaseType.easeInQuad, "time", 0.1f));
		iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosZeus").transform.position.x*transform.localScale.x, "easetype", iTween.EaseType.easeInQuad, "time", 1f));
	}
}
