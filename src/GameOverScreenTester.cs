/*
 * Initialises the coin, ad, push and gift systems, then sets up the game-over screen and plays its
 * new-highscore sequence.
 */
using UnityEngine;

public class GameOverScreenTester : MonoBehaviour
{
	public GameOverScreen gos;

	private void Start()
	{
		CoinSystem.getInstance().init();
		AdManager.getInstance().loadAdMobInterstitial();
		PushReminder.getInstance().requestPermissions();
		CoinGift.getInstance().checkForGift();
		this.gos.init();
		this.gos.showHighscore();
	}
}
