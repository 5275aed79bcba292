/*
 * Tracks a timed coin gift across app sessions, keeping its amount, start time, wait length and
 * received count in PlayerPrefs. scheduleGift starts a countdown and books a matching reminder
 * through PushReminder. getRemainingSeconds measures that countdown against the saved start time,
 * and receiveGift ends it and credits the coins through CoinSystem. The shared object comes from
 * getInstance, whose first call runs the constructor that seeds or reloads the saved state.
 */
using UnityEngine;

public class CoinGift {

	private static CoinGift instance;
	/// <summary>
	/// Mirrors the "secondsToWait" preference so that getRemainingSeconds need not read it on each
	/// call.
	/// </summary>
	public static int secondsToWait = 0;
	public static int secondsUntilNextLife;
	
	private System.TimeSpan currTimeSpan;
	
	
	private bool countdownStarted;
	
	private CoinGift(){
		// This runs on the first getInstance call of every session, so the last reward-ad time is
		// forgotten each session and CoinSystem.getSecondsSinceLastAd returns -1 until another ad
		// is shown.
		PlayerPrefs.SetString("timeLastRewardAd", "none");
		
		// GetInt gives 0 for a missing key, so this branch runs only on the very first launch;
		// "firstTimer" makes the first 100-coin gift available at once.
		if(PlayerPrefs.GetInt("coinGiftFirstTimer") == 0){
			PlayerPrefs.SetInt("coinGiftFirstTimer", 1);
			PlayerPrefs.SetString("giftCountdownStartTime", "firstTimer");
			PlayerPrefs.SetInt("nextGiftAmountCoins", 100);
			PlayerPrefs.SetInt("receivedGiftsCount", 0);
			
			PlayerPrefs.SetInt("secondsToWait", 0);
			
			PlayerPrefs.SetString("timeLastRewardAd", "none");
			
			countdownStarted = false;
		}else{
			secondsToWait = PlayerPrefs.GetInt("secondsToWait");	
		}
	}
	
	public static CoinGift getInstance(){
		if (instance == null) {
        	instance = new CoinGift ();
      	}
		return instance;
	}
	
	public void init(){
		
	}
	
	public void checkForGift(){
		
	}
	
	public int getReceivedGiftsCount(){
		return PlayerPrefs.GetInt("receivedGiftsCount");
	}
	
	public void scheduleGift(int amountCoins, int timeInSeconds, string text){
		Debug.Log("scheduleGift: " + timeInSeconds + "Seconds");
	
		PlayerPrefs.SetInt("nextGiftAmountCoins", amountCoins);
		secondsToWait = timeInSeconds;
		 
		PushReminder.getInstance().sheduleNotification(timeInSeconds, text);
		PlayerPrefs.SetString("giftCountdownStartTime", System.DateTime.Now.ToString());
		 
		PlayerPrefs.SetInt("secondsToWait", timeInSeconds);
		 
		countdownStarted = true;
	}
	
	public int receiveGift(){
		Debug.Log("receiveGift: " + PlayerPrefs.GetInt("nextGiftAmountCoins") + "Coins");
		
		countdownStarted = false;
		PlayerPrefs.SetString("giftCountdownStartTime", "none");
		
		PlayerPrefs.SetInt("receivedGiftsCount", PlayerPrefs.GetInt("receivedGiftsCount") + 1);
		
		CoinSystem.getInstance().setCoinsCount(CoinSystem.getInstance().getCoinsCount() + PlayerPrefs.GetInt("nextGiftAmountCoins"));
		
		return PlayerPrefs.GetInt("nextGiftAmountCoins");
	}
	
	public int getRemainingSeconds(){
		if(PlayerPrefs.GetString("giftCountdownStartTime") == "none"){
			return -1;
		}
		
		if(PlayerPrefs.GetString("giftCountdownStartTime") == "firstTimer"){
			return 0;
		}
		
		System.DateTime startTime = System.DateTime.Parse(PlayerPrefs.GetString("giftCountdownStartTime"));
		
		currTimeSpan = System.DateTime.Now - startTime;
		
		int totalSecondsPassed = Mathf.FloorToInt((float)currTimeSpan.TotalSeconds);
		
		// With 3600 seconds to wait and 600.7 seconds passed, flooring gives 600 and the result is
		// 3000; once the time is past due the result stays 0, and -1 means no countdown has
		// started since the last gift was taken.
		int remainSeconds = secondsToWait - totalSecondsPassed;
		
		return Mathf.Max(0, remainSeconds);
	}
	
	public void update(){
		
	}
}
