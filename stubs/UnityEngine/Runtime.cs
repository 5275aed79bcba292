// Stand-in for the game engine (Unity 4 API): application, screen, time, input, saved
// preferences and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = 30;

		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.requestLoad(name); }

		/// <summary>
		/// Unity opens the address in a browser, but this stub only prints it under url.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("url", url); }
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 160;
	}

	public static class Time {
		internal static double now;
		public static float timeScale = 1;
		/// <summary>
		/// Unity gives the measured time of the last frame scaled by timeScale, but here every
		/// frame counts as 1/30 s.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float time { get { return (float)now; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		internal static Touch[] touches = new Touch[0];
		internal static Vector3 mouse;
		internal static bool mouseDown;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Unity also reports buttons 1 and 2, but this stub gives false for any button but 0.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class AndroidJNI {
		/// <summary>There is no Java VM here, so there is nothing to attach to.</summary>
		public static int AttachCurrentThread() { return 0; }
	}

	public static class Debug {
		public static void Log(object message) { Host.Print("log", "" + message); }
		public static void LogWarning(object message) { Host.Print("log", "" + message); }
	}

	/// <summary>
	/// Values kept in a JSON file: the path in GAME_PREFS, else .game-prefs.json in the home folder.
	/// </summary>
	public static class PlayerPrefs {
		internal static string path;
		static Dictionary<string, string> values;

		static Dictionary<string, string> data {
			get {
				if (values == null) {
					if (path == null) {
						path = Environment.GetEnvironmentVariable("GAME_PREFS");
						if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs.json");
					}
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		internal static void reset(string newPath) { path = newPath; values = null; }

		static void set(string key, string value) {
			data[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static void SetInt(string key, int value) { set(key, "i" + value); }
		public static void SetString(string key, string value) { set(key, "s" + value); }
		public static bool HasKey(string key) { return data.ContainsKey(key); }

		public static int GetInt(string key) {
			string v;
			return data.TryGetValue(key, out v) && v.StartsWith("i") ? int.Parse(v.Substring(1)) : 0;
		}

		public static string GetString(string key) {
			string v;
			return data.TryGetValue(key, out v) && v.StartsWith("s") ? v.Substring(1) : string.Empty;
		}
	}
}
