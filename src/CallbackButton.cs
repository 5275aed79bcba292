/*
 * Turns a 2D collider into a tap button on Android and iPhone players. Each frame, the first
 * touch's Began and Ended positions are hit-tested with 2D physics, and the callback fires when a
 * touch both begins and ends over a collider named like this object. init must run first, because
 * it supplies the callback and sprite renderer and turns the button on; disable switches the
 * collider off and restores the white tint.
 */
using UnityEngine;

public class CallbackButton : MonoBehaviour 
{
    public GameObject camera;
	  public delegate void CallbackDelegate();
	  private CallbackDelegate callbackFunction;

	  /// <summary>
	  /// Holds the name of the collider under the last Began touch, and each button compares it
	  /// with its own name, so two buttons sharing a name would both react to one tap.
	  /// </summary>
	  private string touchedButtonName;

    private bool isEnabled;
	  private string defaultName;

    private SpriteRenderer spriteRenderer;

	  void Awake()
    {
		    // Kept so that each init call appends the id to the scene name rather than to an
		    // earlier id, e.g. "Play" with id "2" becomes "Play2".
		    defaultName = name;
    }
	
	  public void init(CallbackDelegate callback,string id = "")
    {
        // setSpriteRenderer can replace this renderer later; a press tints it, so one must be set
        // before the button is touched.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        callbackFunction = callback;
        gameObject.name = defaultName + id;
		    enable();
    }
    public void setCamera(GameObject cam)
    {
        camera = cam;
    }

    public void enable()
    {
        // Clears the remembered press so a touch that began while disabled cannot complete a
        // click; a press on a button that stays enabled is kept.
        if(!isEnabled) touchedButtonName = string.Empty;
        isEnabled = true;
      	gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void disable()
    {
     	isEnabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
      	resetButton();
    }

    public void setSpriteRenderer(SpriteRenderer sRenderer)
    {
        spriteRenderer = sRenderer;
    }

    private void resetButton()
    {
        if(spriteRenderer != null)
        {
            spriteRenderer.color = new Color(1.0f,1.0f,1.0f,1.0f);
        }
    }

    void Update()
    {

    	if(isEnabled && gameObject.activeSelf)
    	{
			// Only touch input is read, and only on these two platforms; in the editor or on
			// desktop the button never fires.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
                        checkTouch(Input.GetTouch(0).position,Input.GetTouch(0).phase);

					}
                    else if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
                        checkTouch(Input.GetTouch(0).position,Input.GetTouch(0).phase);
					}
				}
			}
    	}
    }

    void checkTouch(Vector2 pos,TouchPhase phase)
    {
        // An assigned camera takes precedence over Camera.main when converting the screen
        // position.
        Camera mcam = Camera.main; 
        if(camera != null)
        {
            mcam = camera.GetComponent<Camera>();
        }

        Vector3 wp = mcam.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);

        // OverlapPoint yields a single collider at the point, so overlapping buttons compete for
        // the same touch.
        Collider2D clickedCollider = Physics2D.OverlapPoint(touchPos);

        if(clickedCollider){
            if (phase == TouchPhase.Began){
                 touchedButtonName = clickedCollider.transform.gameObject.name;
            }
            else if (phase == TouchPhase.Ended){
                // Released over a different collider than the one pressed, so the stored name is
                // cleared and this button does not fire.
                if(touchedButtonName != clickedCollider.transform.gameObject.name)
                {
                    touchedButtonName  = string.Empty;
                    resetButton();
                }
            }

            // Began tints this button to 70 percent grey; Ended restores white and runs the
            // callback, which happens only if the name stored on Began survived the check above.
            if(touchedButtonName == name)
            {
                if (phase == TouchPhase.Began){
                    spriteRenderer.color = new Color(0.7f,0.7f,0.7f,1.0f);
                }
                else if (phase == TouchPhase.Ended)
                {
                    resetButton();
                    callbackFunction();
                }
            }
        }else if(!clickedCollider){
            // An Ended touch over empty space keeps the stored name but still restores the tint.
            if (phase == TouchPhase.Began) touchedButtonName = string.Empty;
            resetButton();
        }
    }

}
