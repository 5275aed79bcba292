/*
 * Plays whole runs of the game to check how coins are earned and what the game-over screen offers:
 * dropped coins, the timed gift, the rewarded video, the interstitial after repeated losses and
 * the share texts. Each test starts the app through App, taps objects by name and lets simulated
 * time pass with App.wait. It then checks host lines, saved values and on-screen texts.
 */
using System;
using UnityEngine;
using Xunit;

public class CoinTests {
	static void startRun() {
		App.startPlayed();
		App.tap("play_btn");
		App.wait(3.5f);
	}

	/// <summary>Loses the run at once and waits for the extra buttons of the game-over screen.</summary>
	static void lose() {
		Play.fall();
		App.wait(2.6f);
	}

	[Fact]
	public void aCoinDroppedInARunIsCollectedByTheMonk() {
		startRun();
		// Balances for at most 25 × 30 = 750 frames of 1/30 s, 25 s in all, and stops on the first
		// frame after the coin sound is printed.
		for (int i = 0; i < 25 * 30 && !App.printed("sound: coin_collect"); i++) Play.balance(1f / 30);
		App.wait(0.1f);
		int coins = CoinSystem.getInstance().getCoinsCount();
		Assert.InRange(coins, 1, 3);
		Assert.Equal("" + coins, App.get<DynamicText>("GameUI/pause_btn/coinCounter/coinText").text);
		Assert.Equal("" + coins, App.get<DynamicText>("coinCounter/plusTextHolder/plusText").text);
		Assert.Equal(coins, App.save("CounSystem_coinCount"));
	}

	[Fact]
	public void theFirstGiftIsReadyAtOnceAndOpeningItSchedulesTheNext() {
		startRun();
		lose();
		Assert.True(App.active("giftActive_btn"));
		App.tap("giftActive_btn");
		Assert.True(App.printed("sound: coin_multi_drop"));
		Assert.Equal(100, CoinSystem.getInstance().getCoinsCount());
		Assert.True(App.printed("notification: in 180 s: " + GlobalData.APP_NAME_FOR_SHARING + ": Your gift is ready!"));
		App.wait(0.1f);
		Assert.False(App.active("giftActive_btn"));
		// Either value is accepted, so the check does not hinge on how the just-started 180 s
		// countdown is rounded for display.
		Assert.Matches("^0:0[23]$", App.get<DynamicText>("giftButton/giftButtonText").text);
		App.wait(3);
		Assert.True(App.printed("sound: coin_collect"));

		App.start(true);
		// The kept save gets a countdown start 135 s in the past, and the next start reads it. 180
		// − 135 leaves 45 s, and the 43 to 45 range below allows for real time passing during the
		// run.
		PlayerPrefs.SetString("giftCountdownStartTime", DateTime.Now.AddSeconds(-135).ToString());
		App.start(true);
		App.tap("play_btn");
		App.wait(3.5f);
		lose();
		Assert.Matches("^4[345] Sec$", App.get<DynamicText>("giftButton/giftButtonText").text);
		// 181 s back is past the 180 s wait, so the gift is ready, and opening this second one
		// schedules the next after 1800 s.
		PlayerPrefs.SetString("giftCountdownStartTime", DateTime.Now.AddSeconds(-181).ToString());
		App.wait(0.1f);
		App.tap("giftActive_btn");
		Assert.True(App.printed("notification: in 1800 s: " + GlobalData.APP_NAME_FOR_SHARING + ": Your gift is ready!"));
		Assert.InRange(CoinSystem.getInstance().getCoinsCount(), 160, 220);
	}

	[Fact]
	public void aWatchedVideoGivesFortyCoins() {
		startRun();
		lose();
		Assert.Equal(-3.82f, App.find("watchvidButton").transform.position.y, 2);
		App.tap("watchvidButton");
		Assert.True(App.printed("ad: rewardedVideoZone"));
		App.wait(0.1f);
		Assert.Equal(40, CoinSystem.getInstance().getCoinsCount());
		Assert.Equal("40", App.get<DynamicText>("coinCounter/plusTextHolder/plusText").text);
		Assert.Equal(1.7f, App.find("watchvidButton").transform.position.y, 2);
		App.tap("stageContinue_btn");
		App.wait(3.5f);
		lose();
		App.tap("watchvidButton");
		// A second tap in the same app start shows no video: the ad line is still counted once and
		// the coins stay at 40.
		Assert.Equal(1, App.count("ad: rewardedVideoZone"));
		Assert.Equal(40, CoinSystem.getInstance().getCoinsCount());
	}

	static void loseFourTimes() {
		App.tap("play_btn");
		App.wait(3.5f);
		lose();
		for (int i = 0; i < 3; i++) {
			App.tap("stageContinue_btn");
			App.wait(3.5f);
			lose();
		}
		// Clearing before the last continue leaves only lines printed from that tap on, which the
		// interstitial checks rely on.
		App.clearLines();
		App.tap("stageContinue_btn");
	}

	[Fact]
	public void theFourthLossShowsTheInterstitialBeforeTheNextRunUnlessAdsAreRemoved() {
		App.startPlayed();
		loseFourTimes();
		Assert.True(App.printed("ad: interstitialZone"));
		Assert.Equal(0f, Time.timeScale);
		App.wait(0.1f);
		Assert.Equal(1f, Time.timeScale);
		App.wait(3.5f);
		Assert.True(GameCore.instance.gameRunning);
		Assert.Equal(1, App.count("ad: interstitialZone"));

		App.start(false, p => { PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1); PlayerPrefs.SetInt(SaveGameManager.ADS_DEACTIVATED, 1); });
		loseFourTimes();
		App.wait(3.5f);
		Assert.False(App.printed("ad: interstitialZone"));
		Assert.True(GameCore.instance.gameRunning);
	}

	[Fact]
	public void theSharesCarryTheHighScore() {
		startRun();
		Play.balance(3);
		lose();
		int best = App.save(SaveGameManager.HIGHSCORE);
		string text = "I balanced for " + best + " seconds. How long can you endure? $TAPM";
		App.tap("facebook_btn");
		Assert.True(App.printed("share: facebook: " + text + " [picture url: " + AndroidSocialManager.shareImageAppUrl + "]"));
		App.tap("twitter_btn");
		// The "\\n" is a backslash followed by n in the expected text, not a line break.
		Assert.True(App.printed("share: twitter: " + text + "\\n" + GlobalData.APP_LINK_PLAYSTORE + " [with picture]"));
		App.tap("leaderboard_btn");
		Assert.True(App.printed("leaderboard: showing " + LeaderboardManager.HICHSCOREBOARD_ID + ", best " + best));
	}
}
