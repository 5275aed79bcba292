/*
 * Makes a sprite twinkle by ramping its alpha linearly between 0 and 1 over 3 seconds each way,
 * repeating forever.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
	SpriteRenderer text;
	float currentTime = 0;
	float fadeValue = 1;
	float timeItTakesToFade = 3f;
	bool isFadingIn = true;

	// Use this for initialization
	void Start () {

		text = GetComponent<SpriteRenderer>();
		// Half the stars start visible and fading out, half invisible and fading in. The random
		// currentTime shifts the phase, so fading out from 1.5 starts at alpha 0.5.
		float randNumber = UnityEngine.Random.Range (0f, 1f);
		if (randNumber > 0.5f) {
			isFadingIn = false;
			text.color = new UnityEngine.Color(1, 1, 1, 1);
		}
		else {
			isFadingIn = true;
			text.color = new UnityEngine.Color(1, 1, 1, 0);
		}
		currentTime = UnityEngine.Random.Range (0f, 3f);
	}
	
	// Update is called once per frame
	void Update () {

		if (isFadingIn == false) {
			currentTime += UnityEngine.Time.deltaTime;

			if (currentTime <= timeItTakesToFade) {
				fadeValue = 1f - (currentTime / timeItTakesToFade);
				text.color = new UnityEngine.Color(1, 1, 1, fadeValue);
			}
			else {
				isFadingIn = true;
				currentTime = 0;
			}
		}
		else {

			currentTime += UnityEngine.Time.deltaTime;
			if (currentTime <= timeItTakesToFade) {
				fadeValue = 0 + (currentTime / timeItTakesToFade);
				text.color = new UnityEngine.Color(1, 1, 1, fadeValue);
			}
			else {
				isFadingIn = false;
				currentTime = 0;
			}
		}
	}
}
