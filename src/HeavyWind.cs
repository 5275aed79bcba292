/*
 * Plays a short gust of four wind animations and pushes the shaolin with four force pulses, then
 * destroys itself after 2.8 s. While the shaolin is not defeated, the object tracks its height.
 * Start resets the animators and hides the animation objects, then hands off to go, which
 * schedules every step as a delayed coroutine.
 */
using UnityEngine;
using System.Collections;

public class HeavyWind : MonoBehaviour {
  public GameObject windAnim1GO;
  public GameObject windAnim2GO;
  public GameObject windAnim3GO;
  public GameObject windAnim4GO;
  
  private Animator wind1Animator;
  private Animator wind2Animator;
  private Animator wind3Animator;
  private Animator wind4Animator;

  private Shaolin shaolin;
  /// <summary>
  /// This is the size of each pulse. go flips its sign when the x scale is exactly 1, giving -20;
  /// any other scale keeps +20.
  /// </summary>
  private float windPower = 20f;
  
  public static float completionTime = 4f;
  
	// Use this for initialization
	void Start () {
	  shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    wind1Animator = windAnim1GO.GetComponent<Animator>();
    wind2Animator = windAnim2GO.GetComponent<Animator>();
    wind3Animator = windAnim3GO.GetComponent<Animator>();
    wind4Animator = windAnim4GO.GetComponent<Animator>();
    wind1Animator.SetInteger("isPlaying", 0);
    wind2Animator.SetInteger("isPlaying", 0);
    wind3Animator.SetInteger("isPlaying", 0);
    wind4Animator.SetInteger("isPlaying", 0);
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
    windAnim3GO.SetActive(false);
    windAnim4GO.SetActive(false);
		go();
	}
	
	// Separate update from character controller update. This is important to
	// avoid 1 follow lag
	void LateUpdate () {
	  if (!shaolin.isDefeted()) {
        transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
      }
	}
	
	/// <summary>
	/// The sign flip happens once, in go. So an amount added before Start runs is flipped along
	/// with the base value, and one added afterwards is not. Each pulse reads windPower when it
	/// fires, so an addition made between pulses affects only the later ones.
	/// </summary>
	public void increaseForce(float force) {
		windPower += force;
	}
	
	private void go () {
	  if (gameObject.transform.localScale.x == 1) {
	    windPower *= -1;
	  }
	  
	  StartCoroutine(startFirstAnimations(0f));
	  StartCoroutine(startSecondAnimations(0.5f));
	  
	  StartCoroutine(addForce(0.25f));
	  StartCoroutine(addForce(0.75f));
    StartCoroutine(addForce(1.5f));
    StartCoroutine(addForce(2f));
	  
	  // Timeline: animations 1 and 2 start at 0 s, 3 and 4 at 0.5 s. Pulses fire at 0.25, 0.75,
	  // 1.5 and 2 s. Animations 1 and 2 are hidden at 2.3 s, and the object is destroyed at 2.8 s.
	  StartCoroutine(stopFirstAnimations(2.3f));
		Destroy (gameObject, 2.8f);
	}

	IEnumerator startFirstAnimations(float delay)
	{
		yield return new WaitForSeconds(delay);
    windAnim1GO.SetActive(true);
    windAnim2GO.SetActive(true);
    wind1Animator.SetInteger("isPlaying", 1);
    wind2Animator.SetInteger("isPlaying", 1);
	}
	
	IEnumerator startSecondAnimations(float delay)
	{
		yield return new WaitForSeconds(delay);
    windAnim3GO.SetActive(true);
    windAnim4GO.SetActive(true);
    wind3Animator.SetInteger("isPlaying", 1);
    wind4Animator.SetInteger("isPlaying", 1);
	}
	
	IEnumerator stopFirstAnimations(float delay)
	{
		yield return new WaitForSeconds(delay);
    windAnim1GO.SetActive(false);
    windAnim2GO.SetActive(false);
	}
	
 	IEnumerator addForce(float delay)
	{
		yield return new WaitForSeconds(delay);
    MasterAudio.PlaySound("wind");
    // windPower is read here, at fire time, not when the coroutine was started.
    shaolin.addForceBoost(windPower);
	}
}
