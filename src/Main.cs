/*
 * Boot entry: sets up the globals and singletons in order, keeps the Amazon IAP object alive
 * across scenes, then loads the Game scene.
 */
using UnityEngine;

public class Main : MonoBehaviour {
		
	void Start() {
		
		GlobalData.init();
		CoinSystem.getInstance().init();
		AdManager.getInstance().loadAdMobInterstitial();
		PushReminder.getInstance().requestPermissions();
		CoinGift.getInstance().init();
		
		if(GlobalData.isAmazonStore) {
			DontDestroyOnLoad(GameObject.Find("AmazonIAPManager"));
		}
		
		Application.LoadLevel("Game");
	}
	
}
