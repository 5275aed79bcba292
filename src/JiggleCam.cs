using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shakes the camera up and down by a random amount every two frames for a set time, then puts it
/// back where it started.
/// </summary>
public class JiggleCam : MonoBehaviour {

	private float jiggleAmt;
	private Vector3 camStartPos;
	private int shakeDirection;
	private float quakeAmt;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(jiggleAmt > 0){
			Vector3 newPos = transform.position;

			if(shakeDirection == 0){
				shakeDirection = 1;
				// On even frames it moves up by a random amount, and on odd frames it moves back
				// down by the same amount, so each pair of frames nets zero.
				quakeAmt = Random.value * jiggleAmt;
                newPos.y += quakeAmt;
			}else{
				shakeDirection = 0;
                newPos.y -= quakeAmt;
			}
			
			transform.position = newPos;
		}
	
	}
	
	public void jiggleCam (float amt, float duration){
		stopJiggleCam(); // a shake still running ends first, back at its start position
		camStartPos = transform.position; //store so when we stop it we can set it back to this start position!
		jiggleAmt = amt;
		// The coroutine is started by its name so stopJiggleCam can stop it by the same string.
		StartCoroutine( "jiggleCam2" , duration);
	}
	
	public void stopJiggleCam (){
		if(jiggleAmt != 0){
			
			StopCoroutine("jiggleCam2");
			jiggleAmt = 0;
			// Puts the camera back at the position saved when the shake began, even if the camera
			// had drifted.
			transform.position = camStartPos;
		}
	}
	
	IEnumerator jiggleCam2 (float duration){
	
		yield return new WaitForSeconds (duration);
		jiggleAmt = 0;
		transform.position = camStartPos;
	}
}
