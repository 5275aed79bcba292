/*
 * Flies a helicopter in to a scene marker, blows a steady wind on the shaolin, then flies back out
 * and destroys itself. The stages are chained through iTween onComplete callbacks. helicopterFly
 * ends in startHeliWind, which calls startWind2 after 0.35 s and helicopterFlyAway after 3 s. The
 * return move in helicopterFlyAway ends in stopHeliSound. Update passes windPower to the shaolin
 * every frame, so a nonzero value reaches it only during the wind stage.
 */
using UnityEngine;

public class Helicopter : MonoBehaviour {
  public GameObject windAnim1GO;
  public GameObject windAnim2GO;
  
  private Animator wind1Animator;
  private Animator wind2Animator;

  public static float completionTime = 6.5f;
  
  public static float yOffset = 0f;
  
  private Shaolin shaolin;
  /// <summary>
  /// This is zero before arrival and again after the helicopter leaves.
  /// </summary>
  private float windPower = 0;
  
	// Use this for initialization
	void Start () {
		gameObject.name = "helicopter";
	  shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    wind1Animator = windAnim1GO.GetComponent<Animator>();
    wind2Animator = windAnim2GO.GetComponent<Animator>();
    wind1Animator.SetInteger("isPlaying", 0);
    wind2Animator.SetInteger("isPlaying", 0);
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
		helicopterFly();
	}
	
	/// <summary>
	/// startHeliWind and helicopterFlyAway assign windPower outright, so an amount added here lasts
	/// only until the next of those calls.
	/// </summary>
	public void increaseForce(float force) {
		windPower += force;
	}
	
	void Update () {
	  shaolin.addConstantForce(windPower);
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + yOffset, transform.position.z);
      }
	}

  private void helicopterFly() {
    MasterAudio.PlaySound("helicopterLoop");
    // The bus is set silent instantly and then faded to full over 1 s, so the loop ramps up during
    // the 1 s flight in.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 0f);
    MasterAudio.FadeBusToVolume("helicopterBus", 1, 1f);
    
    iTween.RotateTo(gameObject, iTween.Hash("z", -8, "easetype", iTween.EaseType.easeInCubic, "time", 0.1f));
    // Arrival at the endPosHelicopter x after 1 s triggers the wind stage.
    iTween.MoveTo(gameObject, iTween.Hash("x",  GameObject.Find("endPosHelicopter").transform.position.x, "easetype", iTween.EaseType.easeInCubic, "time", 1f, "onComplete", "startHeliWind", "onCompleteTarget", gameObject));
    iTween.RotateTo(gameObject, iTween.Hash("z",  0, "easetype", iTween.EaseType.easeInElastic, "time", 0.5f, "delay", 0.75f));
  }
  
  private void startHeliWind ()
  {
		// This holds for the 3 s until helicopterFlyAway, so the full sequence is about 1 s in, 3
		// s of wind and 1 s out.
		windPower = -8f;
	  windAnim1GO.SetActive(true);
    wind1Animator.SetInteger("isPlaying", 1);
    iTween.RotateBy(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 0.35f, "onComplete", "startWind2", "onCompleteTarget", gameObject));
    // Completion of this 3 s tween, not any fade result, is what ends the wind stage.
    iTween.FadeTo(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 3f, "onComplete", "helicopterFlyAway", "onCompleteTarget", gameObject));
  }
  
  private void startWind2 ()
  {
    windAnim2GO.SetActive(true);
    wind2Animator.SetInteger("isPlaying", 1);
  }

  private void helicopterFlyAway () {
    // The loop fades out over the same 1 s as the return flight, and stopHeliSound then stops the
    // bus.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 1f);
    
		windPower = 0f;
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
    wind1Animator.SetInteger("isPlaying", 0);
    wind2Animator.SetInteger("isPlaying", 0);
    iTween.RotateTo(gameObject, iTween.Hash("z", 8, "easetype", iTween.EaseType.easeOutCubic, "time", 0.1f));
    iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosHelicopter").transform.position.x, "easetype", iTween.EaseType.easeOutCubic, "time", 1f, "onComplete", "stopHeliSound", "onCompleteTarget", gameObject));
  }
  
  private void stopHeliSound ()
  {
    // The bus is stopped before the object goes, so the loop does not keep playing after the
    // helicopter is removed.
    MasterAudio.StopBus("helicopterBus");
		if (gameObject != null) {
      Destroy (gameObject);
    }
  }
}
