/*
 * Keeps one persistent object that submits scores and shows leaderboards through either Amazon's
 * AGS client or Google Play, chosen by GlobalData.isAmazonStore. On Amazon, Awake initializes the
 * client unless the static IsInited flag is already set. Otherwise it registers Google Play
 * listeners and connects. reportScore routes by the same flag, while showLeaderBoard uses Google
 * Play only. Most callbacks are empty hooks.
 */
using UnityEngine;

public class LeaderboardManager : BaseIOSFeaturePreview {
	
	public static string HICHSCOREBOARD_ID = "YOUR_LEADERBOARD_ID";
	
	void Awake() {
		
		// Gives the object a fixed name, and DontDestroyOnLoad keeps it alive across scene loads.
		name = "LeaderboardManager";
		DontDestroyOnLoad(gameObject);
		
		if(GlobalData.isAmazonStore) {
			
			if(!IsInited) {
				
				IsInited = true;
	        	
				AGSClient.ServiceReadyEvent += serviceReadyHandler;
				AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
				AGSClient.Init(true, false, false);
			}
			
		}
		else {
			
			SA_Singleton<GooglePlayConnection>.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
			SA_Singleton<GooglePlayConnection>.instance.addEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
			SA_Singleton<GooglePlayConnection>.instance.addEventListener(GooglePlayConnection.CONNECTION_RESULT_RECEIVED, OnConnectionResult);
			
			SA_Singleton<GooglePlayManager>.instance.addEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);
			SA_Singleton<GooglePlayManager>.instance.addEventListener(GooglePlayManager.SCORE_REQUEST_RECEIVED, OnScoreUpdated);
			
			// If already connected, the handler runs right away instead of waiting for
			// PLAYER_CONNECTED.
			if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				OnPlayerConnected();
				
			}
			else {
				SA_Singleton<GooglePlayConnection>.instance.connect();
			}
		}
	}
	
	void OnDestroy() {
		
		//removing native events
		if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener(GooglePlayConnection.CONNECTION_RESULT_RECEIVED, OnConnectionResult);
		}
		
		
		if(!SA_Singleton<GooglePlayManager>.IsDestroyed) {
			SA_Singleton<GooglePlayManager>.instance.removeEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);	
		}
		
	}
	
	
	public void reportScore(long score, string leaderBoardId) {
		
		if(GlobalData.isAmazonStore) {
			
			Debug.Log ("REPORT SCORE: " + AGSClient.IsServiceReady());
			
			AGSLeaderboardsClient.SubmitScoreCompleted += OnSubmitScoreCompleted;
			AGSLeaderboardsClient.SubmitScore(leaderBoardId, score, 0);
			
		}
		else {
			
			SA_Singleton<GooglePlayManager>.instance.submitScoreById(leaderBoardId, score);
			
		}
	}
	
	public void showLeaderBoard(string leaderBoardId) {
		// When not connected, this call only starts a connection. The board is not shown, and the
		// call has to be made again.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById(leaderBoardId);
		}
		else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	private void OnSubmitScoreCompleted(AGSSubmitScoreResponse response) {
		if (response.IsError()) {
   			Debug.Log("SUBMIT ERROR: " + response.error);
  		} 
  		else {	
			Debug.Log("SUBMIT SUCCESS");
		}
	}
	
	private void OnScoreSubmited(CEvent e) {
	}
	
	private void OnScoreUpdated() {
	}
	
	private void OnPlayerDisconnected() {		
	}
	
	private void OnPlayerConnected() {		
	}
	
	private void OnConnectionResult(CEvent e) {
		
		GooglePlayConnectionResult result = e.data as GooglePlayConnectionResult;
		Debug.Log (result.code.ToString ());
	}
	
	private void OnAccsLoaded(){}
	private void OnToeknLoaded(){}
    
	/// <summary>
	/// The flag is static, so it is shared by every instance. serviceNotReadyHandler clears it so a
	/// later Awake can call Init again.
	/// </summary>
	private static bool IsInited = false;
    private void  serviceNotReadyHandler(string error)
	{
		IsInited = false;
	}
	
	private void serviceReadyHandler()
	{
		
	}

}
