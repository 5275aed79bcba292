using UnityEngine;
using System.Collections;

public class BackgroundLightning : MonoBehaviour {
	
	public GameObject startPoint;
	public GameObject endPoint;
	public GameObject shaolin;
	public GameObject gfx;
	
	private bool isActive;
	
	// Use this for initialization
	void Start () {
		isActive = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Inclusive at the start marker, exclusive at the end.
		if(shaolin.transform.position.y >= startPoint.transform.position.y && shaolin.transform.position.y < endPoint.transform.position.y) {
			if (!isActive) {
				// The first flash comes 3 seconds after the player enters the band; a flash still
				// waiting from an earlier stay is dropped, and leaving cancels the next flash.
				StopAllCoroutines();
				StartCoroutine(flash(3));
			}
			isActive = true;
		} else {
			isActive = false;
		}
	}
	
	IEnumerator flash(float delay) {
		yield return new WaitForSeconds (delay);
		if (isActive) {
			gfx.GetComponent<Animator>().Play("bgrLightningAnimation", -1, 0f);
			MasterAudio.PlaySound ("lightning");
			// Reschedules itself every 3 to 6 seconds for as long as the player stays in the band.
			StartCoroutine(flash(Random.Range(3f,6f)));
		}
	}
}
