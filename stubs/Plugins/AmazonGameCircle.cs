// Stands in for Amazon's game service (sign-in and leaderboards), used only in the Amazon build.
using System;
using UnityEngine;

public class AGSSubmitScoreResponse {
	public string error = string.Empty;
	public bool IsError() { return !string.IsNullOrEmpty(error); }
}

public static class AGSClient {
	static bool ready;
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) {
		ready = true;
		// The service is always ready a frame later and ServiceNotReadyEvent is never raised in
		// this stub, unlike GameCircle, where starting the service can fail.
		Host.later(() => { if (ServiceReadyEvent != null) ServiceReadyEvent(); });
	}

	public static bool IsServiceReady() { return ready; }

	public static void ShowSignInPage() { Host.Print("leaderboard", "sign-in page"); }
}

public static class AGSLeaderboardsClient {
	public static event Action<AGSSubmitScoreResponse> SubmitScoreCompleted;

	public static void ShowLeaderboardsOverlay() { Host.Print("leaderboard", "showing leaderboards"); }

	public static void SubmitScore(string leaderboardId, long score, int context) {
		Host.Print("leaderboard", "submitted " + score + " to " + leaderboardId);
		Host.later(() => { if (SubmitScoreCompleted != null) SubmitScoreCompleted(new AGSSubmitScoreResponse()); });
	}
}
