/*
 * Moves a lightning bolt from its spawn point toward x = 0, at the height and depth of the object
 * named "shaolin", and then hides and destroys it. Start fixes the start point and calls go, which
 * records the start time and total distance. While the target is not defeated, LateUpdate keeps
 * retargeting the bolt's y and z. Update interpolates the bolt each frame and handles the hit
 * window and the arrival.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
  public GameObject gfx;
  public static float completionTime = 2.2f;
  public static float yOffset = 6;

  private float startTime;
  private float journeyLength;
  private Vector3 startPoint;
  private Vector3 endPoint;
  private bool achievementEarned;
  private float speed = 10f;
  private float lastShaolinPosY;
  private bool isDestroyed;
  private Shaolin shaolin;


	void Start()
  {
    name = "lightning";
    shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
    startPoint = transform.position;
    endPoint = new Vector3(0f, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
    go();
  }

  /// <summary>
  /// Update multiplies the whole elapsed time by speed, so raising speed mid-flight jumps the bolt
  /// forward rather than only speeding up the rest of the trip.
  /// </summary>
  public void increaseSpeed(float force)
  {
    speed += force;
  }

  private void go()
  {
    MasterAudio.PlaySound("swoosh");
    gfx.RotateTo(new Vector3(0f, 0f, -28f), 1f, 0.05f);
    isDestroyed = false;
    startTime = Time.time;
    journeyLength = Vector3.Distance(transform.position, endPoint);
  }

  void LateUpdate() {
    if (!shaolin.isDefeted()) {
      endPoint = new Vector3(0f, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
    }
  }

  void Update() {

    // if we haven't reached our destination
    if (transform.position.x != endPoint.x) {

      // Example: a journeyLength of 20 at speed 10 reaches fraction 1 after 2 s. Lerp clamps at 1,
      // so x then equals endPoint.x exactly and the arrival branch runs.
      float distCovered = (Time.time - startTime) * speed;
      float fracJourney = distCovered / journeyLength;
      transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);

      // detect collision with shaolin
      if (transform.position.x < shaolin.transform.position.x + 0.3f && transform.position.x > shaolin.transform.position.x - 0.3f) {
        bool succeed = shaolin.kick();
        if (!achievementEarned && succeed) {
          MasterAudio.PlaySound("zap");
          achievementEarned = true;
        }
      }
      else if (transform.position.x < shaolin.transform.position.x && !achievementEarned && !shaolin.isDefeted()) {
        achievementEarned = true;
      }
    } 

    // base case
    else if (!isDestroyed) {
      // The flag makes this branch run once, and the 1 s destroy delay leaves time for the
      // particle burst.
      isDestroyed = true;
      gfx.SetActive(false);
      Destroy(gameObject, 1f);
      gameObject.GetComponent<ParticleSystem>().Play();
      if (!shaolin.isDefeted()) {
        MasterAudio.PlaySound("zap");
      }
    }
  }
}
