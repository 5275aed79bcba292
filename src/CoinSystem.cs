/*
 * Keeps the player's coin balance in PlayerPrefs and earns coins through rewarded Unity Ads
 * videos. showRewardAd stamps the current time and plays the ad. Its result callback credits
 * coinsPerVideo and raises CoinSystemEvent with the amount as text, and getSecondsSinceLastAd
 * reads the stamp back.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class CoinSystem {
	
	public delegate void CoinSystemEventHandler(StringEvent e); // delegate
  	public event CoinSystemEventHandler CoinSystemEvent; // event
	
	private static CoinSystem instance;
	
	private string adId = "YOUR_UNITY_ADS_GAME_ID";
	private string adPlacementID = "rewardedVideoZone";
	
	private int coinsPerVideo = 40;
	
	private CoinSystem(){
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize (adId, false);
		}
	}
	
	public static CoinSystem getInstance(){
    	if (instance == null) {
     		instance = new CoinSystem ();
   		}
    	return instance;
  	}
	
	public void init(){
		if(instance == null){
			instance = new CoinSystem(); 
		}
	}
	
	public bool isAdReady(){
		if(!Advertisement.isInitialized){
			Debug.LogWarning("Unity Ads not initialized!");
		}
		
		return (Advertisement.isInitialized && Advertisement.isReady(adPlacementID));
	}
	
	public void setCoinsCount(int count){
		PlayerPrefs.SetInt("CounSystem_coinCount", count);
	}
	
	public int getCoinsCount(){
		return PlayerPrefs.GetInt("CounSystem_coinCount");
	}
	
	public int getCoinsPerVideo(){
		return coinsPerVideo;
	}
	
	/// <summary>
	/// The stamp is written by DateTime.Now.ToString and parsed here on the same device; a clock
	/// set back gives 0, and "none", which CoinGift's constructor writes, gives -1.
	/// </summary>
	public int getSecondsSinceLastAd(){
		if(PlayerPrefs.GetString("timeLastRewardAd") != "none"){			
			System.DateTime startTime = System.DateTime.Parse(PlayerPrefs.GetString("timeLastRewardAd"));
			
			System.TimeSpan currTimeSpan = System.DateTime.Now - startTime;
			
			int totalSecondsPassed = Mathf.FloorToInt((float)currTimeSpan.TotalSeconds);
			int remainSeconds =  Mathf.Max(totalSecondsPassed, 0);
			
			return remainSeconds;
		}
		
		return -1;
	}

	public void showRewardAd(){
		PlayerPrefs.SetString("timeLastRewardAd", System.DateTime.Now.ToString());
		
		Advertisement.Show(adPlacementID, new ShowOptions {
			pause = true,
			resultCallback = result => {
				// A Finished or a Failed result credits coins; a Skipped result gives nothing.
				if(result == ShowResult.Finished || result == ShowResult.Failed) {
					videoAdFinished();
				}
			}
		});
	}
	
	private void videoAdFinished(){
		//gib preis
		setCoinsCount(getCoinsCount() + coinsPerVideo);
			

		if(CoinSystemEvent != null){
			StringEvent e = new StringEvent();
			// Listeners receive the credited amount as a string, "40" by default.
			e.message = "" + coinsPerVideo;
			CoinSystemEvent(e);
		}
	}
}
