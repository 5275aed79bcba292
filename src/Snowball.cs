/*
 * Rolls one snowball toward x 0 at the character's height while its graphic grows, kicks the
 * character when close, and bursts with particles and sound on arrival.
 */
using System;
using UnityEngine;

public class Snowball : MonoBehaviour
{
	public GameObject gfx;

	private float startTime;

	private float journeyLength;

	private Vector3 startPoint;

	private Vector3 endPoint;

	private bool achievementEarned;

	private float lastShaolinPosY;

	private bool isDestroyed;

	private Shaolin shaolin;

	public static float completionTime = 2.2f;

	public static float yOffset = 6f;

	private float speed = 10f;

	private void Start()
	{
		base.name = "snowball";
		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
		startPoint = base.transform.position;
		endPoint = new Vector3(0f, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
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
		journeyLength = Vector3.Distance(base.transform.position, endPoint);
		gfx.ScaleTo(new Vector3(2f, 2f, 2f), 1f, 0f);
	}

	private void LateUpdate()
	{
		if (!shaolin.isDefeted())
		{
			// startPoint stays fixed while the target follows the character's y, so the path is
			// re-aimed each frame as the fraction keeps rising.
			endPoint = new Vector3(0f, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);
		}
	}

	private void Update()
	{
		if (base.transform.position.x != endPoint.x)
		{
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			base.transform.position = Vector3.Lerp(startPoint, endPoint, fracJourney);
			// A narrower hit window than the satellite's: 0.3 units either side of the character.
			if (base.transform.position.x < shaolin.transform.position.x + 0.3f && base.transform.position.x > shaolin.transform.position.x - 0.3f)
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
		else if (!isDestroyed)
		{
			// Makes the burst run once; the graphic is hidden but the object lives one more second
			// so its particle system can play.
			isDestroyed = true;
			gfx.SetActive(false);
			UnityEngine.Object.Destroy(base.gameObject, 1f);
			base.gameObject.GetComponent<ParticleSystem>().Play();
			MasterAudio.PlaySound("snowball", 1f, null, 0f);
		}
	}
}
