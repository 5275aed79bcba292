/*
 * Moves one satellite across to its mirrored x and kicks the character while passing close. Update
 * sets x by interpolating on elapsed time; LateUpdate then resets y to the character's height, or
 * its last one after defeat.
 */
using System;
using UnityEngine;

public class Satellite : MonoBehaviour
{
	private float startTime;

	private float journeyLength;

	private Vector3 startPoint;

	private Vector3 endPoint;

	private bool achievementEarned;

	private float lastShaolinPosY;

	private Shaolin shaolin;

	public static float completionTime = 2.2f;

	private float speed = 10f;

	private void Start()
	{
		base.name = "satellite";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
		startPoint = base.transform.position;
		endPoint = new Vector3(base.transform.position.x * -1f, base.transform.position.y, base.transform.position.z);
		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	private void go()
	{
		MasterAudio.PlaySound("satellite", 1f, null, 0f);
		startTime = Time.time;
		journeyLength = Vector3.Distance(base.transform.position, endPoint);
	}

	private void LateUpdate()
	{
		if (!shaolin.isDefeted())
		{
			base.transform.position = new Vector3(base.transform.position.x, shaolin.gameObject.transform.position.y, base.transform.position.z);
			lastShaolinPosY = shaolin.gameObject.transform.position.y;
		}
		else
		{
			base.transform.position = new Vector3(base.transform.position.x, lastShaolinPosY, base.transform.position.z);
		}
	}

	private void Update()
	{
		if (base.transform.position.x != endPoint.x)
		{
			// Example: from x 10 to -10 at speed 10 the trip takes 2 seconds. Lerp clamps the
			// fraction at 1, so it stops at endPoint. Elapsed time is multiplied by the current
			// speed, so increaseSpeed jumps it ahead.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			base.transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);
			// Within 1.5 units either side of the character, kick is called on every frame the
			// satellite stays in range.
			if (base.transform.position.x < shaolin.transform.position.x + 1.5f && base.transform.position.x > shaolin.transform.position.x - 1.5f)
			{
				bool didKick = shaolin.kick();
				if (!achievementEarned && didKick)
				{
					achievementEarned = true;
				}
			}
			else if (base.transform.position.x < shaolin.transform.position.x && !achievementEarned && !shaolin.isDefeted())
			{
				achievementEarned = true;
			}
		}
		else
		{
			base.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
