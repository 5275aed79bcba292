/*
 * Checks the title screen: the sound setting holds across a reload, the title buttons print their
 * links, share text and leaderboard actions, and a button clicks only when the press begins and
 * ends on it.
 */
using UnityEngine;
using Xunit;

public class TitleTests {
	[Fact]
	public void soundOffMutesEverythingAndHoldsAcrossAReload() {
		App.startPlayed();
		// Tapping the sound-on button turns sound off and swaps in the sound-off button.
		App.tap("soundOn_btn");
		Assert.True(App.active("soundOff_btn"));
		Assert.False(App.active("soundOn_btn"));
		App.clearLines();
		App.tap("play_btn");
		App.wait(3.5f);
		Assert.False(App.printed("sound: go"));
		App.tap("pause_btn");
		App.tap("home_btn");
		// Going home reloads the title with sound still off, and the offer wall isn't connected
		// again.
		App.wait(0.2f);
		Assert.True(App.active("soundOff_btn"));
		MasterAudio.PlaySound("probe");
		Assert.False(App.printed("sound: probe"), "still muted");
		Assert.False(App.printed("ad: offer wall connected"), "the reload does not connect again");
		App.tap("soundOff_btn");
		Assert.True(App.active("soundOn_btn"));
		// Turning sound back on plays the game1 music.
		Assert.True(App.printed("sound: game1"));
	}

	[Fact]
	public void theTitleSwaysTheMonkAndOpensLinksSharesAndTheLeaderboard() {
		// With 1000 coins the slot machine button opens expanded and shows the count.
		App.start(false, p => { PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1); PlayerPrefs.SetInt("CounSystem_coinCount", 1000); });
		Assert.NotEqual(0f, App.tilt);
		Assert.True(App.active("slotMachineButton/backgroundExpanded"));
		Assert.Equal("1000", App.get<DynamicText>("slotMachineButton/coinTextExpanded").text);
		App.tap("rate_btn");
		Assert.True(App.printed("url: " + GlobalData.STORE_DEEPLINK_PLAY));
		App.tap("promo_btn/banner_bots");
		Assert.True(App.printed("url: " + GlobalData.PROMO_LINK_PLAY));
		App.tap("share_btn");
		// The printed share line writes each newline as a literal "\n" and adds the store link
		// after the text.
		Assert.True(App.printed("share: " + GlobalData.APP_SHARE_TEXT.Replace("\n", "\\n") + GlobalData.APP_LINK_PLAYSTORE + " [with picture]"));
		App.tap("leaderboard_button");
		Assert.True(App.printed("leaderboard: showing " + LeaderboardManager.HICHSCOREBOARD_ID + ", best 0"));
		// While disconnected, the leaderboard button signs in instead of showing the board.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		App.clearLines();
		App.tap("leaderboard_button");
		Assert.True(App.printed("leaderboard: signed in"));
		Assert.False(App.printed("leaderboard: showing " + LeaderboardManager.HICHSCOREBOARD_ID + ", best 0"));
		App.tap("play_btn");
		// On the title the monk sways, and once play is tapped his tilt is 0.
		Assert.Equal(0f, App.tilt);
	}

	[Fact]
	public void aPressThatDoesNotBeginOnAButtonDoesNotClickIt() {
		App.startPlayed();
		Vector2 play = App.screenOf(App.find("play_btn").transform.position);
		Vector2 empty = new Vector2(128, 460);
		Vector2 shop = App.screenOf(App.find("shop_btn").transform.position);
		// The first press leaves play_btn remembered; the next two begin off it and end on it.
		foreach (Vector2[] press in new[] { new[] { play, empty }, new[] { empty, play }, new[] { shop, play } }) {
			Host.SetTouches(press[0]);
			App.wait(0.1f);
			Host.SetTouches(press[1]);
			App.wait(0.1f);
			Host.SetTouches();
			App.wait(0.1f);
			// The play button's collider stays on, which shows no click happened.
			Assert.True(App.get<BoxCollider2D>("play_btn").enabled, "no click from " + press[0] + " to " + press[1]);
		}
		App.tap("play_btn");
		Assert.False(App.get<BoxCollider2D>("play_btn").enabled);
	}
}
