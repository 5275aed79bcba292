/*
 * Holds app-wide static settings: store links, share text, unlock thresholds, character names and
 * screen-derived values. init() finishes the setup once, picking the Android store link from
 * isAmazonStore, measuring the screen diagonal, capping the frame rate and classifying platform
 * and device size. isAmazonStore must be set before init() runs, because the link is copied only
 * once. scaleRatio is not set by init(); the static initializer fills it the first time the class
 * is used.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GlobalData {
	
	public static bool isAmazonStore = false;
	/// <summary>
	/// Set only on the Android path of init(); on iOS both device flags keep their default of
	/// false.
	/// </summary>
	public static bool deviceIsTabelt;
	public static bool deviceIsPhone;
	/// <summary>
	/// init() treats any platform other than the iPhone player as Android, and that includes the
	/// editor.
	/// </summary>
	public static bool platformIsIOS;
	public static bool platformIsAndroid;
	
	public static string APP_LINK_IOS = "http://appstore.com/endlessbalance";
	/// <summary>
	/// Empty until init() copies in either the Amazon link or the Play link.
	/// </summary>
	public static string APP_LINK_ANDROID = "";
	public static string APP_LINK_PLAYSTORE = "http://play.google.com/store/apps/details?id=com.brilaro.endless.balance";
	public static string APP_LINK_AMAZON = "http://www.amazon.com/gp/mas/dl/android?p=com.brilaro.endless.balance";
	public static string STORE_DEEPLINK_PLAY = "market://details?id=com.brilaro.endless.balance";
	public static string STORE_DEEPLINK_AMAZON = "amzn://apps/android?p=com.brilaro.endless.balance";
	public static string PROMO_LINK_IOS = "http://appstore.com/balanceoftheshaolin";
	public static string PROMO_LINK_PLAY = "market://details?id=com.brilaro.balance.of.the.shaolin";
	public static string PROMO_LINK_AMAZON = "amzn://apps/android?p=com.brilaro.balance.of.the.shaolin";
	
	public static string APP_SHARE_TEXT = "\"Endless Balance\"\nHow long can you endure? $TAPM\n";
	public static string APP_SHARE_MAIL_SUBJECT = "Endless Balance";
	
	private static bool isInitialized = false;
	
	public static string SHARE_TEXT_PART1 = "I balanced for ";
	public static string SHARE_TEXT_PART2 = " seconds. How long can you endure? $TAPM";
	public static string APP_NAME_FOR_SHARING = "Endless Balance";
	
	public static int shaoleeUnlockTime = 30;
	public static int supershaolinUnlockTime = 60;
	public static int linmanUnlockTime = 90;
	public static int shaulinautUnlockTime = 200;
	public static int shaowuUnlockTime = 120;
	
	public static float originScreenWidth = 1024;
	public static float originScreenHeight = 768;
	/// <summary>
	/// Current screen size over the 1024x768 reference, using float division, so a 2048x1536 screen
	/// gives (2, 2). It is computed once, when the class is first used, and later resolution
	/// changes don't update it.
	/// </summary>
	public static Vector2 scaleRatio = new Vector2(Screen.width / originScreenWidth, Screen.height / originScreenHeight);
	
	/// <summary>
	/// Screen diagonal in inches, filled in by init().
	/// </summary>
	public static float screenSizeInch; 
	
	/// <summary>
	/// 32 display names in a fixed order.
	/// </summary>
	public static List<string> characterNames = new List<string> { 
																"Shaolin",
																"She Lin",
																"Shao Lee",
																"Lin Man",
																"Super Shaolin",
																"Shaulinaut",
																"Shao Wu",
																"Yo shau mitsu",
																"Napolin",
																"Shaoyu",
																"Marry Shaolins",
																"Cheerlin",
																"Shaordon Gecko",
																"Shaoden",
																"Shaogun",
																"Draculin",
																"Ninja",
																"Snake Charmer",
																"Tony Shaontana",
																"Lindy",
																"Rushaon",
																"Shao Beard",
																"Wolverlin",
																"WereShao",
																"Shaongus Young",
																"Lushaudor",
																"Linberjack",
																"Shaombie",
																"Shaolien",
																"Geishao",
																"Lin Shao",
																"Sir Shao"
															};
															
	public static void init() {
		
		// The guard turns repeat calls into no-ops, so the link, frame rate and device flags are
		// set only once.
		if(isInitialized) return;
		isInitialized = true;
		
		if(isAmazonStore) {
			APP_LINK_ANDROID = APP_LINK_AMAZON;
		}
		else {
			APP_LINK_ANDROID = APP_LINK_PLAYSTORE;
		}
		#pragma warning disable 0618
		// Pixel diagonal divided by dots per inch: 1080x1920 at 480 dpi gives sqrt(4852800) ≈
		// 2203, and 2203 / 480 ≈ 4.6 inches. If dpi reads 0, the float division gives infinity.
		screenSizeInch = Mathf.Sqrt(Screen.width*Screen.width + Screen.height*Screen.height)/Screen.dpi;
		
		Application.targetFrameRate = 30;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			platformIsIOS = true;
			platformIsAndroid = false;
		}
		else {
			platformIsIOS = false;
			platformIsAndroid = true;
		}
		
		if(platformIsIOS) {
		}
		else  {
			// Six inches is the cutoff, so the 4.6-inch example above counts as a phone and an
			// infinite size counts as a tablet.
			if(screenSizeInch >= 6) {
				deviceIsTabelt = true;
				deviceIsPhone = false;
			}
			else {
				deviceIsTabelt = false;
				deviceIsPhone = true;
			}
		}
	}
}
