/*
 * Flies a helicopter in to a scene marker, blows a steady wind of -11 on the shaolin, then flies
 * back out and destroys itself. Each stage starts from the iTween onComplete of the one before.
 * Arrival leads to startHeliWind. That stage fires startWind2 at 0.35 s and helicopterFlyAway at 3
 * s. The return flight ends in stopHeliSound. Update hands windPower to the shaolin every frame,
 * so only the wind stage sends a nonzero value.
 */
using UnityEngine;

public class Helicopter2 : MonoBehaviour {
  public GameObject windAnim1GO;
  public GameObject windAnim2GO;
  
  private Animator wind1Animator;
  private Animator wind2Animator;

  public static float completionTime = 6.5f;
  
  public static float yOffset = 0f;
  
  private Shaolin shaolin;
  /// <summary>
  /// This is zero outside the wind stage.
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
	/// The value added here survives only until startHeliWind or helicopterFlyAway assigns
	/// windPower directly.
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
    // Silencing the bus at once and fading it to full over 1 s ramps the loop in during the flight
    // in.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 0f);
    MasterAudio.FadeBusToVolume("helicopterBus", 1, 1f);
    
    iTween.RotateTo(gameObject, iTween.Hash("z", -8, "easetype", iTween.EaseType.easeInCubic, "time", 0.1f));
    // The helicopter reaches the endPosHelicopter x after 1 s with an ease-in curve, which starts
    // the wind.
    iTween.MoveTo(gameObject, iTween.Hash("x",  GameObject.Find("endPosHelicopter").transform.position.x, "easetype", iTween.EaseType.easeInCubic, "time", 1f, "onComplete", "startHeliWind", "onCompleteTarget", gameObject));
    iTween.RotateTo(gameObject, iTween.Hash("z",  0, "easetype", iTween.EaseType.easeInElastic, "time", 0.5f, "delay", 0.75f));
  }
  
  private void startHeliWind ()
  {
		// This is stronger than the -8 used by Helicopter. It lasts the 3 s of the FadeTo below.
		windPower = -11f;
	  windAnim1GO.SetActive(true);
    wind1Animator.SetInteger("isPlaying", 1);
    iTween.RotateBy(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 0.35f, "onComplete", "startWind2", "onCompleteTarget", gameObject));
    // The end of this 3 s tween is what triggers helicopterFlyAway.
    iTween.FadeTo(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 3f, "onComplete", "helicopterFlyAway", "onCompleteTarget", gameObject));
  }
  
  private void startWind2 ()
  {
    windAnim2GO.SetActive(true);
    wind2Animator.SetInteger("isPlaying", 1);
  }

  private void helicopterFlyAway () {
    // The loop fades out over the same 1 s as the return flight. stopHeliSound then stops the bus
    // outright.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 1f);
    
		windPower = 0f;
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
    wind1Animator.SetInteger("isPlaying", 0);
    wind2Animator.SetInteger("isPlaying", 0);
    iTween.RotateTo(gameObject, iTween.Hash("z", 8, "easetype", iTween.EaseType.easeOutCubic, "time", 0.1f));
    // The helicopter returns to the startPosHelicopter x, and arrival there ends the sequence.
    iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosHelicopter").transform.position.x, "easetype", iTween.EaseType.easeOutCubic, "time", 1f, "onComplete", "stopHeliSound", "onCompleteTarget", gameObject));
  }
  
  private void stopHeliSound ()
  {
    // Stopping the bus before destroying the object keeps the loop from outliving the helicopter.
    MasterAudio.StopBus("helicopterBus");
		if (gameObject != null) {
      Destroy (gameObject);
    }
  }
}
