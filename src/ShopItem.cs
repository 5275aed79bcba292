/*
 * Controls one character item in the swipe gallery, sharing its unlock rule with ShopPanel. init
 * renames the object, records its resting position and computes its locked or unlocked state.
 * OnEnable recomputes that state once init has run. zoomIn and zoomOut tween the item between a
 * large state on layer 14 and a smaller state on layer 22. setZoomedState and setNormalState snap
 * to the same two states without tweening.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	
	public string headline;
	public string price;
	
	public int id;
	
	public string itemID;
	
	public GameObject manager;
	
	public string trackingID;
	
	public GameObject charactersForSaleBox;
	
	private GameObject cam;
	/// <summary>
	/// These two flags stop repeated zoom calls from restarting the tweens. After any zoom or state
	/// call, exactly one of them is true.
	/// </summary>
	private bool isZoomingIn;
	private bool isZoomingOut;
	
	private string productToBuyID;
	
	public Vector3 startPos;
	
	/// <summary>
	/// This stays false until init, so OnEnable does not refresh an item whose id and start
	/// position are not set yet.
	/// </summary>
	private bool isStarted;
	
	/// <summary>
	/// This is the fraction of the unlock time the saved highscore has reached, capped at 1. Only
	/// five itemIDs set it; any other item keeps its previous value, which starts at 0.
	/// </summary>
	private float balanceTargetPerc;
	
	private bool unlocked;
	
	void Start ()
	{
		cam = GameObject.Find("CharacterSwipeCamera");
	}

	public void init ()
	{
		// For example, "item" with id 3 becomes "item_3". A second init would append "_3" again.
		this.name = this.name + "_" + id;
		
		isStarted = true;
		isZoomingIn = false;
		isZoomingOut = false;
		
		startPos = transform.position;

		updateView();
	}
	
	void OnEnable (){
		if(isStarted){
			updateView();
		}
	}
	
	void Update ()
	{
	}
	
	public bool isUnlocked() {
		
		return unlocked;
	}
	
	/// <summary>
	/// The layer change walks the whole child tree, so every sprite under the item moves layers
	/// together.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer){
			
			obj.layer = newLayer;
			
			foreach (Transform child in obj.transform){
				
				SetLayerRecursively(child.gameObject, newLayer);
			}
		}
	
	public void zoomIn (){
		
		if(isZoomingIn == false){
			
			SetLayerRecursively(this.gameObject, 14);
			// The item is first placed at its offset from the camera, then tweened to x 0 in 0.1
			// s. For example, an item at x 12 with the camera at 10 is placed at 2 and then slides
			// to 0.
			this.gameObject.transform.position = new Vector3(transform.position.x - cam.transform.position.x, transform.position.y, transform.position.z);
			
			isZoomingIn = true;
			isZoomingOut = false;

			iTween.Stop(this.gameObject);
			iTween.ScaleTo(this.gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "easeType", "linear", "time", 0.1f));
			iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "easeType", "linear", "time", 0.1f));
		}
		
	}
	
	public void zoomOut (){
		
		if(isZoomingOut == false){
			
			SetLayerRecursively(this.gameObject, 22);
			// The mirror of zoomIn: the item is placed at the camera's x, then slides back to
			// startPos.x while shrinking to 1.5.
			this.gameObject.transform.position = new Vector3(cam.transform.position.x, transform.position.y, transform.position.z);
			
			isZoomingIn = false;
			isZoomingOut = true;
		
			iTween.Stop(this.gameObject);
			iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.1f));
			iTween.MoveTo(this.gameObject, iTween.Hash("x", startPos.x, "easeType", "linear", "time", 0.1f));
		}
		
	}
	
	/// <summary>
	/// This snaps to the zoomed-out state without a tween. Because isZoomingOut is set, a following
	/// zoomOut call does nothing until zoomIn runs.
	/// </summary>
	public void setNormalState() {
        SetLayerRecursively(this.gameObject, 22);
        this.gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        this.gameObject.transform.position = startPos;
        
        isZoomingIn = false;
		isZoomingOut = true;
	}
	
	public void setZoomedState() {
		SetLayerRecursively(this.gameObject, 14);
		this.gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
		this.gameObject.transform.position = new Vector3(0, transform.position.y, transform.position.z);
		
		isZoomingIn = true;
		isZoomingOut = false;
	}
	
	public void updateView (){
		
		this.gameObject.SetActive(true);
		
		charactersForSaleBox.SetActive(true);
		
		charactersForSaleBox.GetComponent<CharactersForSaleBox>().showCharacter(id);
		
		switch (itemID) {
			
			case "character4":
				balanceTargetPerc = Mathf.Min(1.0f, (float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE) / (float)GlobalData.linmanUnlockTime);
				break;
			
			case "character2":
				balanceTargetPerc = Mathf.Min(1.0f, (float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE) / (float)GlobalData.shaoleeUnlockTime);
				break;
				
			case "character6":
				balanceTargetPerc = Mathf.Min(1.0f, (float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE) / (float)GlobalData.shaowuUnlockTime);
				break;
			
			case "character5":
				balanceTargetPerc = Mathf.Min(1.0f, (float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE) / (float)GlobalData.shaulinautUnlockTime);
				break;
				
			case "character3":
				balanceTargetPerc = Mathf.Min(1.0f, (float)SaveGameManager.getValue(SaveGameManager.HIGHSCORE) / (float)GlobalData.supershaolinUnlockTime);
				break;
			
		}
		
		// An item unlocks through its own saved flag, the all-characters flag, or a highscore at
		// or above its unlock time. For example, a highscore of 75 against an unlock time of 60
		// gives min(1, 1.25) = 1, which unlocks it; 30 gives 0.5, which keeps it locked.
		if(SaveGameManager.getValue(itemID) == 1 || SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 1 || balanceTargetPerc == 1.0f){
				
			setUnlockedState();
			
		} else {
			
			setLockedState();
		}
	}
	
	private void setLockedState (){
		unlocked = false;
		charactersForSaleBox.GetComponent<CharactersForSaleBox>().setLocked();
	}
	
	private void setUnlockedState (){
		unlocked = true;
		charactersForSaleBox.GetComponent<CharactersForSaleBox>().setUnlocked();
	}
	
	
	private void select ()
	{
		GA.API.Design.NewEvent("Shop:Select" + trackingID);
		
		// The id is saved as the selected character, every panel is redrawn, and the in-game
		// animation switches to that character.
		SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER, id);
		
		manager.GetComponent<ShopPanelManager>().updateViews();
		GameObject.Find("shaolin/monkGfx/monkAnimation").GetComponent<ShaolinAnimation>().setCharacter(id);
	}
}
