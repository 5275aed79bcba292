using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, in this process: every static of the game and the plugins
/// is set back as at a new start, then the player's scenes are built and run.
/// </summary>
public static class App {
	public static string prefs;

	/// <summary>A new app start on a new save, or on the save of the last start when keepSave.</summary>
	public static void start(bool keepSave = false, Action<string> prepareSave = null) {
		reset(keepSave);
		if (prepareSave != null) prepareSave(prefs);
		Scenes.register();
		Host.LoadScene("Boot");
		UnityEngine.Random.seed = 7;
		wait(1);
		Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors));
	}

	/// <summary>A new app start that builds only the given scene.</summary>
	public static void startScene(Action build) {
		reset(false);
		Host.RegisterScene("Test", build);
		Host.LoadScene("Test");
	}

	static void reset(bool keepSave) {
		if (!keepSave || prefs == null) prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
		foreach (Assembly a in new[] { typeof(GameCore).Assembly, typeof(iTween).Assembly }) resetStatics(a);
		Host.Reset(prefs);
		Host.echo = false;
	}

	/// <summary>A save where the tutorial is done.</summary>
	public static void startPlayed() {
		start(false, p => PlayerPrefs.SetInt(SaveGameManager.TUTORIAL_DONE, 1));
	}

	static List<KeyValuePair<FieldInfo, object>> initial;

	/// <summary>Sets every static field back to the value it had when its class was first set up.</summary>
	static void resetStatics(Assembly assembly) {
		if (initial == null) {
			initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly a in new[] { typeof(GameCore).Assembly, typeof(iTween).Assembly }) {
				foreach (Type t in a.GetTypes()) {
					if (t.ContainsGenericParameters) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> p in initial) {
			if (p.Key.DeclaringType.Assembly != assembly) continue;
			IEnumerable e = p.Value as IEnumerable;
			bool empty = e != null && !(p.Value is string) && !e.GetEnumerator().MoveNext();
			p.Key.SetValue(null, empty ? Activator.CreateInstance(p.Value.GetType()) : p.Value);
		}
	}

	public static void run(params string[] commands) { foreach (string c in commands) Commands.run(c); }

	public static void wait(float seconds) { Commands.wait(seconds); }

	public static void tap(string name) {
		Assert.True(GameObject.Find(name) != null, "no active " + name);
		Commands.run("tap " + name);
	}

	public static bool printed(string line) { return Host.lines.Contains(line); }

	public static int count(string line) { return Host.lines.Count(l => l == line); }

	public static void clearLines() { Host.lines.Clear(); }

	public static GameObject find(string name) { return GameObject.Find(name); }

	public static T get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	public static bool active(string name) { return GameObject.Find(name) != null; }

	public static int save(string key) { return PlayerPrefs.GetInt(key); }

	public static Shaolin monk { get { return get<Shaolin>("shaolin"); } }

	/// <summary>The monk's tilt in degrees, positive to the left.</summary>
	public static float tilt {
		get { float z = GameObject.Find("shaolin/monkGfx").transform.eulerAngles.z; return z > 180 ? z - 360 : z; }
	}

	/// <summary>Screen point of a world point through the main camera.</summary>
	public static Vector2 screenOf(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }
}
