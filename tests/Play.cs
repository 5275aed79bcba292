using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays as a person would: presses the side away from the monk's lean and jumps with two fingers
/// when a kicker comes close.
/// </summary>
public static class Play {
	static readonly HashSet<string> kickers = new HashSet<string> { "bees", "bird", "dove", "superman", "satellite", "lightning", "gift", "iceshard", "asteroid", "laser", "banana", "snowball" };

	/// <summary>Plays for the given time; the fingers are lifted at the end.</summary>
	public static void balance(float seconds, bool jump = true) {
		int frames = (int)System.Math.Round(seconds * 30);
		for (int i = 0; i < frames; i++) {
			float tilt = App.tilt;
			Vector2 side = new Vector2(tilt > 0 ? Screen.width * 0.75f : Screen.width * 0.25f, Screen.height / 2f);
			bool press = Mathf.Abs(tilt) > 0.5f;
			if (jump && kickerNear()) Host.SetTouches(side, new Vector2(Screen.width / 2f, Screen.height * 0.8f));
			else if (press) Host.SetTouches(side);
			else Host.SetTouches();
			Host.Step();
		}
		Host.SetTouches();
	}

	static bool kickerNear() {
		float x = App.monk.transform.position.x;
		foreach (GameObject go in Host.ActiveObjects()) {
			if (go.transform.parent == null && kickers.Contains(go.name)) {
				float d = go.transform.position.x - x;
				if (d > -1.8f && d < 1.8f && go.transform.position.x != 0) return true;
			}
		}
		return false;
	}

	/// <summary>Lets him lean until he falls, and waits for the game-over screen.</summary>
	public static void fall() {
		Host.SetTouches();
		for (int i = 0; i < 30 * 20 && !App.active("gameOverScreen/stageContinue_btn"); i++) Host.Step();
	}
}
