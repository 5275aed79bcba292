/*
 * Builds a horizontal row of character shop panels from a fixed data table and tracks which panel
 * the swiping camera is over. initCharacterPanels must run first: it wires the play and buy
 * buttons, fills shopPanelData and creates the matching shopPanels list, and Update, enablePanels
 * and both button handlers index these with currSelectedItemNum. Each frame Update picks the panel
 * within half a spacing of the camera's x, switches the play/buy buttons and the character bar by
 * lock state, and rewrites both headlines. The play handler saves the chosen id and starts a game.
 * The buy handler maps the item to a product constant, listens for one payment response and
 * refreshes the views on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopPanelManager : MonoBehaviour {
	
	public SwipeCamera swipeCamera;
	public GameObject panelPrefab;
	public GameObject btn_play;
	public GameObject btn_buy;
	public DynamicText headline;
	public DynamicText headline2;
	public Shop shop;
	public CharacterBar characterBar;
	
	/// <summary>
	/// Kept in step with shopPanels: entry i is the data panel i was built from, so one index
	/// (currSelectedItemNum) serves both.
	/// </summary>
	private ShopPanelData[] shopPanelData;	
	private List<ShopItem> shopPanels;
	
	/// <summary>
	/// World x spacing between panel centres; panel i is created at x = i * 2.5, and Update's
	/// selection window is ±1.25 around each panel.
	/// </summary>
	private float distanceBetweenItems = 2.5f;
	
	/// <summary>
	/// Index of the panel the camera is over; it is 0 until Update finds another match.
	/// </summary>
	private int currSelectedItemNum;
	
	private PaymentManager paymentManager;
	/// <summary>
	/// Set by buyButtonPressed's switch; an itemID with no matching case leaves the value from the
	/// previous purchase.
	/// </summary>
	private string productToBuyID;

	// Use this for initialization
	void Start () {
		// Cached here for buyProduct and the response subscription; the button handlers look the
		// object up by name again for the waiting check.
		paymentManager = GameObject.Find("PaymentManager").GetComponent<PaymentManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// Counts alongside the foreach so it matches the panel's index in shopPanels and
		// shopPanelData.
		int i = 0;
		foreach(ShopItem shopItem in shopPanels) {
			// Both bounds are strict. Example: with spacing 2.5 and camera x 6.0, panel 2
			// (startPos.x 5.0) matches because 3.75 < 6.0 < 6.25. At exactly 3.75 no panel matches
			// and the previous selection stays.
			if(swipeCamera.transform.localPosition.x > shopItem.startPos.x - distanceBetweenItems/2) {
				if(swipeCamera.transform.localPosition.x < shopItem.startPos.x + distanceBetweenItems/2) {
					// Buttons and bar switch only when the selection moves to a new index, not on
					// every frame the camera stays over the same panel.
					if(currSelectedItemNum != i) {
						// The old selection is shrunk before the index changes; the new one is
						// zoomed in after the loop.
						shopPanels[currSelectedItemNum].zoomOut();
						if(shopPanels[i].isUnlocked()) {
							btn_buy.GetComponent<CallbackButton>().disable();
							btn_buy.SetActive(false);
							btn_play.GetComponent<CallbackButton>().enable();
							btn_play.SetActive(true);
							characterBar.hideBar();
						} else {
							btn_buy.GetComponent<CallbackButton>().enable();
							btn_buy.SetActive(true);
							btn_play.GetComponent<CallbackButton>().disable();
							btn_play.SetActive(false);
							showBar(shopPanelData[i]);
						}
					}
					currSelectedItemNum = i;
				}
			}
			i++;
		}
		
		// Runs every frame for whichever panel is selected, including before the first change.
		shopPanels[currSelectedItemNum].zoomIn();
		
		// Setting Length to 0 empties the StringBuilder in place so the same buffer is refilled
		// each frame before FinishedTextSB is called.
		headline.textSB.Length = 0;
		headline.textSB.Append(shopPanelData[currSelectedItemNum].headline);
		headline.FinishedTextSB();
		
		headline2.textSB.Length = 0;
		headline2.textSB.Append(shopPanelData[currSelectedItemNum].headline);
		headline2.FinishedTextSB();
	}
	
	/// <summary>
	/// Only reached for locked items: the bar shows when CharacterBar reports the item can be
	/// unlocked via time, otherwise it is hidden.
	/// </summary>
	private void showBar(ShopPanelData data) {
		if(characterBar.characterIsUnlockableViaTime(data.itemID)) {
			characterBar.showBar(data.itemID);
		} else {
			characterBar.hideBar();
		}
	}
	
	/// <summary>
	/// Does nothing while a store request is pending, so a game cannot start in the middle of a
	/// purchase.
	/// </summary>
	private void playButtonPressed() {
		if(GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) return;
	
		GA.API.Design.NewEvent("Shop:Select" + shopPanels[currSelectedItemNum].trackingID);
		
		// Order: persist the selected id, apply it to the animation object found by path, hide the
		// shop, then start the game.
		SaveGameManager.updateValue(SaveGameManager.SELECTED_CHARACTER, shopPanels[currSelectedItemNum].id);
		GameObject.Find("shaolin/monkGfx/monkAnimation").GetComponent<ShaolinAnimation>().setCharacter(shopPanels[currSelectedItemNum].id);
		shop.hideShopAndPrepareForPlay();
		GameCore.instance.startNewGame();
	}
		
	private void buyButtonPressed() {
		// Same pending-request guard as the play button, so a second purchase is not sent while
		// one is open.
		if(GameObject.Find("PaymentManager").GetComponent<PaymentManager>().isWaitingForAppStoreResponse) return;
		
		GA.API.Design.NewEvent("Shop:Purchase" + shopPanels[currSelectedItemNum].trackingID);
		
		// Maps the selected panel's itemID to the product constant passed to buyProduct; the
		// labels match the itemID strings built in initCharacterPanels.
		switch (shopPanels[currSelectedItemNum].itemID) {
			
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
		
		// Subscribes before sending the request so the response cannot be missed; purchaseRespons
		// unsubscribes itself, so each purchase adds and removes one subscription.
		paymentManager.PaymentEvent += purchaseRespons;
		paymentManager.buyProduct(productToBuyID);
	}
	
	/// <summary>
	/// One-shot handler: removes itself first so later payment events skip it, then refreshes the
	/// panels only on "purchaseSuccess"; any other message leaves the view as it is.
	/// </summary>
	private void purchaseRespons(PaymentManager paymentManager, StringEvent e) {
		paymentManager.PaymentEvent -= purchaseRespons;
		if(e.message == "purchaseSuccess") {
			updateViews();
		} else if(e.message == "purchaseFailed") {
		}
	}
	
	/// <summary>
	/// Must run before Update, enablePanels or disablePanels, because it is what creates
	/// shopPanels.
	/// </summary>
	public void initCharacterPanels() {
		btn_play.GetComponent<CallbackButton>().init(playButtonPressed);
		btn_buy.GetComponent<CallbackButton>().init(buyButtonPressed);
		
		// Array order, not the id, sets each panel's position and index: 32 entries give indices 0
		// to 31, and the entry with id 6 comes before the one with id 5.
		shopPanelData = new ShopPanelData[] { 
			new ShopPanelData(GlobalData.characterNames[0], "", 0, "character0", "shaolin"),
			new ShopPanelData(GlobalData.characterNames[1], "", 1, "character1", "shelin"),		  
			new ShopPanelData(GlobalData.characterNames[2], "", 2, "character2", "shaolee"),
			new ShopPanelData(GlobalData.characterNames[4], "", 3, "character3", "supershaolin"),
			new ShopPanelData(GlobalData.characterNames[3], "", 4, "character4", "linman"),
			new ShopPanelData(GlobalData.characterNames[6], "", 6, "character6", "shaowu"),
			new ShopPanelData(GlobalData.characterNames[5], "", 5, "character5", "shaulinaut"),
			
			new ShopPanelData(GlobalData.characterNames[7],  "099", 7, "character7", "yoshaumitsu"),
			new ShopPanelData(GlobalData.characterNames[8],  "099", 8, "character8", "napolin"),
			new ShopPanelData(GlobalData.characterNames[9],  "099", 9, "character9", "shaoyu"),
			new ShopPanelData(GlobalData.characterNames[10],  "099", 10, "character10", "marryshaolins"),
			new ShopPanelData(GlobalData.characterNames[11],  "099", 11, "character11", "cheerlin"),
			new ShopPanelData(GlobalData.characterNames[12],  "099", 12, "character12", "shaordongecko"),
			new ShopPanelData(GlobalData.characterNames[13],  "099", 13, "character13", "shaoden"),
			
			new ShopPanelData(GlobalData.characterNames[14],  "099", 14, "character14", "shaogun"),
			new ShopPanelData(GlobalData.characterNames[15],  "099", 15, "character15", "draculin"),
			new ShopPanelData(GlobalData.characterNames[16],  "099", 16, "character16", "ninja"),
			new ShopPanelData(GlobalData.characterNames[17],  "099", 17, "character17", "snakecharmer"),
			new ShopPanelData(GlobalData.characterNames[18],  "099", 18, "character18", "tonyshaontana"),
			new ShopPanelData(GlobalData.characterNames[19],  "099", 19, "character19", "lindy"),
			new ShopPanelData(GlobalData.characterNames[20],  "099", 20, "character20", "rushaon"),
			
			new ShopPanelData(GlobalData.characterNames[21],  "099", 21, "character21", "shaobeard"),
			new ShopPanelData(GlobalData.characterNames[22],  "099", 22, "character22", "wolverlin"),
			new ShopPanelData(GlobalData.characterNames[23],  "099", 23, "character23", "wereshao"),
			new ShopPanelData(GlobalData.characterNames[24],  "099", 24, "character24", "shaongusyoung"),
			new ShopPanelData(GlobalData.characterNames[25],  "099", 25, "character25", "lushaudor"),
			new ShopPanelData(GlobalData.characterNames[26],  "099", 26, "character26", "linberjack"),
			new ShopPanelData(GlobalData.characterNames[27],  "099", 27, "character27", "shaombie"),
			
			new ShopPanelData(GlobalData.characterNames[28],  "099", 28, "character28", "shaolien"),
			new ShopPanelData(GlobalData.characterNames[29],  "099", 29, "character29", "geishao"),
			new ShopPanelData(GlobalData.characterNames[30],  "099", 30, "character30", "linshao"),
			new ShopPanelData(GlobalData.characterNames[31],  "099", 31, "character31", "sirshao"),
		};
				
		shopPanels = new List<ShopItem>();
		
		GameObject panel;
		ShopItem script;
		
		foreach(ShopPanelData panelData in shopPanelData) {
     		// Panel x is its index times the spacing, e.g. index 7 at x 17.5, lining up with the
     		// windows Update tests.
     		panel = (GameObject)Instantiate(panelPrefab, new Vector3(shopPanels.Count * distanceBetweenItems,0,0), Quaternion.Euler(new Vector3(0,0,0)));
     		script = panel.GetComponent<ShopItem>();
     		script.headline = panelData.headline;
     		script.price = panelData.price;
     		script.id = panelData.id;
     		script.itemID = panelData.itemID;
     		script.trackingID = panelData.trackingID;
     		script.manager = gameObject;
     		script.init();
     		// Panels start inactive; enablePanels activates them when the shop is shown.
     		script.gameObject.SetActive(false);
     		script.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
     		shopPanels.Add(script);	
		}
		
		// Camera limits span from the first to the last panel: 32 panels give maxX = 2.5 * 31 =
		// 77.5.
		swipeCamera.minX = 0;
		swipeCamera.maxX = distanceBetweenItems * (shopPanels.Count - 1);
	}
	
	/// <summary>
	/// Shows every panel in its normal state, resets to the play button, zooms the panel of the
	/// saved selected character and moves the camera onto it.
	/// </summary>
	public void enablePanels() {
		foreach(ShopItem shopItem in shopPanels) {
			shopItem.gameObject.SetActive(true);
			shopItem.setNormalState();
		}
		btn_buy.GetComponent<CallbackButton>().disable();
		btn_buy.SetActive(false);
		btn_play.GetComponent<CallbackButton>().enable();
		btn_play.SetActive(true);
		characterBar.hideBar();
		
		// i ends at the matching panel's index; if none matches, the loop runs out and i equals
		// the panel count, e.g. 32, giving x 80.
		int i = 0;
		foreach(ShopItem shopItem in shopPanels) {
			if(shopItem.id == SaveGameManager.getValue(SaveGameManager.SELECTED_CHARACTER)) {
				shopItem.setZoomedState();
				break;
			}
			i++;
		}
		swipeCamera.setPositionX(i * distanceBetweenItems);
	}
	
	public void disablePanels() {
		foreach(ShopItem shopItem in shopPanels) {
			shopItem.gameObject.SetActive(false);
		}
	}
	
	public void updateViews() {
		StartCoroutine(updateViewsWithDelay());
	}
	
	IEnumerator updateViewsWithDelay() {
		// After a 0.1 s wait every panel refreshes, and the buttons switch to play only if the
		// selected panel is now unlocked; a still-locked panel keeps the buy button.
		yield return new WaitForSeconds(0.1f);
		foreach(ShopItem panel in shopPanels) {
			panel.updateView();
		}
		
		if(shopPanels[currSelectedItemNum].isUnlocked()) {
			btn_buy.GetComponent<CallbackButton>().disable();
			btn_buy.SetActive(false);
			btn_play.GetComponent<CallbackButton>().enable();
			btn_play.SetActive(true);
			characterBar.hideBar();
		}
	}
	
	public void disableCharacterButtons(){
	}
	
}
