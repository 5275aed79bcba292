/*
 * Flies a bird straight from its spawn x to the mirrored x, holding it at Shaolin's height, or at
 * his last height once he is defeated. It kicks Shaolin every frame its x lies strictly between
 * 0.3 units left and 1 unit right of his, so with Shaolin at x 0 the window is -0.3 to 1.
 */
using UnityEngine;

public class Bird : MonoBehaviour 
{
	public static float completionTime = 2.5f;

	private float startTime;
	private float journeyLength;
	private float speed = 7f;

	private Vector3 startPoint;
	private Vector3 endPoint;

	private bool achievementEarned;
	private float lastShaolinPosY;

	private Shaolin shaolin;

	void Start()
	{ 
		name = "bird";

		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		endPoint = new Vector3(-transform.position.x, transform.position.y, transform.position.z);

		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	private void go()
	{
        // The sound plays once, at launch.
        MasterAudio.PlaySound("bird");

		startTime = Time.time;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}

	void LateUpdate() 
	{
		if (!shaolin.isDefeted())
		{
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
			lastShaolinPosY = shaolin.gameObject.transform.position.y;
		}
		else 
		{
			transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (transform.position.x != endPoint.x) 
		{
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			// LateUpdate overwrites the lerped y; Vector3.Lerp clamps the fraction to 1, so the
			// bird ends exactly on endPoint.x and the else branch removes it.
			transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);

			if (transform.position.x < shaolin.transform.position.x + 1 && transform.position.x > shaolin.transform.position.x - 0.3f)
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
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}
}
