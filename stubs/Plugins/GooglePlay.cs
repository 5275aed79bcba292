// Stands in for the Android native and Google Play games plugins: sign-in succeeds at once, a
// leaderboard keeps its best score, and notifications and shares are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Singletons {
	public static Dictionary<Type, object> items = new Dictionary<Type, object>();
}

public abstract class SA_Singleton<T> where T : class, new() {
	public static T instance {
		get {
			object o;
			if (!Singletons.items.TryGetValue(typeof(T), out o)) Singletons.items[typeof(T)] = o = new T();
			return (T)o;
		}
	}

	public static bool IsDestroyed { get { return false; } }
}

public class CEvent {
	public object data;
	public CEvent(object data) { this.data = data; }
}

/// <summary>Named events with listeners that take the event or nothing.</summary>
public class EventDispatcher<T> : SA_Singleton<T> where T : class, new() {
	Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string eventName, Action listener) { add(eventName, listener); }
	public void addEventListener(string eventName, Action<CEvent> listener) { add(eventName, listener); }
	public void removeEventListener(string eventName, Action listener) { remove(eventName, listener); }
	public void removeEventListener(string eventName, Action<CEvent> listener) { remove(eventName, listener); }

	void add(string eventName, Delegate d) {
		List<Delegate> list;
		if (!listeners.TryGetValue(eventName, out list)) listeners[eventName] = list = new List<Delegate>();
		list.Add(d);
	}

	void remove(string eventName, Delegate d) {
		List<Delegate> list;
		if (listeners.TryGetValue(eventName, out list)) list.Remove(d);
	}

	protected void dispatch(string eventName, object data) {
		List<Delegate> list;
		if (!listeners.TryGetValue(eventName, out list)) return;
		foreach (Delegate d in list.ToArray()) {
			if (d is Action) ((Action)d)(); else ((Action<CEvent>)d)(new CEvent(data));
		}
	}
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult {
	public int code;
}

public class GooglePlayConnection : EventDispatcher<GooglePlayConnection> {
	public const string PLAYER_CONNECTED = "player_connected";
	public const string PLAYER_DISCONNECTED = "player_disconnected";
	public const string CONNECTION_RESULT_RECEIVED = "connection_result_received";

	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect() {
		// Sign-in here succeeds at once: listeners run synchronously inside connect() and the
		// result carries code 0, whereas the plugin connects asynchronously and can fail.
		state = GPConnectionState.STATE_CONNECTED;
		Host.Print("leaderboard", "signed in");
		dispatch(PLAYER_CONNECTED, null);
		dispatch(CONNECTION_RESULT_RECEIVED, new GooglePlayConnectionResult());
	}
}

public class GooglePlayManager : EventDispatcher<GooglePlayManager> {
	public const string SCORE_SUBMITED = "score_submited";
	public const string SCORE_REQUEST_RECEIVED = "score_request_received";

	static Dictionary<string, long> best = new Dictionary<string, long>();

	public void submitScoreById(string leaderboardId, long score) {
		long old;
		best.TryGetValue(leaderboardId, out old);
		best[leaderboardId] = Math.Max(old, score);
		Host.Print("leaderboard", "submitted " + score + " to " + leaderboardId);
		// SCORE_SUBMITED is dispatched synchronously with null data in this stub, so a listener
		// that reads the event's data finds no result, unlike the plugin, which reports one.
		dispatch(SCORE_SUBMITED, null);
	}

	public void showLeaderBoardById(string leaderboardId) {
		long score;
		best.TryGetValue(leaderboardId, out score);
		Host.Print("leaderboard", "showing " + leaderboardId + ", best " + score);
	}
}

/// <summary>The result a scheduled notification reports back.</summary>
public class ISN_Result { }

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	public int ScheduleLocalNotification(string title, string message, int duration) {
		Host.Print("notification", "in " + duration + " s: " + title + ": " + message);
		// Every call returns 1 in this stub and nothing is scheduled, unlike the plugin, which
		// gives each scheduled notification its own id.
		return 1;
	}
}

public static class AndroidSocialGate {
	public static void StartShareIntentWithSubject(string caption, string message, string subject, Texture2D texture, string packageNamePattern = "") {
		Host.Print("share", message + (texture != null ? " [with picture]" : ""));
	}
}

public class AndroidSocialManager : SA_Singleton<AndroidSocialManager> {
	public static string shareImageAppUrl = "share-image-url";

	public void FacebookPost(string text, string url) {
		Host.Print("share", "facebook: " + text + " [picture url: " + url + "]");
	}

	public void TwitterPost(string text, Texture2D texture, int flags) {
		Host.Print("share", "twitter: " + text + (texture != null ? " [with picture]" : ""));
	}
}

/// <summary>The script base that the leaderboard manager extends.</summary>
public class BaseIOSFeaturePreview : MonoBehaviour { }
