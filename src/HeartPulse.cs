/*
 * Starts and stops a looping scale pulse on the sprite. isActive turns repeat start or stop calls
 * into no-ops, so tweens don't stack.
 */
using UnityEngine;

public class HeartPulse : MonoBehaviour {
	
	private bool isActive = false;
	
	public void startPulse() {
		
		if(isActive == false) {
			
			isActive = true;
			// Bilinear filtering smooths the sprite while it is scaled up; stopPulse switches it
			// back to point filtering.
			gameObject.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Bilinear;
			
			iTweenExtensions.ScaleTo(gameObject, new Vector3(1.2f, 1.2f, 1.2f), 1, 0.0f, EaseType.easeInOutQuad, LoopType.pingPong);
			
		}
	}
	
	public void stopPulse() {
		
		if(isActive == true) {
			
			isActive = false;
			// Stops the ping-pong tween first so it doesn't fight the tween back to scale 1.
			iTween.Stop(gameObject);
			gameObject.GetComponent<SpriteRenderer>().sprite.texture.filterMode = FilterMode.Point;
			
			iTweenExtensions.ScaleTo(gameObject, new Vector3(1, 1, 1), 1.0f, 0.0f);
			
		}
		
	}
	
}
