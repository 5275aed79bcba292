/*
 * Drives a slot-machine lever. A touch that begins on this object's collider starts tracking;
 * while tracking and the machine is not spinning, the pull below the handle top becomes a 0–1
 * fraction that holds the handle animation at a matching frame. On mobile release, a fraction of
 * 0.8 or more plays the animation forward and calls spinReels, and anything less plays it
 * backwards. OnEnable and OnDisable add and remove gesture handlers that only toggle isDragging.
 */
using UnityEngine;

public class SlotHandle : MonoBehaviour
{
    public Animation handleAnimation;
    public BoxCollider2D collider;
    private bool isDragging;
    private bool isEnabled;
    private bool isTouching;
    public GameObject handleTop;
    private float handleStartPosY;
    public SlotMachine slotMachine;
    private float startTouchPosY;
    private Vector2 touchPos;
    private float touchPosPerc;

    /// <summary>
    /// Converts the screen point to world space and tests the 2D overlap there; tracking starts
    /// only on Began and only when the hit object's name equals this object's name.
    /// </summary>
    private void checkTouch(Vector2 pos, TouchPhase phase)
    {
        Camera camera = Camera.main;
        // Uses a camera on this object when there is one, otherwise Camera.main.
        if (base.camera != null)
        {
            camera = base.camera.GetComponent<Camera>();
        }
        Vector3 worldPoint = camera.ScreenToWorldPoint(pos);
        this.touchPos = new Vector2(worldPoint.x, worldPoint.y);
        Collider2D collider = Physics2D.OverlapPoint(this.touchPos);
        if (collider)
        {
            if ((phase == TouchPhase.Began) && (collider.transform.gameObject.name == base.name))
            {
                this.isTouching = true;
                // The same +10 is added to handleStartPosY and touchPosY, so it cancels when
                // Update subtracts them.
                this.startTouchPosY = this.touchPos.y + 10f;
            }
        }
    }

    private void OnDisable()
    {
        // Clearing isEnabled stops Update's touch handling, and clearing isTouching drops a pull
        // in progress.
        this.isEnabled = false;
        this.isTouching = false;
        IT_Gesture.onDraggingE -= new IT_Gesture.DraggingHandler(this.OnDragging);
        IT_Gesture.onDraggingEndE -= new IT_Gesture.DraggingEndHandler(this.OnDraggingEnd);
        IT_Gesture.onDraggingStartE -= new IT_Gesture.DraggingStartHandler(this.OnDraggingStart);
    }

    private void OnDragging(DragInfo dragInfo)
    {
        if (this.isDragging && this.isTouching)
        {
        }
    }

    private void OnDraggingEnd(DragInfo dragInfo)
    {
        this.isDragging = false;
    }

    private void OnDraggingStart(DragInfo dragInfo)
    {
        this.isDragging = true;
    }

    private void OnEnable()
    {
        this.isEnabled = true;
        this.isTouching = false;
        IT_Gesture.onDraggingE += new IT_Gesture.DraggingHandler(this.OnDragging);
        IT_Gesture.onDraggingEndE += new IT_Gesture.DraggingEndHandler(this.OnDraggingEnd);
        IT_Gesture.onDraggingStartE += new IT_Gesture.DraggingStartHandler(this.OnDraggingStart);
    }

    private void Start()
    {
        this.isDragging = false;
        this.isTouching = false;
        // Same +10 offset as the touch positions, so the difference in Update is the raw world
        // distance.
        this.handleStartPosY = this.handleTop.transform.position.y + 10f;
    }

    private void Update()
    {
        if (this.isEnabled && base.gameObject.activeSelf)
        {
            if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
            {
                // No touches means release; the outcome is decided only if a pull was being
                // tracked.
                if (Input.touchCount <= 0)
                {
                    if (this.isTouching)
                    {
                        // 0.8 of the 1.6-unit full pull is 1.28 world units below the handle top.
                        if (this.touchPosPerc < 0.8f)
                        {
                            this.handleAnimation["handleAnimation"].speed = -1f;
                        }
                        else
                        {
                            this.handleAnimation["handleAnimation"].speed = 1f;
                            this.slotMachine.spinReels();
                        }
                    }
                    // Cleared on every frame with no touches, so a release ends the pull even when
                    // no spin follows.
                    this.isTouching = false;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    this.checkTouch(Input.GetTouch(0).position, Input.GetTouch(0).phase);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    this.checkTouch(Input.GetTouch(0).position, Input.GetTouch(0).phase);
                }
            }
        }
        if (this.isTouching && !this.slotMachine.isSlotSpinning())
        {
            this.slotMachine.hideArrows();
            Vector2 screenPos = new Vector2();
            if ((Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.Android))
            {
                screenPos = Input.GetTouch(0).position;
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {
                screenPos = Input.mousePosition;
            }
            Camera camera = Camera.main;
            if (base.camera != null)
            {
                camera = base.camera.GetComponent<Camera>();
            }
            Vector3 worldPoint = camera.ScreenToWorldPoint(screenPos);
            float touchPosY = worldPoint.y + 10f;
            // Example: handle top at y 2.0 and finger at 0.8 give 1.2, a fraction of 0.75; a
            // finger at 0.4 or lower gives 1.0. Pushing above the top is clamped to 0.
            float pullDistance = this.handleStartPosY - touchPosY;
            pullDistance = Mathf.Max(0f, pullDistance);
            this.touchPosPerc = pullDistance / 1.6f;
            this.touchPosPerc = Mathf.Min(this.touchPosPerc, 1f);
            // Play, then a fixed time and speed 0 hold the clip still: time is fraction * 0.25 s,
            // so a full pull shows the frame at 0.25 s.
            this.handleAnimation.Play();
            this.handleAnimation["handleAnimation"].time = this.touchPosPerc * 0.25f;
            this.handleAnimation["handleAnimation"].speed = 0f;
        }
    }
}
