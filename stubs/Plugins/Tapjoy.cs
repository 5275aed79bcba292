// Stands in for the Tapjoy offer-wall plugin: connecting only prints that it connected.
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity {
	public static class TapjoyPlugin {
		public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags) {
			Host.Print("ad", "offer wall connected");
		}
	}
}
