using UnityEngine;

/// <summary>
/// Start-screen slot button that swaps to a wider background and text once the coin count needs
/// four or more digits.
/// </summary>
public class SlotMachineStartButton : MonoBehaviour {

	public GameObject backgroundStd;
	public GameObject backgroundExpanded;
	public DynamicText text;
	public DynamicText text_expanded;
	public CallbackButton callbackButton;

	// Use this for initialization
	void Start () {
		backgroundStd.SetActive(false);
		backgroundExpanded.SetActive(false);
	}
	
	/// <summary>
	/// Returns the renderer of whichever background is active. Before the first Update both are
	/// inactive, so this returns the expanded one.
	/// </summary>
	public SpriteRenderer getSpriteRenderer(){
		if(backgroundStd.activeSelf){
			return backgroundStd.GetComponent<SpriteRenderer>();
		}
		return backgroundExpanded.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		//Here we simply need toe change the size of the button, depending on the current coins we have
		//the antialia used here is the FilterMode.Point, so we only need a texture change not re-scaling
		if(CoinSystem.getInstance().getCoinsCount() > 999){
			backgroundStd.SetActive(false);
			backgroundExpanded.SetActive(true);
			callbackButton.setSpriteRenderer(backgroundExpanded.GetComponent<SpriteRenderer>());

			text.gameObject.SetActive(false);
			text_expanded.gameObject.SetActive(true);
			text_expanded.textSB.Length = 0;
			text_expanded.textSB.Append(CoinSystem.getInstance().getCoinsCount().ToString());
			text_expanded.FinishedTextSB();
		}else{
			backgroundStd.SetActive(true);
			backgroundExpanded.SetActive(false);
			callbackButton.setSpriteRenderer(backgroundStd.GetComponent<SpriteRenderer>());
			
			text.gameObject.SetActive(true);
			text_expanded.gameObject.SetActive(false);
			text.textSB.Length = 0;
			text.textSB.Append(CoinSystem.getInstance().getCoinsCount().ToString());
			text.FinishedTextSB();
		}
	}
}
