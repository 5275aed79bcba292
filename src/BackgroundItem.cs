/*
 * Divides the object's starting height by the linked parallax camera's delay once in Awake, so
 * this runs before any Start.
 */
using UnityEngine;

public class BackgroundItem : MonoBehaviour {

	public GameObject parallaxCamera;
	// Use this for initialization
	void Awake () {
		transform.position = new Vector3(transform.position.x, (transform.position.y/parallaxCamera.GetComponent<ParallaxCam>().delay), transform.position.z);
	}
	
	void Start () {
		
	}
}
