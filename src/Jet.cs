/*
 * Flies a jet in to a scene marker, 1 unit above the shaolin's height, and blows a steady wind of
 * -11 on the shaolin. It then returns to the helicopter start marker and destroys itself. Stages
 * chain through iTween onComplete callbacks. The flight in ends in startHeliWind, which calls
 * startWind2 after 0.35 s and helicopterFlyAway after 3 s. The flight out ends in stopHeliSound.
 * Update sends windPower to the shaolin every frame, so only the wind stage passes a nonzero
 * value. The jet shares the helicopterBus with the helicopters.
 */
using UnityEngine;

public class Jet : MonoBehaviour {
  public GameObject windAnim1GO;
  public GameObject windAnim2GO;
  
  private Animator wind1Animator;
  private Animator wind2Animator;

  public static float completionTime = 6.5f;
  
  public static float yOffset = 1f;
  
  private Shaolin shaolin;
  /// <summary>
  /// This is zero until the wind stage starts and again once the jet leaves.
  /// </summary>
  private float windPower = 0;
    
	// Use this for initialization
	void Start () {
		gameObject.name = "jet";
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
	/// The added amount is overwritten when startHeliWind or helicopterFlyAway assigns windPower.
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
    MasterAudio.PlaySound("jet_loop");
    // The bus is silenced at once and faded to full over 1 s, so the jet loop ramps up during the
    // flight in.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 0f);
    MasterAudio.FadeBusToVolume("helicopterBus", 1, 1f);
    
    iTween.RotateTo(gameObject, iTween.Hash("z", -8, "easetype", iTween.EaseType.easeInCubic, "time", 0.1f));
    // Arrival at the endPosJet x after 1 s starts the wind.
    iTween.MoveTo(gameObject, iTween.Hash("x",  GameObject.Find("endPosJet").transform.position.x, "easetype", iTween.EaseType.easeInCubic, "time", 1f, "onComplete", "startHeliWind", "onCompleteTarget", gameObject));
    iTween.RotateTo(gameObject, iTween.Hash("z",  0, "easetype", iTween.EaseType.easeInElastic, "time", 0.5f, "delay", 0.75f));
  }
  
  private void startHeliWind ()
  {
		// This holds for the 3 s of the FadeTo below, until helicopterFlyAway resets it to 0.
		windPower = -11f;
	  windAnim1GO.SetActive(true);
    wind1Animator.SetInteger("isPlaying", 1);
    iTween.RotateBy(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 0.35f, "onComplete", "startWind2", "onCompleteTarget", gameObject));
    iTween.FadeTo(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInCubic, "time", 3f, "onComplete", "helicopterFlyAway", "onCompleteTarget", gameObject));
  }
  
  private void startWind2 ()
  {
    windAnim2GO.SetActive(true);
    wind2Animator.SetInteger("isPlaying", 1);
  }

  private void helicopterFlyAway () {
    // The fade-out matches the 1 s return flight. stopHeliSound then stops the bus.
    MasterAudio.FadeBusToVolume("helicopterBus", 0, 1f);
    
		windPower = 0f;
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
    wind1Animator.SetInteger("isPlaying", 0);
    wind2Animator.SetInteger("isPlaying", 0);
    iTween.RotateTo(gameObject, iTween.Hash("z", 8, "easetype", iTween.EaseType.easeOutCubic, "time", 0.1f));
    // The jet leaves toward the startPosHelicopter marker, not a jet-specific one.
    iTween.MoveTo(gameObject, iTween.Hash("x", GameObject.Find("startPosHelicopter").transform.position.x, "easetype", iTween.EaseType.easeOutCubic, "time", 1f, "onComplete", "stopHeliSound", "onCompleteTarget", gameObject));
  }
  
  private void stopHeliSound ()
  {
    // The shared bus is stopped before the object is destroyed, so the loop ends with the jet.
    MasterAudio.StopBus("helicopterBus");
		if (gameObject != null) {
      Destroy (gameObject);
    }
  }
}
