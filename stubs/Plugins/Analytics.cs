// Stands in for the GameAnalytics plugin: design events are recorded in a list, nothing is sent.
using System.Collections.Generic;

public static class GA {
	public static class API {
		public static class Design {
			public static List<string> events = new List<string>();

			public static void NewEvent(string eventName) { events.Add(eventName); }
		}
	}
}
