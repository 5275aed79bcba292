/*
 * Lets the player drag an orthographic camera sideways across the background object named map_bg,
 * keeping its x between limits computed from the background's width. Update moves the camera while
 * the first finger drags, LateUpdate clamps the result each frame, and moveTo tweens it to a given
 * x with iTween. getPrecPosition reports the camera's place between the limits as a fraction.
 */
using System.Collections;
using UnityEngine;

public class DragCamera : MonoBehaviour
{
	public Camera uiCamera;

	private Vector3 dragOrigin;

	public ArrayList uiGameObjects;

	public float minX;

	public float maxX;

	private bool isMoving;

	private int currFingerID;

	private void Awake()
	{
		this.uiGameObjects = new ArrayList();
	}

	private void Start()
	{
		// Time.timeScale is global, so this restores normal speed for the whole scene.
		Time.timeScale = 1f;
		this.isMoving = false;
		float viewHeight = 2f * base.camera.orthographicSize;
		float viewWidth = viewHeight * base.camera.aspect;
		// Limits keep the view inside the background, centred on x = 0. Example: a background 20
		// wide, orthographicSize 5 and aspect 1.6 give a view 16 wide, so minX = -10 + 8 = -2 and
		// maxX = 2.
		this.minX = -GameObject.Find("map_bg").renderer.bounds.size.x / 2f + viewWidth / 2f;
		this.maxX = GameObject.Find("map_bg").renderer.bounds.size.x / 2f - viewWidth / 2f;
		base.camera.gameObject.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
	}

	public float getPrecPosition()
	{
		// Maps minX..maxX to 0..1 because Start makes minX equal -maxX: with maxX = 2, x = -2
		// gives 0, x = 0 gives 0.5 and x = 2 gives 1.
		return base.transform.position.x / (this.maxX * 2f) + 0.5f;
	}

	private void LateUpdate()
	{
		Vector3 position = base.transform.position;
		position.x = Mathf.Clamp(position.x, this.minX, this.maxX);
		base.transform.position = position;
	}

	private void Update()
	{
		// Only the touch with fingerId 0 drags; touch-down zeroes the Rigidbody2D velocity so the
		// body does not keep moving the camera.
		if (Input.touchCount > 0 && Input.GetTouch(0).fingerId == 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				base.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
				Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				this.dragOrigin = new Vector3(touchPoint.x, 0f, 0f);
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				Vector3 currentPoint = new Vector3(touchPoint.x, 0f, 0f);
				// A finger moving right makes the offset negative, so the camera moves left and
				// the map follows the finger.
				Vector3 dragOffset = this.dragOrigin - currentPoint;
				float newX = base.transform.position.x + dragOffset.x;
				base.transform.position = new Vector3(newX, base.transform.position.y, base.transform.position.z);
			}
		}
	}

	public void moveTo(float xPos, float time = 1f)
	{
		this.isMoving = true;
		iTween.MoveTo(base.camera.gameObject, iTween.Hash(new object[]
		{
			"x",
			xPos,
			"easeType",
			iTween.EaseType.easeInOutQuad,
			"time",
			time,
			"onComplete",
			"tweenCompleted",
			"onCompleteTarget",
			base.gameObject
		}));
	}

	public void setXPos(float xPos)
	{
		base.transform.position = new Vector3(xPos, base.transform.position.y, base.transform.position.z);
	}
}
