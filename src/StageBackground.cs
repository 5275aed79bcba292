/*
 * Fades the first five of six background sprites as the shaolin height passed to progress rises.
 * reset reads the fade heights from the setting2Start to setting6Start markers and restores full
 * opacity.
 */
using UnityEngine;

public class StageBackground : MonoBehaviour {
	public GameObject bgr1, bgr2, bgr3, bgr4, bgr5, bgr6;
	GameObject[] bgrList;
	float[] fadeOutTime;
	float areaHeight = 10;

	// Use this for initialization
	void Start () {
		bgrList = new GameObject[]{bgr1, bgr2, bgr3, bgr4, bgr5, bgr6};
		reset ();
	}

	public void reset () {
		fadeOutTime = new float[]{
			GameObject.Find ("setting2Start").transform.position.y,
			GameObject.Find ("setting3Start").transform.position.y,
			GameObject.Find ("setting4Start").transform.position.y,
			GameObject.Find ("setting5Start").transform.position.y,
			GameObject.Find ("setting6Start").transform.position.y,
			10000};

		//RESTORE
		for(int i=0;i<bgrList.Length;++i){
			bgrList[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
	}

	public void progress (float shaolinHeight) {
		//FADE OUT
		for(int i=0;i<fadeOutTime.Length-1;++i){
			// Alpha is the distance still left below the marker, clamped to 0..1; a marker at 20
			// and a height of 19.5 give 0.5. The loop skips the last background, so it stays
			// opaque.
			float val = fadeOutTime[i]-shaolinHeight;
			val = Mathf.Min(val,1);
			val = Mathf.Max(val,0);
			bgrList[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1,val);
		}
	}
}
