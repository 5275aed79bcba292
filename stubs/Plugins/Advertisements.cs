// Stands in for the video-ad service (Unity Ads). No ad is fetched: once initialized every
// placement is ready, Show prints "ad: PLACEMENT" and the ad reports Finished on a later frame.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;
		public static bool allowPrecache;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get { return initialized; } }

		public static void Initialize(string appId, bool testMode) { initialized = true; }

		public static bool isReady(string zoneId) { return initialized; }

		public static void Show(string zoneId, ShowOptions options) {
			Host.Print("ad", zoneId);
			Host.later(() => { if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished); });
		}
	}
}
