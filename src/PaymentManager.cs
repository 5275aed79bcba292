using UnityEngine;

/// <summary>
/// In-app purchases through the app store. A product's ID is the save key it unlocks, so the
/// mapping lives in one place. Kept across scene loads under a fixed name.
/// </summary>
public class PaymentManager : MonoBehaviour {
	
	public delegate void PaymentEventHandler(PaymentManager manager, StringEvent e);
	public event PaymentEventHandler PaymentEvent;
	
	public static string REMOVE_ADS = SaveGameManager.ADS_DEACTIVATED;
	public static string ALL_CHARACTERS = SaveGameManager.ALL_CHARACTERS;
	public static string SHAO_LEE = "character2";
	public static string SUPER_SHAOLIN = "character3";
	public static string LIN_MAN = "character4";
	public static string SHAULINAUT = "character5";
	public static string SHAOWU = "character6";
	public static string YO_SHAU_MITSU = "character7";
	public static string NAPOLIN = "character8";
	public static string SHAOYU = "character9";
	public static string MARRY_SHAOLINS = "character10";
	public static string CHEERLIN = "character11";
	public static string SHAORDON_GECKO = "character12";
	public static string SHAODEN = "character13";
	public static string SHAOGUN = "character14";
	public static string DRACULIN = "character15";
	public static string NINJA = "character16";
	public static string SNAKE_CHARMER = "character17";
	public static string TONY_SHAONTANA = "character18";
	public static string LINDY = "character19";
	public static string RUSHAON = "character20";
	public static string SHAO_BEARD = "character21";
	public static string WOLVERLIN = "character22";
	public static string WERESHAO = "character23";
	public static string SHAONGUS_YOUNG = "character24";
	public static string LUSHAUDOR = "character25";
	public static string LINBERJACK = "character26";
	public static string SHAOMBIE = "character27";
	public static string SHAOLIEN = "character28";
	public static string GEISHAO = "character29";
	public static string LIN_SHAO = "character30";
	public static string SIR_SHAO = "character31";
	
	/// <summary>
	/// True from a request until the store has answered it.
	/// </summary>
	public bool isWaitingForAppStoreResponse;
	
	void Awake() {
		name = "PaymentManager";
		DontDestroyOnLoad(gameObject);
	}
	
	public void buyProduct(string productId) {
		isWaitingForAppStoreResponse = true;
		AppStore.Purchase(productId, paid => {
			isWaitingForAppStoreResponse = false;
			if(paid) {
				SaveGameManager.updateValue(productId, 1);
				Shop.instance.showPurchaseSuccessfullLabel();
				sendEvent("purchaseSuccess");
			} else {
				sendEvent("purchaseFailed");
			}
		});
	}
	
	/// <summary>
	/// Saves every product the store reports as bought, then raises the event once.
	/// </summary>
	public void restore() {
		isWaitingForAppStoreResponse = true;
		AppStore.Restore(products => {
			isWaitingForAppStoreResponse = false;
			foreach(string productId in products) {
				SaveGameManager.updateValue(productId, 1);
			}
			sendEvent("restoreFinished");
		});
	}
	
	private void sendEvent(string message) {
		if(PaymentEvent != null) {
			StringEvent e = new StringEvent();
			e.message = message;
			PaymentEvent(this, e);
		}
	}
}
