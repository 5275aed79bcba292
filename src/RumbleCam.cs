using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Camera rumble whose up-down amplitude shrinks over time, ending after a fixed time.
/// </summary>
public class RumbleCam : MonoBehaviour {

	private float jiggleAmt;
	private Vector3 camStartPos;
	private int shakeDirection;
	private float quakeAmt;
	private float shakeCount;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(jiggleAmt > 0){
			Vector3 newPos = transform.position;

			if(shakeDirection == 0){
                // Amplitude falls as 0.2 divided by a count that grows by 0.5 for each up-down
                // pair: 0.2, then about 0.13, then 0.1, and so on.
                shakeCount += 0.5f;
				shakeDirection = 1;
                quakeAmt = jiggleAmt/shakeCount;
                newPos.y += quakeAmt;
			}else{
				shakeDirection = 0;
                newPos.y -= quakeAmt;
			}
			
			transform.position = newPos;
		}
	
	}
	
	public void rumble (){
        stopRumble(); // a rumble still running ends first, back at its rest position
        // The count must be reset before each rumble so the amplitude starts again at full 0.2.
        shakeCount = 0.5f;
		camStartPos = transform.position; //store so when we stop it we can set it back to this start position!
		jiggleAmt = 0.2f;
        StartCoroutine("jiggleCam2", 0.5f);
	}
	
    public void rumbleSumo()
    {
		stopRumble();
		shakeCount = 0.5f;
		camStartPos = transform.position; //store so when we stop it we can set it back to this start position!
		jiggleAmt = 0.2f;
        // Same as rumble() but lasts half as long, 0.25 seconds.
        StartCoroutine( "jiggleCam2" , 0.25f);
    }

	public void stopRumble (){
		if(jiggleAmt != 0){
			
			// The coroutine is stopped by the same name string used to start it.
			StopCoroutine("jiggleCam2");
			jiggleAmt = 0;
			transform.position = camStartPos;
		}
	}
	
	IEnumerator jiggleCam2 (float duration){
	
		yield return new WaitForSeconds (duration);
		jiggleAmt = 0;
		transform.position = camStartPos;
	}
}
