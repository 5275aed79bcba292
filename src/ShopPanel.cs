/*
 * Builds one shop panel per character and the plain data record that describes it. init caches the
 * PaymentManager, renames the object by id, finds its child parts by path and draws them. Each
 * Update compares the swipe camera's position with the panel's position, and the panel grows while
 * centred. updateView hides every part, then shows either the locked layout (a progress bar or a
 * price with a buy button) or the unlocked layout (select, or selected). buy maps itemID to a
 * store product. A successful purchase redraws every panel through the ShopPanelManager.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {
	
	public string headline;
	public string price;
	
	public int id;
	
	public string itemID;
	
	public GameObject manager;
	
	public string trackingID;
	
	private GameObject panelBgrStd;
	private GameObject panelBgrUnlocked;
	
	private GameObject panelBorderSelected;
	private GameObject panel_bar_full;
	private GameObject panel_bar_bgr;
	
	private GameObject btn_select;
	private GameObject btn_selected;
	private GameObject btn_buy;
	private GameObject btn_buy_single_char;
	
	private GameObject label_balance_for;
	private GameObject label_price_099;
	private GameObject label_price_299;
	private GameObject label_price_999;
	
	private GameObject charactersForSaleBox;
	
	private DynamicText dText;
	
	private GameObject cam;
	private bool isZoomingIn;
	private bool isZoomingOut;
	
	private float balanceTargetPerc;
	
	private PaymentManager paymentManager;
	
	/// <summary>
	/// This keeps its last value between calls, and it is null before the first mapped buy.
	/// </summary>
	private string productToBuyID;
	
	private bool isStarted;
	
	void Start ()
    {
		cam = GameObject.Find("CharacterSwipeCamera");
	}

	public void init ()
	{
		// The rename must come before initGameObjects, because every child path is built from
		// this.name.
		paymentManager = GameObject.Find("PaymentManager").GetComponent<PaymentManager>();
		this.name = this.name + "_" + id;
		
		initGameObjects();
		updateView();
		
		// isStarted is set after the first updateView. When that updateView activates the object,
		// OnEnable does not start a second, nested redraw.
		isStarted = true;
		isZoomingIn = false;
		isZoomingOut = false;
	}
	
	void OnEnable (){
		if(isStarted){
			updateView();
		}
	}
	
	void Update ()
	{
		// The panel zooms in while the camera's local x is within 0.1 of its own. For example,
		// with the panel at 4.0, a camera at 3.95 zooms it in and a camera at 3.85 zooms it out.
		// The flags make each change start only once.
		if(cam.transform.localPosition.x > transform.localPosition.x - 0.1f && cam.transform.localPosition.x < transform.localPosition.x + 0.1f){
			
			if(isZoomingIn == false){
				
				zoomIn();
			}
			
		} else {
			
			if(isZoomingOut == false){
				
				zoomOut();
			}
		}
	}
	
	public void zoomIn (){
		
		isZoomingIn = true;
		isZoomingOut = false;

		// Stopping the running tween first means a reversal mid-way scales from the current size
		// over a fresh 0.5 s.
		iTween.Stop(this.gameObject);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 2f, "y", 2f, "easeType", "linear", "time", 0.5));
	}
	
	public void zoomOut (){
		
		isZoomingIn = false;
		isZoomingOut = true;
		
		iTween.Stop(this.gameObject);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
	}
	
	public void updateView (){
		
		// Every part is hidden first, so only the parts of the chosen state end up visible after a
		// redraw.
		hideGameObjects();
		
		this.gameObject.SetActive(true);
		
		dText.gameObject.SetActive(true);
		dText.SetText(headline);
		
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
		
		// This uses the same unlock rule as ShopItem: the item's saved flag, the all-characters
		// flag, or a full balance fraction.
		if(SaveGameManager.getValue(itemID) == 1 || SaveGameManager.getValue(SaveGameManager.ALL_CHARACTERS) == 1 || balanceTargetPerc == 1.0f){
				
			setUnlockedState();
			
		} else {
			
			setLockedState();
		}
	}
	
	private void setLockedState (){
		panelBgrStd.SetActive(true);
		
		// An empty price marks a character unlocked by play. It gets a balance label, a progress
		// bar and the single-character buy button. A priced character gets the normal buy button
		// and one price label.
		if(price == string.Empty){
				
			switch (itemID) {
				
				case "character4":
					label_balance_for.SetActive(true);
					// Setting the length to 0 clears the text buffer, so the new label does not
					// append to the old one.
					label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
					label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR " + GlobalData.linmanUnlockTime + " SECONDS");
					label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
					
					panel_bar_full.SetActive(true);
					panel_bar_bgr.SetActive(true);
					// The bar's right clip is set to the missing fraction. For example, a balance
					// fraction of 0.25 gives 0.75.
					panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1 - balanceTargetPerc;
					break;
				
				case "character2":
					label_balance_for.SetActive(true);
					label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
					label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR " + GlobalData.shaoleeUnlockTime + " SECONDS");
					label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
					
					panel_bar_full.SetActive(true);
					panel_bar_bgr.SetActive(true);
					panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1 - balanceTargetPerc;
					break;
					
				case "character6":
					label_balance_for.SetActive(true);
					label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
					label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR " + GlobalData.shaowuUnlockTime + " SECONDS");
					label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
					
					panel_bar_full.SetActive(true);
					panel_bar_bgr.SetActive(true);
					panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1 - balanceTargetPerc;
					break;
				
				case "character5":
					label_balance_for.SetActive(true);
					label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
					label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR " + GlobalData.shaulinautUnlockTime + " SECONDS");
					label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
					
					panel_bar_full.SetActive(true);
					panel_bar_bgr.SetActive(true);
					panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1 - balanceTargetPerc;
					break;
				
				case "character3":
					label_balance_for.SetActive(true);
					label_balance_for.GetComponent<DynamicText>().textSB.Length = 0;
					label_balance_for.GetComponent<DynamicText>().textSB.Append("BALANCE FOR " + GlobalData.supershaolinUnlockTime + " SECONDS");
					label_balance_for.GetComponent<DynamicText>().FinishedTextSB();
					
					panel_bar_full.SetActive(true);
					panel_bar_bgr.SetActive(true);
					panel_bar_full.GetComponent<EasySprite_Clip>()._ClipRight = 1 - balanceTargetPerc;
					break;
			}
			
			btn_buy_single_char.SetActive(true);
			// The callback string joins the renamed object and the id, so "panel_3" with id 3
			// gives "panel_33".
			btn_buy_single_char.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(buy), this.name + id);
			btn_buy_single_char.GetComponent<CallbackButton>().setCamera(manager.GetComponent<ShopPanelManager>().swipeCamera.gameObject);
			
		} else {
			
			btn_buy.SetActive(true);
			btn_buy.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(buy), this.name + id);
			btn_buy.GetComponent<CallbackButton>().setCamera(manager.GetComponent<ShopPanelManager>().swipeCamera.gameObject);
			
			// Only "099", "299" and "999" show a label. Any other non-empty price shows the buy
			// button with no price.
			switch (price) {
			
				case "099":
					label_price_099.SetActive(true);
					break;
				
				case "299":
					label_price_299.SetActive(true);
					break;
				
				case "999":
					label_price_999.SetActive(true);
					break;
			}
		}
	}
	
	private void setUnlockedState (){
			panelBgrUnlocked.SetActive(true);
			
			// The panel of the currently selected character shows a frame and an inert selected
			// button. Every other unlocked panel gets a working select button.
			if(SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER) == id){
				panelBorderSelected.SetActive(true);
				btn_selected.SetActive(true);
			} else {
			
				btn_select.SetActive(true);
				btn_select.GetComponent<CallbackButton>().init(new CallbackButton.CallbackDelegate(select), this.name + id);
                btn_select.GetComponent<CallbackButton>().setCamera(manager.GetComponent<ShopPanelManager>().swipeCamera.gameObject);
			}
	}
	
	private void buy ()
	{
		if (GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) {
			return;
		}
		
		GA.API.Design.NewEvent("Shop:Purchase" + trackingID);
		
		// Each itemID maps to one PaymentManager product constant. An itemID not listed here
		// leaves productToBuyID as it was from the previous call.
		switch (itemID) {

            case "character4":
                productToBuyID = PaymentManager.LIN_MAN;
                break;

            case "character2":
                productToBuyID = PaymentManager.SHAO_LEE;
                break;

            case "character6":
                productToBuyID = PaymentManager.SHAOWU;
                break;

            case "character5":
                productToBuyID = PaymentManager.SHAULINAUT;
                break;
				
			 case "character3":
                productToBuyID = PaymentManager.SUPER_SHAOLIN;
                break;
				
			  case "character7":
                productToBuyID = PaymentManager.YO_SHAU_MITSU;
                break;

            case "character8":
                productToBuyID = PaymentManager.NAPOLIN;
                break;

            case "character9":
                productToBuyID = PaymentManager.SHAOYU;
                break;

            case "character10":
                productToBuyID = PaymentManager.MARRY_SHAOLINS;
                break;
				
			 case "character11":
                productToBuyID = PaymentManager.CHEERLIN;
                break;

            case "character12":
                productToBuyID = PaymentManager.SHAORDON_GECKO;
                break;

            case "character13":
                productToBuyID = PaymentManager.SHAODEN;
                break;
				
			 case "character14":
                productToBuyID = PaymentManager.SHAOGUN;
                break;

            case "character15":
                productToBuyID = PaymentManager.DRACULIN;
                break;

            case "character16":
                productToBuyID = PaymentManager.NINJA;
                break;
				
				case "character17":
                productToBuyID = PaymentManager.SNAKE_CHARMER;
                break;

            case "character18":
                productToBuyID = PaymentManager.TONY_SHAONTANA;
                break;

            case "character19":
                productToBuyID = PaymentManager.LINDY;
                break;
				
			  case "character20":
                productToBuyID = PaymentManager.RUSHAON;
                break;

            case "character21":
                productToBuyID = PaymentManager.SHAO_BEARD;
                break;

            case "character22":
                productToBuyID = PaymentManager.WOLVERLIN;
                break;
				
			 case "character23":
                productToBuyID = PaymentManager.WERESHAO;
                break;

            case "character24":
                productToBuyID = PaymentManager.SHAONGUS_YOUNG;
                break;

            case "character25":
                productToBuyID = PaymentManager.LUSHAUDOR;
                break;
				
				case "character26":
                productToBuyID = PaymentManager.LINBERJACK;
                break;

            case "character27":
                productToBuyID = PaymentManager.SHAOMBIE;
                break;

            case "character28":
                productToBuyID = PaymentManager.SHAOLIEN;
                break;
				
				case "character29":
                productToBuyID = PaymentManager.GEISHAO;
                break;

            case "character30":
                productToBuyID = PaymentManager.LIN_SHAO;
                break;

            case "character31":
                productToBuyID = PaymentManager.SIR_SHAO;
                break;

            case "allCharacters":
                productToBuyID = PaymentManager.ALL_CHARACTERS;
                break;
		}
		
		// The handler is attached before buyProduct, so it is already listening when the response
		// event fires.
		paymentManager.PaymentEvent += purchaseRespons;
		paymentManager.buyProduct (productToBuyID);
	}
	
	private void purchaseRespons (PaymentManager paymentManager, StringEvent e){
		
		// This is the event's sender, which shadows the cached field. The handler detaches from it
		// so that each request is answered once.
		paymentManager.PaymentEvent -= purchaseRespons;
		
		if (e.message == "purchaseSuccess") {
			
			// Success redraws every panel, not just this one, so a purchase that unlocks several
			// characters, such as the all-characters pack, updates them all.
			manager.GetComponent<ShopPanelManager>().updateViews();
			
		} else if (e.message == "purchaseFailed") {
			
		}
	}
	
	private void select ()
	{
		GA.API.Design.NewEvent("Shop:Select" + trackingID);
		
		SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER, id);
        
		manager.GetComponent<ShopPanelManager>().updateViews();
		GameObject.Find("shaolin/monkGfx/monkAnimation").GetComponent<ShaolinAnimation>().setCharacter(id);
	}
	
	/// <summary>
	/// Find only sees active objects, so every child must be active when this runs. The method ends
	/// by hiding them all.
	/// </summary>
	private void initGameObjects ()
	{
		panelBgrStd = GameObject.Find(this.name + "/panel_bgr");
		panelBgrUnlocked = GameObject.Find(this.name + "/panel_bgr_unlocked");
		panelBorderSelected = GameObject.Find(this.name + "/panel_frame_selected");
		
		dText = GameObject.Find(this.name + "/headline").GetComponent<DynamicText>();
		
		panel_bar_full = GameObject.Find(this.name + "/panel_bar_full");
		panel_bar_bgr = GameObject.Find(this.name + "/panel_bar_bgr");
		
		btn_select = GameObject.Find(this.name + "/btn_select");
		btn_selected = GameObject.Find(this.name + "/btn_selected");
		btn_buy = GameObject.Find(this.name + "/btn_buy");
		btn_buy_single_char = GameObject.Find(this.name + "/btn_buy_single_char");
		
		label_balance_for = GameObject.Find(this.name + "/label_balance_for");

		label_price_099 = GameObject.Find(this.name + "/label_price_$0.99");
		label_price_299 = GameObject.Find(this.name + "/label_price_$2.99");
		label_price_999 = GameObject.Find(this.name + "/label_price_$9.99");
		
		charactersForSaleBox = GameObject.Find(this.name + "/charactersForSale");

		hideGameObjects();
	}
	
	private void hideGameObjects ()
	{	
		// An empty cache triggers the lookups, so updateView works even if init has not found the
		// parts yet.
		if(panelBgrStd == null){
			initGameObjects();
		}
		
		panelBgrStd.SetActive(false);
		panelBgrUnlocked.SetActive(false);
		panelBorderSelected.SetActive(false);
		
		dText.gameObject.SetActive(false);
		
		panel_bar_full.SetActive(false);
		panel_bar_bgr.SetActive(false);
		
		btn_select.SetActive(false);
		btn_selected.SetActive(false);
		btn_buy.SetActive(false);
		btn_buy_single_char.SetActive(false);
		
		charactersForSaleBox.SetActive(false);
		
		label_balance_for.SetActive(false);
		label_price_099.SetActive(false);
		label_price_299.SetActive(false);
		label_price_999.SetActive(false);
	}
}

/// <summary>
/// Holds the five settings a ShopPanel needs, with the same names as the panel's public fields.
/// </summary>
public class ShopPanelData {
	public string headline;
	public string price;
	
	public int id;
	
	public string itemID;
	
	public string trackingID;
	
	public ShopPanelData (string headline, string price, int id, string itemID, string trackingID)
	{
		this.headline = headline;
		this.price = price;
		
		this.id = id;
		
		this.itemID = itemID;
		
		this.trackingID = trackingID;
	}
}
