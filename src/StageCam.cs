/*
 * Drives the stage camera vertically and keeps five background cameras in parallax with it. While
 * enabled, the camera rises with Shaolin, holds when he drops a little below it, and after
 * startShaolinFall follows him back down to y 0. A repeat counter lets the background loop over
 * the stretch between two scene markers. reset returns every camera to y 0 and requires enable
 * again.
 */
using UnityEngine;

public class StageCam : MonoBehaviour
{
	public static float shaolinOffset = 2.5f;

	public GameObject shaolin;
	public GameObject bgrCam1;
	public GameObject bgrCam2;
	public GameObject bgrCam3;
	public GameObject bgrCam4;
	public GameObject bgrCamMountain;

	private bool isEnabled;
	private bool shaolinIsFalling;
	private float camOffset = 1.5f;

	private int setting6RepeatCount;
	private float setting6RepeatOffset;
	private float setting6LoopPos;
	private float setting6StartPos;

	void Start()
	{
		setting6RepeatCount = 0;

		isEnabled = false;
		shaolinIsFalling = false;

		setting6LoopPos = GameObject.Find("marker/setting6Loop").transform.position.y;
		setting6StartPos = GameObject.Find("marker/setting6LoopRepeat").transform.position.y;
		// One background loop is the distance from the repeat marker up to the loop marker.
		setting6RepeatOffset = setting6LoopPos - GameObject.Find("marker/setting6LoopRepeat").transform.position.y;
	}

	public void enable()
	{
		isEnabled = true;
	}

	public void disable()
	{
		isEnabled = false;
	}

	public void startShaolinFall()
	{
		shaolinIsFalling = true;
	}

	// not same with shaolin.reset!
	public void reset()
	{
		setting6RepeatCount = 0;
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		
		bgrCam1.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		bgrCam2.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		bgrCam3.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		bgrCam4.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		bgrCamMountain.transform.position = new Vector3(transform.position.x, 0, transform.position.z);

		shaolinIsFalling = false;
		isEnabled = false;
	}

	public void rumble()
	{
		gameObject.GetComponent<RumbleCam>().rumble();

		bgrCam1.GetComponent<RumbleCam>().rumble();
		bgrCam2.GetComponent<RumbleCam>().rumble();
		bgrCam3.GetComponent<RumbleCam>().rumble();
		bgrCam4.GetComponent<RumbleCam>().rumble();
		bgrCamMountain.GetComponent<RumbleCam>().rumble();
	}

	public void jiggle(float time)
	{
		gameObject.GetComponent<JiggleCam>().jiggleCam(5, time);
	}
	
	void Update()
	{
		if (!isEnabled)
		{
			return;
		}

		// With Shaolin at 10 and the camera at 11, 12.5 >= 11, so the camera moves to 11.5; if he
		// drops below 8.5 it holds until he climbs back. Negative targets clamp to 0.
		if (shaolin.transform.position.y + shaolinOffset >= transform.position.y && !shaolinIsFalling)
		{
			transform.position = new Vector3(transform.position.x, Mathf.Max(0, shaolin.transform.position.y + camOffset), transform.position.z);
		}
		else
		{
			if (shaolinIsFalling)
			{
				if (transform.position.y > 0)
				{
					// Close to 0, below one fallSpeed, the camera snaps to 0 instead of following.
					if (transform.position.y >= Shaolin.fallSpeed)
					{
						transform.position = new Vector3(transform.position.x, Mathf.Max(0, shaolin.transform.position.y), transform.position.z);
					}
					else
					{
						transform.position = new Vector3(transform.position.x, 0, transform.position.z);
					}
				}
			}
		}

		// Each background sits at the camera's y minus the completed loops, divided by its
		// parallax delay and clamped at 0.
		bgrCam1.transform.position = new Vector3(transform.position.x, Mathf.Max(0, (transform.position.y - setting6RepeatOffset * setting6RepeatCount) / bgrCam1.GetComponent<ParallaxCam>().delay), transform.position.z);
		bgrCam2.transform.position = new Vector3(transform.position.x, Mathf.Max(0, (transform.position.y - setting6RepeatOffset * setting6RepeatCount) / bgrCam2.GetComponent<ParallaxCam>().delay), transform.position.z);
		bgrCam3.transform.position = new Vector3(transform.position.x, Mathf.Max(0, (transform.position.y - setting6RepeatOffset * setting6RepeatCount) / bgrCam3.GetComponent<ParallaxCam>().delay), transform.position.z);
		bgrCam4.transform.position = new Vector3(transform.position.x, Mathf.Max(0, (transform.position.y - setting6RepeatOffset * setting6RepeatCount) / bgrCam4.GetComponent<ParallaxCam>().delay), transform.position.z);
		bgrCamMountain.transform.position = new Vector3(transform.position.x, Mathf.Max(0, (transform.position.y - setting6RepeatOffset * setting6RepeatCount) / bgrCamMountain.GetComponent<ParallaxCam>().delay), transform.position.z);


	   	if (!shaolinIsFalling)
		{
			// The counter changes after positioning, so it takes effect next frame. With delay 1,
			// loop marker 100 and repeat marker 80, camera 105 puts the background at 105, the
			// count becomes 1, and next frame it shows 85, the same view one loop lower.
			if (bgrCam1.transform.position.y > setting6LoopPos / bgrCam1.GetComponent<ParallaxCam>().delay)
			{
				setting6RepeatCount++;
			}
		}
		else 
		{
			// On the way down, loops are undone one per frame until the background is back under
			// the repeat marker.
			if(bgrCam1.transform.position.y < setting6StartPos / bgrCam1.GetComponent<ParallaxCam>().delay && setting6RepeatCount > 0)
			{
				setting6RepeatCount--;
			}
		}
	}
}
