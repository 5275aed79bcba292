/*
 * Moves a swarm straight across to the mirrored x while holding it at Shaolin's height. It kicks
 * Shaolin every frame it is inside a window from 0.3 units left of him to 1 unit right of him, and
 * removes itself at the far side. In tutorial mode the swarm halts on entering that window instead
 * of kicking, and continueMoving then resumes the flight from where it stopped.
 */
using UnityEngine;

public class Bees : MonoBehaviour 
{
	public static float completionTime = 4.0f;

	private float startTime;
	private float journeyLength;
	private float speed = 5f;

	private Vector3 startPoint;
	private Vector3 endPoint;

	private bool achievementEarned;
	private float lastShaolinPosY;

	private Shaolin shaolin;

	private bool movementStopped;
	private bool tutorialActive;

	void Start()
	{ 
		name = "bees";

		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();

		startPoint = transform.position;
		endPoint = new Vector3(-transform.position.x, transform.position.y, transform.position.z);

		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	public void startTutorial()
	{
		tutorialActive = true;
	}

	public void stopMoving()
	{
		movementStopped = true;
	}

	public void continueMoving()
	{
		tutorialActive = false;
		movementStopped = false;
		// Update measures progress from startTime and startPoint, so restarting both keeps the
		// resume smooth; leaving them would make the bees jump to where they would have been
		// without the pause.
		startTime = Time.time;
		startPoint = transform.position;
		journeyLength = Vector3.Distance(transform.position, endPoint);
	}

	private void go()
	{
		MasterAudio.PlaySound("bees");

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
			// Once Shaolin is defeated the swarm keeps the last height it saw.
			transform.position = new Vector3(transform.position.x, lastShaolinPosY, transform.position.z);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (movementStopped)
		{
			return;
		}

		if (transform.position.x != endPoint.x) 
		{
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);

			if (transform.position.x < shaolin.transform.position.x + 1 && transform.position.x > shaolin.transform.position.x - 0.3f)
			{
				if (tutorialActive)
				{
					stopMoving();
				}
				else 
				{
					bool result = shaolin.kick();

					if (!achievementEarned && result)
					{
						achievementEarned = true;
					}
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
