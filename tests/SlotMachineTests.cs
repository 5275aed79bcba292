/*
 * Checks the slot machine, opened from the title and from the game-over screen. A spin costs 100
 * coins and can start with a tap or a lever drag. spinToTheEnd steps up to 180 frames, stopping
 * once the reels stop, then asserts that they have. The prize is read from SlotCharacterHolder
 * before the reels stop.
 */
using UnityEngine;
using Xunit;

public class SlotMachineTests {
	static void spinToTheEnd() {
		for (int i = 0; i < 6 * 30 && GameObject.Find("SlotMachine").GetComponent<SlotMachine>().isSlotSpinning(); i++) Host.Step();
		Assert.False(App.get<SlotMachine>("SlotMachine").isSlotSpinning());
	}

	[Fact]
	public void aSpinWinsACharacterTheLeverSpinsTooAndWithoutCoinsNothingIsTaken() {
		App.start(false, p => { PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1); PlayerPrefs.SetInt("CounSystem_coinCount", 250); });
		App.tap("slotMachineButton");
		Assert.False(App.get<BoxCollider2D>("play_btn").enabled);
		Assert.Equal("250", App.get<DynamicText>("SlotMachine/coinText").text);
		App.tap("touchArea");
		Assert.True(App.printed("sound: slot_insert_coin"));
		// 250 coins minus the 100-coin stake leaves 150.
		Assert.Equal(150, CoinSystem.getInstance().getCoinsCount());
		int prize = SlotCharacterHolder.wonCharacterId;
		Assert.NotEqual(0, prize);
		App.clearLines();
		App.tap("touchArea");
		// A second tap while the reels spin inserts no further coin.
		Assert.False(App.printed("sound: slot_insert_coin"));
		spinToTheEnd();
		Assert.True(App.printed("sound: reel_spin"));
		Assert.True(App.printed("sound: slot_stop"));
		// The saved character IDs swap 3 and 4 against the prize. Prize 3, for example, saves and
		// selects character4 and shows character5_std. Prize 1 saves character1 and shows
		// character2_std.
		int id = prize == 3 ? 4 : prize == 4 ? 3 : prize;
		Assert.Equal(1, App.save("character" + id));
		Assert.Equal(id, App.save(SaveGameManager.SELECTED_CHARACTER));
		Assert.True(App.active("monkAnimation/character" + (id + 1) + "_std"));
		// The unlock label indexes the names by the prize itself, not by the swapped ID.
		Assert.Equal(GlobalData.characterNames[prize] + "\nUNLOCKED", App.get<DynamicText>("SlotMachine/unlockOverlay/label").text);
		// A new prize is drawn once the win is paid out.
		Assert.NotEqual(prize, SlotCharacterHolder.wonCharacterId);
		App.wait(3.6f);

		// The lever is dragged down from world y 1.2 to -0.4 at x 4.5 in five steps. That spin
		// takes 100 of the 150 coins.
		Vector2 start = App.screenOf(new Vector3(4.5f, 1.2f, 0)), end = App.screenOf(new Vector3(4.5f, -0.4f, 0));
		Host.SetTouches(start);
		Host.Step();
		for (int i = 1; i <= 5; i++) { Host.SetTouches(start + (end - start) * (i / 5f)); Host.Step(); }
		Host.SetTouches();
		App.wait(0.1f);
		Assert.Equal(50, CoinSystem.getInstance().getCoinsCount());
		spinToTheEnd();
		App.wait(3.6f);

		App.clearLines();
		App.tap("touchArea");
		// With only 50 coins left, a tap plays the losing sound and takes nothing.
		Assert.True(App.printed("sound: slot_loose"));
		Assert.Equal(50, CoinSystem.getInstance().getCoinsCount());
		App.tap("SlotMachine/back_btn");
		Assert.False(App.active("SlotMachine"));
		Assert.True(App.get<BoxCollider2D>("play_btn").enabled);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void openedFromTheGameOverScreenItReturnsThere() {
		App.start(false, p => { PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1); PlayerPrefs.SetInt("CounSystem_coinCount", 100); });
		App.tap("play_btn");
		App.wait(3.5f);
		Play.fall();
		App.wait(2.6f);
		// Opened from the game-over screen, the machine disables continue and hides the score.
		// Pressing back restores both.
		App.tap("winActive_btn");
		Assert.True(App.active("SlotMachine"));
		Assert.False(App.get<BoxCollider2D>("stageContinue_btn").enabled);
		Assert.False(App.active("GameUI/remixScore1"));
		App.tap("SlotMachine/back_btn");
		Assert.False(App.active("SlotMachine"));
		Assert.True(App.get<BoxCollider2D>("stageContinue_btn").enabled);
		Assert.True(App.active("GameUI/remixScore1"));
	}
}
