/*
 * Checks the character shop: swiping between panels, choosing a character to play, buying through
 * the app store, and removing ads. openShop taps the shop button on a played session. The
 * read-only properties show where the swipe camera sits and which headline is shown. swipe drags
 * one finger sideways in five equal steps, then waits 1.5 seconds before the test reads the panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
	static void openShop() {
		App.startPlayed();
		App.tap("shop_btn");
		App.wait(0.2f);
	}

	static float swipeX { get { return App.find("CharacterSwipeCamera").transform.position.x; } }

	/// <summary>
	/// Panels are 2.5 units apart along x. A camera x of 5.1, for example, gives 2.04, which rounds
	/// to panel 2.
	/// </summary>
	static int panel { get { return (int)System.Math.Round(swipeX / 2.5f); } }

	static string headline { get { return App.get<DynamicText>("characterSection/headline").text; } }

	static void swipe(float pixels) {
		Vector2 p = new Vector2(512, 300);
		Host.SetTouches(p);
		Host.Step();
		// Each frame moves the finger a fifth of the distance, so -150 moves it 30 pixels left per
		// frame.
		for (int i = 1; i <= 5; i++) { Host.SetTouches(p + new Vector2(pixels * i / 5, 0)); Host.Step(); }
		Host.SetTouches();
		App.wait(1.5f);
	}

	[Fact]
	public void swipingMovesFromPanelToPanelWithinTheFirstAndLast() {
		openShop();
		Assert.False(App.active("StartScreen"));
		// All 32 shop items are active once the shop is open.
		Assert.Equal(32, Host.ActiveObjects().Count(o => o.GetComponent<ShopItem>() != null));
		Assert.Equal(0f, swipeX);
		Assert.Equal("Shaolin", headline);
		// The centred panel is scaled to 2.5. Once panel 2 is centred, panel 0 shrinks to 1.5.
		Assert.Equal(2.5f, App.find("shopPanel(Clone)_0").transform.localScale.x);
		swipe(-150);
		Assert.Equal(1, panel);
		Assert.Equal("She Lin", headline);
		Assert.True(App.active("btn_buy"));
		Assert.False(App.active("characterBar"));
		swipe(-150);
		Assert.Equal(2, panel);
		Assert.Equal("Shao Lee", headline);
		Assert.Equal("BALANCE FOR 30 SECONDS", App.get<DynamicText>("characterBar/label_balance_for").text);
		Assert.Equal(1f, App.get<EasySprite_Clip>("characterBar/panel_bar_full")._ClipRight);
		App.wait(0.5f);
		Assert.Equal(2.5f, App.find("shopPanel(Clone)_2").transform.localScale.x, 2);
		Assert.Equal(1.5f, App.find("shopPanel(Clone)_0").transform.localScale.x, 2);
		// A 600-pixel swipe to the right stops at panel 0 and goes no further.
		swipe(600);
		Assert.Equal(0f, swipeX, 2);
		Assert.Equal("Shaolin", headline);
		Assert.True(App.active("btn_play"));
	}

	[Fact]
	public void playSavesTheSelectedCharacterAndStartsARunWithIt() {
		// The setup delegate sets preferences before the game starts: the tutorial is done and
		// character1 is owned.
		App.start(false, p => { PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1); PlayerPrefs.SetInt("character1", 1); });
		App.tap("shop_btn");
		App.wait(0.2f);
		swipe(-150);
		Assert.Equal("She Lin", headline);
		App.tap("btn_play");
		// The saved index counts from 0 and the sprite names count from 1, so selection 1 shows
		// character2_std.
		Assert.Equal(1, App.save(SaveGameManager.SELECTED_CHARACTER));
		Assert.True(App.active("monkAnimation/character2_std"));
		Assert.False(App.active("Shop"));
		App.wait(3.5f);
		Assert.True(GameCore.instance.gameRunning);
	}

	[Fact]
	public void buyingIsRefusedUnpaidAndGrantedWhenTheStoreWasPaid() {
		openShop();
		swipe(-150);
		swipe(-150);
		Assert.Equal("Shao Lee", headline);
		App.tap("btn_buy");
		// Without payment the store refuses, character2 stays 0 and the buy button remains.
		Assert.True(App.printed("store: purchase character2: refused, not paid"));
		App.wait(0.5f);
		Assert.Equal(0, App.save("character2"));
		Assert.True(App.active("btn_buy"));
		Assert.False(App.active("label_purchase_successful"));
		// Once the store is marked paid, a tap sets the payment manager waiting for the store's
		// answer. Within 0.5 seconds the purchase is granted.
		AppStore.MarkPaid(PaymentManager.SHAO_LEE);
		App.tap("btn_buy");
		Assert.True(App.get<PaymentManager>("PaymentManager").isWaitingForAppStoreResponse);
		App.wait(0.5f);
		Assert.Equal(1, App.save("character2"));
		Assert.True(App.active("label_purchase_successful"));
		Assert.True(App.active("btn_play"));
		Assert.False(App.active("btn_buy"));
	}

	[Fact]
	public void removeAdsPaidHidesItsButtonForGoodAndCloseReturnsToTheTitle() {
		openShop();
		App.tap("btn_remove_ads");
		App.wait(0.5f);
		// An unpaid tap leaves ads active.
		Assert.Equal(0, App.save(SaveGameManager.ADS_DEACTIVATED));
		AppStore.MarkPaid(PaymentManager.REMOVE_ADS);
		App.tap("btn_remove_ads");
		App.wait(1.5f);
		Assert.Equal(1, App.save(SaveGameManager.ADS_DEACTIVATED));
		// After paying, the button loses its collider and fades to alpha 0. When the shop opens
		// again the button is no longer active.
		Assert.False(App.get<BoxCollider2D>("btn_remove_ads").enabled);
		Assert.Equal(0f, App.get<SpriteRenderer>("btn_remove_ads").color.a, 2);
		App.tap("close_btn");
		Assert.True(App.get<BoxCollider2D>("play_btn").enabled);
		App.tap("shop_btn");
		App.wait(0.2f);
		Assert.False(App.active("btn_remove_ads"));
	}
}
