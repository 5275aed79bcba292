/*
 * Sends a banana along the iTween path named bananapath, carried at Shaolin's height. When the
 * tween ends, the banana lands on Shaolin and, unless he is already defeated, kicks him with
 * particles and sound; either way it then hides and destroys itself.
 */
using UnityEngine;

public class Banana : MonoBehaviour 
{
	public static float completionTime = 2.2f;
	public static float yOffset = -4f;

	public GameObject gfx;

	private bool achievementEarned;
	private float lastShaolinPosY;
	private bool isDestroyed;

	private Shaolin shaolin;

	private float speed = 1f;

	void Start()
	{ 
		name = "banana";

		shaolin = GameObject.Find("shaolin").GetComponent<Shaolin>();
		
		go();
	}

	public void increaseSpeed(float force)
	{
		speed += force;
	}

	private void go()
	{
		isDestroyed = false;

		MasterAudio.PlaySound("swoosh");
		// speed is passed as the tween's time, read only here, so a larger value means a slower
		// flight.
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("bananapath"), "movetopath", false, "easetype", iTween.EaseType.linear, "time", speed, "onComplete", "deleteBanana", "onCompleteTarget", gameObject));
	}

	void LateUpdate() 
	{
		if (!shaolin.isDefeted() && !isDestroyed)
		{
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y + gameObject.transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// Reached only through iTween's onComplete message by name, so renaming it stops the landing.
	/// </summary>
	private void deleteBanana()
	{
		// Setting the flag first stops LateUpdate from moving the banana while its particles play.
		isDestroyed = true;
		transform.position = new Vector3(0, shaolin.gameObject.transform.position.y, shaolin.gameObject.transform.position.z);

		if (!shaolin.isDefeted())
		{
			transform.position = new Vector3(transform.position.x, shaolin.gameObject.transform.position.y, transform.position.z);
			GetComponent<ParticleSystem>().Play();
			bool result = shaolin.kick();
			
			MasterAudio.PlaySound("banana");
		}

		gfx.SetActive(false);
		Destroy(gameObject, 1f);
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
