using UnityEngine;

/// <summary>
/// Sways the title screen's monk to one small random tilt after another until stop() sets him
/// upright again.
/// </summary>
public class RandomBalance : MonoBehaviour {
	
	private bool isSwaying = false;
	
	public void go() {
		isSwaying = true;
		swayToNextTilt();
	}
	
	public void stop() {
		isSwaying = false;
		iTween.Stop(gameObject);
		transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
	}
	
	private void swayToNextTilt() {
		if(!isSwaying) return;
		iTween.RotateTo(gameObject, iTween.Hash("z", Random.Range(-6.0f, 6.0f), "islocal", true, "easeType", "easeInOutSine", "time", Random.Range(0.8f, 1.5f), "onComplete", "swayToNextTilt", "onCompleteTarget", gameObject));
	}
}
