/*
 * Singleton that passes reminder requests to the Android notification manager, always with the
 * title "Endless Balance" and the given text and delay in seconds.
 */
using UnityEngine;

public class PushReminder {

	private static PushReminder instance;

	private PushReminder(){}
	
	public static PushReminder getInstance(){
    	if (instance == null) {
     		instance = new PushReminder ();
   		}
    	return instance;
  	}
	
	public void requestPermissions(){}
	
	public void sheduleNotification (int timeInSeconds, string text){
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("Endless Balance", text, timeInSeconds);
	}
	
	void OnNotificationScheduleResult(ISN_Result res) {}
}
