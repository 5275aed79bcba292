using UnityEngine;

using UnityEngine.Advertisements;

/// <summary>
/// Singleton for the interstitial shown before a start every fourth lost game. It goes through the
/// same video-ad service as CoinSystem, with a placement of its own.
/// </summary>
public class AdManager {
	
	private static AdManager instance;
	
	private string adPlacementID = "interstitialZone";
	
	private bool isLoaded;
	
	private AdManager(){}
	
	public static AdManager getInstance(){
		if (instance == null) {
			instance = new AdManager ();
		}
		return instance;
	}
	
	public void loadAdMobInterstitial(){
		isLoaded = true;
	}
	
	public bool isReady(){
		return isLoaded && Advertisement.isInitialized && Advertisement.isReady(adPlacementID);
	}
	
	/// <summary>
	/// GameCore freezes time after this call; when the ad closes the stage is started through
	/// startAfterAd and the next ad is loaded.
	/// </summary>
	public void showAdMobInterstitialAd(){
		isLoaded = false;
		Advertisement.Show(adPlacementID, new ShowOptions {
			pause = true,
			resultCallback = result => {
				loadAdMobInterstitial();
				GameCore.instance.startAfterAd();
			}
		});
	}
}
