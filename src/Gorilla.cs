/*
 * Flies a gorilla in from the side to a scene marker and keeps it 0.7 units below the shaolin's
 * height. It throws one to three bananas on a randomized schedule, then flies back out and is
 * destroyed after 5 s. Every step is an iTween tween or a delayed coroutine started from Start.
 * The throw and banana steps do nothing once the shaolin is defeated.
 */
using UnityEngine;
using System.Collections;

public class Gorilla : MonoBehaviour {
  public GameObject bananaPrefab;
  
  public static float completionTime = 5f;
  public static float yOffset = -0.7f;
  
  private Animator animator;
  private Shaolin shaolin;
  
	// Use this for initialization
	void Start () {
		gameObject.name = "gorilla";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    animator = gameObject.GetComponent<Animator>();
    animator.SetInteger("isPlaying", 0);
    helicopterFly();
	}

	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
      }
	}

  private void helicopterFly() {
    MasterAudio.PlaySound("gorilla");
    iTween.RotateTo(gameObject, iTween.Hash("z", -3, "easetype", iTween.EaseType.easeInCubic, "time", 0.1f));
    // The gorilla travels to the x of the endGorilla marker over 1 s. It tilts to -3 degrees first
    // and levels back to 0 starting at 0.75 s.
    iTween.MoveTo(gameObject, iTween.Hash("x",  GameObject.Find("endGorilla").transform.position.x, "easetype", iTween.EaseType.easeInCubic, "time", 1f));
    iTween.RotateTo(gameObject, iTween.Hash("z",  0, "easetype", iTween.EaseType.easeInElastic, "time", 0.5f, "delay", 0.75f));
    
    // Random.Range(0, 2) gives 0 or 1 with equal odds. In obstacle area 2 the gorilla throws once
    // at 2 s, or twice at 1 s and 3 s. Elsewhere it throws twice at 1 s and 3 s, or three times at
    // 1, 2 and 3 s.
    if (ObstacleFactory.currObstacleAreaID == 2) {
      if (Random.Range(0, 2) == 0) {
        StartCoroutine(throwBanana(2f));
      } else {
    		StartCoroutine(throwBanana(1f));
		    StartCoroutine(throwBanana(3f));
      }
    } else {
      if (Random.Range(0, 2) == 0) {
    		StartCoroutine(throwBanana(1f));
		    StartCoroutine(throwBanana(3f));
      } else {
    		StartCoroutine(throwBanana(1f));
        StartCoroutine(throwBanana(2f));
    		StartCoroutine(throwBanana(3f));
      }
    }
    
		StartCoroutine(flyAway(4f));
		
		// A throw started at 3 s spawns its banana at 3.57 s and resets the animation at 3.8 s,
		// just before flyAway at 4 s. The object and its coroutines end at 5 s.
		Destroy(gameObject, 5);
  }
  
  IEnumerator throwBanana(float delay)
  {
    yield return new WaitForSeconds(delay);
    if (!shaolin.isDefeted()) {      
      animator.SetInteger("isPlaying", 1);
      // The banana appears 0.57 s into the throw animation, and the animator returns to idle at
      // 0.8 s.
      StartCoroutine(addBanana(0.57f));
      StartCoroutine(resetAnimation(0.8f));
    }
  }
  
  IEnumerator addBanana(float delay)
  {
    yield return new WaitForSeconds(delay);
    if (!shaolin.isDefeted()) {
      // The banana spawns 1 unit ahead of and 0.45 units above the gorilla, at z = 0 and with no
      // rotation.
      GameObject banana = Instantiate(bananaPrefab, new Vector3(transform.position.x + 1f, transform.position.y + 0.45f, 0), Quaternion.Euler(new Vector3(0, 0, 0)) ) as GameObject;
    }
  }

  IEnumerator resetAnimation(float delay)
  {
    yield return new WaitForSeconds(delay);    
    animator.SetInteger("isPlaying", 0);
  }
  
  IEnumerator flyAway(float delay)
  {
    yield return new WaitForSeconds(delay);
    animator.SetInteger("isPlaying", 0);
    
    iTween.RotateTo(gameObject, iTween.Hash("z", 0, "easetype", iTween.EaseType.easeOutCubic, "time", 0.1f));
    iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startGorilla").transform.position.x, "easetype", iTween.EaseType.easeOutCubic, "time", 1f));
  }
}
