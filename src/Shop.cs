/*
 * Runs the shop screen: it opens over the start screen, shows the character panels and the
 * remove-ads button, and sends purchases through the PaymentManager. Awake and Start set up the
 * screen and leave it hidden until init is called. Calling init runs showMainSelection, which
 * wires the buttons and then opens the character section. The PaymentManager is looked up by name
 * on each use. Every entry point that touches it returns early while isWaitingForAppStoreResponse
 * is true. Response handlers attach to PaymentEvent before each store request and detach again
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Shop : MonoBehaviour {

	public GameObject characterSection;
	public GameObject purchaseSuccessfullLabel;
	public GameObject startScreenGO;
	public ShopPanelManager characterPanelManager;
	
	/// <summary>
	/// Awake assigns this, so it holds the last Shop that woke and is null before any Awake has
	/// run.
	/// </summary>
	public static Shop instance;
	
	private GameObject shopBgr;
	
	private GameObject mainCloseButton;
	private GameObject mainRemoveAdsButton;
	private GameObject mainRestoreButton;
	
	private StartScreen startScreen;
	
	private void Awake ()
	{
		instance = this;
		
		// WaitForSeconds in hidePurchaseSuccessfullLabel counts scaled time. If the time scale
		// were left at 0, the label would never shrink away.
		Time.timeScale = 1;

		purchaseSuccessfullLabel.SetActive(false);
		// GameObject.Find only returns active objects, so shop_bgr must be active in the scene
		// when Awake runs. After it is hidden here, only this cached reference can reach it.
		shopBgr = GameObject.Find("shop_bgr");
		shopBgr.SetActive(false);
		
		startScreen = startScreenGO.GetComponent<StartScreen>();
	}
	
	/// <summary>
	/// Start runs after every Awake. It builds the panels once, then hides them and this object, so
	/// the shop stays invisible until init activates it.
	/// </summary>
	private void Start ()
	{
		characterPanelManager.initCharacterPanels();
		
		characterPanelManager.disablePanels();
		
		characterSection.SetActive(false);
		
		this.gameObject.SetActive(false);
	}
	
	public void init(){

		this.gameObject.SetActive(true);
		shopBgr.SetActive(true);
		
		showMainSelection();
	}
	
	/// <summary>
	/// While a store request is pending, this returns before anything is wired, and the shop opens
	/// without its buttons set up.
	/// </summary>
	private void showMainSelection ()
	{
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		characterSection.SetActive(false);
		characterPanelManager.disablePanels();
		
		// The paths depend on this object's name, and the buttons must be active for Find to see
		// them.
		mainCloseButton = GameObject.Find(this.name + "/close_btn");
		mainRemoveAdsButton = GameObject.Find(this.name + "/btn_remove_ads");
		
		mainCloseButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(closeShop), string.Empty);
		mainCloseButton.transform.ScreenPlacement(ScreenPosition.UpperLeft);
		// The button is snapped to the upper-left screen corner, moved 1.06 right, and pinned at y
		// 4.35.
		mainCloseButton.transform.position = new Vector3(mainCloseButton.transform.position.x + 1.06f, 4.35f, mainCloseButton.transform.position.z);
		
		mainRestoreButton = GameObject.Find(this.name + "/btn_restore");
		
		if(mainRestoreButton){
			
			mainRestoreButton.SetActive(false);
		}
		
		// A stored value of 1 hides the button and stops its tweens. Any other value places it in
		// the lower-right corner, moves it 2.52 left to y -4.33, and binds it to removeAds.
		if (SaveGameManager.getValue(SaveGameManager.ADS_DEACTIVATED) == 1) {
			
			if(mainRemoveAdsButton){
			    
				iTween.Stop(mainRemoveAdsButton);
				mainRemoveAdsButton.GetComponent<CallbackButton>().disable();
				mainRemoveAdsButton.SetActive(false);
			}
			
		} else {
			
			mainRemoveAdsButton.transform.ScreenPlacement(ScreenPosition.LowerRight);
			mainRemoveAdsButton.transform.position = new Vector3(mainRemoveAdsButton.transform.position.x - 2.52f, -4.33f, mainRemoveAdsButton.transform.position.z);
			mainRemoveAdsButton.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(removeAds), string.Empty);
		}
		
		showCharactersSection();
	}
	
	private void removeAds (){
		
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		GA.API.Design.NewEvent("Shop:PurchaseRemoveAds");
		
		// The handler is attached before buyProduct, so it is already listening when the response
		// event fires.
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent += purchaseRespons;
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().buyProduct(PaymentManager.REMOVE_ADS);
	}

	private void purchaseRespons (PaymentManager manager, StringEvent e){
		
		// The handler detaches first, so each request is answered once. On success the button is
		// disabled and faded to 0 over one second.
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent -= purchaseRespons;
		
		if (e.message == "purchaseSuccess") {
			
			mainRemoveAdsButton.GetComponent<CallbackButton>().disable();
			mainRemoveAdsButton.FadeTo(0f, 1.0f, 0.0f);
			
		} else if (e.message == "purchaseFailed") {
			
		}
	}
	
	private void restorePurchases ()
	{	
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		// restoreResponse is not removed in its own body. It stays attached until closeShop,
		// hideShopAndPrepareForPlay or showCharactersSection detaches it.
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent += restoreResponse;
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().restore();
	}
	
	/// <summary>
	/// This ignores the event message. It reads the saved ads flag again and refreshes every panel,
	/// so restored characters show as unlocked.
	/// </summary>
	private void restoreResponse (PaymentManager manager, StringEvent e){
		
		if (SaveGameManager.getValue(SaveGameManager.ADS_DEACTIVATED) == 1) {
			
			if(mainRemoveAdsButton){
			    
				mainRemoveAdsButton.GetComponent<CallbackButton>().disable();
				mainRemoveAdsButton.FadeTo(0f, 1.0f, 0.0f);
			}
		}	

		characterPanelManager.updateViews();
	}

	public void closeShop ()
	{
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent -= restoreResponse;
		
		characterSection.SetActive(false);
		this.gameObject.SetActive(false);
		
		startScreen.showStartScreen();
	}
	
	/// <summary>
	/// Same as closeShop, except the start screen is deactivated instead of shown.
	/// </summary>
	public void hideShopAndPrepareForPlay ()
	{
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent -= restoreResponse;
		
		characterSection.SetActive(false);
		this.gameObject.SetActive(false);
		
		startScreen.deactivateStartScreen();
	}
	
	private void showCharactersSection ()
	{

		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		characterPanelManager.enablePanels();
		
		GameObject.Find("PaymentManager").GetComponent<PaymentManager>().PaymentEvent -= restoreResponse;
		GA.API.Design.NewEvent("Shop:CharacterSection");
		characterSection.SetActive (true);
	}
	
	public void showPurchaseSuccessfullLabel (){
		
		purchaseSuccessfullLabel.SetActive(true);
		purchaseSuccessfullLabel.transform.localScale = new Vector3(0, 0, 1);
		// The label grows from scale 0 to 1 in 0.5 s with an overshoot. The coroutine starts its
		// shrink at 1.5 s, and the shrink ends at about 2 s. The label stays active at zero scale.
		purchaseSuccessfullLabel.ScaleTo(new Vector3(1.0f, 1.0f), 0.5f, 0.0f, EaseType.easeOutBack);
		
		StartCoroutine(hidePurchaseSuccessfullLabel());
	}
	
	IEnumerator hidePurchaseSuccessfullLabel (){
		
		yield return new WaitForSeconds(1.5f);
		
		purchaseSuccessfullLabel.ScaleTo(new Vector3(0, 0), 0.5f, 0.0f, EaseType.easeInBack);
	}
	
}
