/*
 * Each frame, eases the camera toward the position that puts the target at the viewport center.
 * Vector3.SmoothDamp keeps a velocity that carries over between frames.
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	// The target we are following
	public Transform target;
	public float dampTime = 0.15f;
	Vector3 velocity = Vector3.zero;
	void Update ()
	{
		if (target)
		{
			var point = camera.WorldToViewportPoint(target.position);
			// The world offset between the target and the screen-center point at the target's
			// depth.
			var delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			var destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}
