/*
 * Checks that a fresh start from Boot ends in the Game scene with the platform values set, sound,
 * ads and leaderboard reporting in, every title button clickable, soundOff_btn not found and
 * character0 owned in the save.
 */
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void bootRunsMainAndShowsTheTitleWithItsButtons() {
		App.start();
		Assert.Equal("Game", Host.loadedScene);
		Assert.True(GlobalData.deviceIsTabelt);
		Assert.Equal(GlobalData.APP_LINK_PLAYSTORE, GlobalData.APP_LINK_ANDROID);
		Assert.True(App.printed("sound: game1"));
		Assert.True(App.printed("ad: offer wall connected"));
		Assert.True(App.printed("leaderboard: signed in"));
		foreach (string b in new[] { "play_btn", "rate_btn", "soundOn_btn", "share_btn", "leaderboard_button", "shop_btn", "promo_btn/banner_bots", "slotMachineButton" }) {
			Assert.True(App.get<BoxCollider2D>(b).enabled, b);
		}
		Assert.False(App.active("soundOff_btn"));
		Assert.Equal(1, App.save("character0"));
		Assert.True(AdManager.getInstance().isReady());
	}
}
