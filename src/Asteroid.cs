/*
 * Flies an asteroid in a straight line toward the point at x 0 on Shaolin's height and depth,
 * re-aiming at Shaolin each frame while he is not defeated, and kicks him every frame it passes
 * within half a unit of his x. On arrival it hides its graphics, stops the tail, plays its own
 * impact particles and sound, and destroys itself a second later.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour 
{
	public static float completionTime = 2.0f;
	public static float yOffset = 6f;

	public GameObject gfx;
	public GameObject tailParticles;

	private float startTime;
	private float journeyLength;
	private float speed = 13f;

	private Vector3 startPoint;
	private Vector3 endPoint;

	private bool achievementEarned;
	private float lastShaolinPosY;
	private bool isDestroyed;

	private Shaolin shaolin;

	void Start()
	{ 
		name = "asteroid";

		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);

		// A mirrored asteroid, with x scale exactly -1, turns its tail particles so the trail
		// still points behind it.
		if (transform.localScale.x == -1)
		{
			tailParticles.transform.localRotation = Quaternion.Euler(320f, 90f, -540f);
		}

		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	private void go()
	{
		isDestroyed = false;
		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}

	void LateUpdate() 
	{
		if (!shaolin.isDefeted())
		{
			endPoint = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (transform.position.x != endPoint.x) 
		{
			// Position comes from total time since go, so raising speed mid-flight jumps the
			// asteroid forward: at speed 13 over a 26 unit journey it is halfway after 1 s and
			// lands after 2 s, when Lerp's clamped fraction puts it exactly on endPoint.x.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);

			if (transform.position.x < shaolin.transform.position.x + 0.5f && transform.position.x > shaolin.transform.position.x - 0.5f)
			{
				bool result = shaolin.kick();

				if (!achievementEarned && result)
				{
					achievementEarned = true;
				}
			}
			else 
			{
				if (transform.position.x < shaolin.transform.position.x && !achievementEarned && !shaolin.isDefeted())
				{
					achievementEarned = true;
				}
			}
		}
		else 
		{
			if (!isDestroyed)
			{
				isDestroyed = true;
				gfx.SetActive(false);
				Destroy(gameObject, 1f);
				tailParticles.GetComponent<ParticleSystem>().enableEmission = false;
				GetComponent<ParticleSystem>().Play();

				MasterAudio.PlaySound("asteroid_impact");
			}
		}
	}
}
