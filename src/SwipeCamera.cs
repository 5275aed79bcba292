/*
 * Pans a 2D camera horizontally between minX and maxX with finger drags, and gives it a physics
 * push on release so a flick carries on. IT_Gesture events drive the drag state. Update then pins
 * x to the dragged target, or clamps a drifting camera back into range.
 */
using UnityEngine;

public class SwipeCamera : MonoBehaviour {
	public float minX; 
	public float maxX; 
	
	public bool isLivesShop = false;
	
	float orbitSpeed = 0.0f;
	float rotateSpeed = 0.0f;
	float zoomSpeed = 0.0f;
	
	float tXPosition = 0;
	bool isDragging = false;
	
	float unitsPerPixel;
	
	float lastDragSpeed = 0.0f;
	
	Rigidbody2D rigidbody;

	// Use this for initialization
	void Start () {
		rigidbody = GetComponent<Rigidbody2D>();
		
		if(GlobalData.deviceIsTabelt){
			GetComponent<Camera>().orthographicSize = 7;  
		}
		
		tXPosition = transform.position.x;
		
		DragInfo tDragInfo = new DragInfo(Vector2.zero, new Vector2(1000, 1000), 1);
		
		OnDragging(tDragInfo);
		
		// Converts screen pixels to world units: an orthographic size of 5 on a 1000-pixel-tall
		// screen gives 0.01 units per pixel.
		unitsPerPixel = Camera.main.orthographicSize * 2 / Screen.height;
	}
	
	public void setPositionX(float posX){
		transform.position = new Vector3(posX, 0, -10);
		tXPosition = transform.position.x;
	}
	
	void OnEnable ()
	{
		IT_Gesture.onDraggingE += OnDragging;
		IT_Gesture.onDraggingEndE += OnDraggingEnd;
		IT_Gesture.onDraggingStartE += OnDraggingStart;
	}
	
	void OnDisable ()
	{
		IT_Gesture.onDraggingE -= OnDragging;
		IT_Gesture.onDraggingEndE -= OnDraggingEnd;
		IT_Gesture.onDraggingStartE -= OnDraggingStart;
	}
	
	// Update is called once per frame
	void Update () {
		if(isDragging){
			transform.localPosition = new Vector3(tXPosition, transform.localPosition.y, transform.localPosition.z);
		}else{
			if(transform.localPosition.x > minX && transform.localPosition.x < maxX){
				//no clamping
			}else{
				transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, minX, maxX), transform.localPosition.y, transform.localPosition.z);
			}
		}
	}
	
	void OnDraggingStart (DragInfo dragInfo)
	{
		iTween.Stop(this.gameObject);
		isDragging = true;
		
		// Zeroes the body's velocity so momentum left from an earlier flick does not carry on
		// under the finger.
		rigidbody2D.velocity = new Vector2(0, 0);
		
		tXPosition = transform.localPosition.x;
	}
	
	void OnDraggingEnd (DragInfo dragInfo)
	{
		isDragging = false;
		
		// The push is opposite to the last drag delta, multiplied by 10, matching the reversed pan
		// in OnDragging.
		rigidbody.AddForce(new Vector2(lastDragSpeed * -1 * 10.0f, 0));
	}
	
	void OnDragging (DragInfo dragInfo)
	{	
		if(isDragging){
			lastDragSpeed = dragInfo.delta.x;
			
			// Subtracting moves the camera against the finger: a 100-pixel drag to the right at
			// 0.01 units per pixel shifts the camera 1 unit left, so the scene follows the finger.
			tXPosition -= dragInfo.delta.x * unitsPerPixel; 
			tXPosition = Mathf.Clamp(tXPosition, minX, maxX);
		}
	}
}
