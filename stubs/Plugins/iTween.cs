// Stands in for the iTween tweening library: move, scale, rotate, fade and shake tweens on scaled
// time, with delays, eases, loops and callbacks sent by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, linear, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic }

public enum LoopType { none, loop, pingPong }

/// <summary>One running tween; it lives as a component on the object it tweens.</summary>
public class iTween : MonoBehaviour {

	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, linear, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic }

	static List<iTween> running = new List<iTween>();

	string kind, method;
	Hashtable args;
	float time, delay, elapsed, runTime;
	string ease;
	LoopType loop;
	bool started, paused, done, forward = true;
	bool isLocal;
	Vector3 fromV, toV;
	bool[] axes = new bool[3];
	Vector3[] path;
	List<SpriteRenderer> renderers;
	List<float> fromAlpha, toAlpha;

	/// <summary>
	/// Tweens advance only when the host calls stepAll, not in each component's own Update as in
	/// iTween.
	/// </summary>
	static iTween() { Host.tweens = stepAll; }

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		// An odd trailing argument is silently dropped in this stub, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "move", "to", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, "scale", "to", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { launch(target, "scale", "from", args); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, "rotate", "to", args); }
	public static void RotateBy(GameObject target, Hashtable args) { launch(target, "rotate", "by", args); }
	public static void FadeTo(GameObject target, Hashtable args) { launch(target, "color", "to", args); }
	public static void FadeFrom(GameObject target, Hashtable args) { launch(target, "color", "from", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { launch(target, "shake", "by", args); }

	/// <summary>Stops every tween of the object, started or waiting for its delay.</summary>
	public static void Stop(GameObject target) {
		foreach (iTween t in running.ToArray()) if (t.gameObject == target) t.finish(false);
	}

	public static void Pause(GameObject target) { foreach (iTween t in running) if (t.gameObject == target) t.paused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in running) if (t.gameObject == target) t.paused = false; }
	/// <summary>
	/// Empty in this stub; iTween's Init runs a zero-length tween on the object to prepare it.
	/// </summary>
	public static void Init(GameObject target) { }

	static void launch(GameObject target, string kind, string method, Hashtable args) {
		if (!target) return;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.method = method;
		t.args = args;
		// Only the keys read in this class take effect; iTween options such as speed,
		// ignoretimescale or orienttopath are ignored in this stub.
		t.time = number(args, "time", 1f);
		t.delay = number(args, "delay", 0f);
		t.ease = args.ContainsKey("easetype") ? args["easetype"].ToString() : "easeOutExpo";
		t.loop = args.ContainsKey("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true) : LoopType.none;
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		running.Add(t);
		if (t.delay <= 0) t.begin();
	}

	static float number(Hashtable args, string key, float fallback) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	static void stepAll() {
		foreach (iTween t in running.ToArray()) {
			if (t.done) continue;
			if (!t.gameObject || !t) { t.done = true; continue; }
			if (t.paused || !t.gameObject.activeInHierarchy) continue;
			if (!t.started) {
				t.elapsed += Time.deltaTime;
				if (t.elapsed + 1e-6f >= t.delay) t.begin();
				continue;
			}
			t.runTime += Time.deltaTime;
			t.apply();
		}
		running.RemoveAll(t => t.done);
	}

	void begin() {
		started = true;
		callback("onstart");
		if (done || !gameObject) return;
		foreach (iTween other in running.ToArray()) {
			if (other != this && other.started && !other.done && other.kind == kind && other.gameObject == gameObject) other.finish(false);
		}
		capture();
		runTime = 0;
		apply();
	}

	void capture() {
		Transform tr = transform;
		if (kind == "move") {
			path = args.ContainsKey("path") ? (Vector3[])args["path"] : null;
			fromV = isLocal ? tr.localPosition : tr.position;
			toV = given(fromV, args.ContainsKey("position") ? args["position"] : null);
			// When a path is given, apply() never uses fromV, so the object starts at the path's
			// first point whatever movetopath says; in iTween, movetopath, true by default, first
			// carries it from where it stands onto the path.
			if (path != null && path.Length > 0 && args.ContainsKey("movetopath") && !(bool)args["movetopath"]) fromV = path[0];
		} else if (kind == "scale") {
			fromV = tr.localScale;
			toV = given(fromV, args.ContainsKey("scale") ? args["scale"] : null);
			if (method == "from") { Vector3 s = fromV; fromV = toV; toV = s; }
		} else if (kind == "rotate") {
			fromV = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			if (method == "by") {
				Vector3 amount = given(Vector3.zero, args.ContainsKey("amount") ? args["amount"] : null);
				toV = fromV + amount * 360f;
			} else {
				toV = given(fromV, args.ContainsKey("rotation") ? args["rotation"] : null);
				for (int i = 0; i < 3; i++) setAxis(ref toV, i, fromV.get(i) + shortest(fromV.get(i), toV.get(i)));
			}
		} else if (kind == "color") {
			// Only SpriteRenderer colors on the object and its children are faded in this stub,
			// while iTween fades renderer materials, lights and GUI elements too.
			renderers = new List<SpriteRenderer>(gameObject.GetComponentsInChildren<SpriteRenderer>());
			fromAlpha = new List<float>();
			toAlpha = new List<float>();
			bool has = args.ContainsKey("alpha");
			float a = number(args, "alpha", 0);
			foreach (SpriteRenderer r in renderers) {
				float now = r.color.a;
				fromAlpha.Add(method == "from" && has ? a : now);
				toAlpha.Add(method == "from" || !has ? now : a);
			}
		} else if (kind == "shake") {
			fromV = tr.position;
			toV = given(Vector3.zero, args.ContainsKey("amount") ? args["amount"] : null);
		}
	}

	Vector3 given(Vector3 v, object whole) {
		if (whole is Vector3) { v = (Vector3)whole; axes[0] = axes[1] = axes[2] = true; }
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++) {
			if (args.ContainsKey(names[i])) { setAxis(ref v, i, Convert.ToSingle(args[names[i]])); axes[i] = true; }
		}
		return v;
	}

	static void setAxis(ref Vector3 v, int i, float value) { if (i == 0) v.x = value; else if (i == 1) v.y = value; else v.z = value; }

	static float shortest(float from, float to) {
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	void apply() {
		float p = time <= 0 ? 1 : Mathf.Clamp01(runTime / time);
		float e = easeValue(ease, forward ? p : 1 - p);
		Transform tr = transform;
		if (kind == "move") {
			// A path is followed in straight segments, with time shared by their lengths, in this
			// stub; iTween moves along a curve through the points.
			Vector3 target = path != null ? along(path, e) : lerp(fromV, toV, e);
			Vector3 now = isLocal ? tr.localPosition : tr.position;
			Vector3 v = path != null ? target : pick(now, target);
			if (isLocal) tr.localPosition = v; else tr.position = v;
		} else if (kind == "scale") {
			tr.localScale = pick(tr.localScale, lerp(fromV, toV, e));
		} else if (kind == "rotate") {
			Vector3 now = isLocal ? tr.localEulerAngles : tr.eulerAngles;
			Quaternion q = Quaternion.Euler(pick(now, lerp(fromV, toV, e)));
			if (axes[0] || axes[1] || axes[2]) { if (isLocal) tr.localRotation = q; else tr.rotation = q; }
		} else if (kind == "color") {
			for (int i = 0; i < renderers.Count; i++) {
				if (!renderers[i]) continue;
				Color c = renderers[i].color;
				c.a = fromAlpha[i] + (toAlpha[i] - fromAlpha[i]) * e;
				renderers[i].color = c;
			}
		} else if (kind == "shake") {
			if (axes[0] || axes[1] || axes[2]) {
				float left = 1 - p;
				tr.position = p >= 1 ? fromV : fromV + new Vector3(UnityEngine.Random.Range(-toV.x, toV.x) * left, UnityEngine.Random.Range(-toV.y, toV.y) * left, UnityEngine.Random.Range(-toV.z, toV.z) * left);
			}
		}
		callback("onupdate");
		if (p < 1 || done) return;
		if (loop == LoopType.none) { finish(true); return; }
		if (loop == LoopType.pingPong) forward = !forward;
		runTime = 0;
	}

	Vector3 pick(Vector3 now, Vector3 target) {
		return new Vector3(axes[0] ? target.x : now.x, axes[1] ? target.y : now.y, axes[2] ? target.z : now.z);
	}

	static Vector3 lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	/// <summary>The point at share t of the path's length.</summary>
	static Vector3 along(Vector3[] points, float t) {
		if (points.Length == 1) return points[0];
		float total = 0;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float goal = total * t;
		for (int i = 1; i < points.Length; i++) {
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (goal <= seg || i == points.Length - 1) return lerp(points[i - 1], points[i], seg <= 0 ? 1 : Mathf.Min(1, goal / seg));
			goal -= seg;
		}
		return points[points.Length - 1];
	}

	void finish(bool complete) {
		if (done) return;
		done = true;
		if (complete) callback("oncomplete");
		Destroy(this);
	}

	void callback(string name) {
		if (!args.ContainsKey(name)) return;
		object target = args.ContainsKey(name + "target") ? args[name + "target"] : gameObject;
		object param = args.ContainsKey(name + "params") ? args[name + "params"] : null;
		GameObject go = target as GameObject;
		if (go) go.SendMessage(args[name].ToString(), param);
	}

	static float easeValue(string name, float t) {
		const float s = 1.70158f;
		switch (name) {
			case "linear": return t;
			case "easeInQuad": return t * t;
			case "easeOutQuad": return -t * (t - 2);
			case "easeInOutQuad": return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case "easeInCubic": return t * t * t;
			case "easeOutCubic": { float u = t - 1; return u * u * u + 1; }
			case "easeInOutCubic": return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
			case "easeInSine": return 1 - (float)Math.Cos(t * Math.PI / 2);
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInOutSine": return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
			case "easeInExpo": return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			case "easeOutExpo": return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
			case "easeInOutExpo": return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, -20 * t + 10);
			case "easeInBack": return t * t * ((s + 1) * t - s);
			case "easeOutBack": { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
			case "easeInOutBack": return t < 0.5f ? easeValue("easeInBack", t * 2) / 2 : 0.5f + easeValue("easeOutBack", t * 2 - 1) / 2;
			case "easeInElastic": return t <= 0 || t >= 1 ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
			case "easeOutElastic": return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
			case "easeInOutElastic": return t < 0.5f ? easeValue("easeInElastic", t * 2) / 2 : 0.5f + easeValue("easeOutElastic", t * 2 - 1) / 2;
			default: return t;
		}
	}
}

static class VectorAxis {
	public static float get(this Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
}

/// <summary>Short forms of the tweens, called on the object itself.</summary>
public static class iTweenExtensions {
	public static void MoveTo(this GameObject go, Vector3 position, float time, float delay) {
		iTween.MoveTo(go, iTween.Hash("position", position, "time", time, "delay", delay));
	}

	public static void ScaleTo(this GameObject go, Vector3 scale, float time, float delay, EaseType easeType = EaseType.easeOutExpo, LoopType loopType = LoopType.none) {
		iTween.ScaleTo(go, iTween.Hash("scale", scale, "time", time, "delay", delay, "easetype", easeType, "looptype", loopType));
	}

	public static void ScaleFrom(this GameObject go, Vector3 scale, float time, float delay) {
		iTween.ScaleFrom(go, iTween.Hash("scale", scale, "time", time, "delay", delay));
	}

	public static void RotateTo(this GameObject go, Vector3 rotation, float time, float delay) {
		iTween.RotateTo(go, iTween.Hash("rotation", rotation, "time", time, "delay", delay));
	}

	public static void FadeTo(this GameObject go, float alpha, float time, float delay = 0f) {
		iTween.FadeTo(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay));
	}

	public static void FadeFrom(this GameObject go, float alpha, float time, float delay = 0f) {
		iTween.FadeFrom(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay));
	}
}

/// <summary>A named list of points that tweens can follow.</summary>
public class iTweenPath : MonoBehaviour {
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();
	static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable() { paths[pathName.ToLowerInvariant()] = this; }

	public static Vector3[] GetPath(string requestedName) {
		iTweenPath p;
		return paths.TryGetValue(requestedName.ToLowerInvariant(), out p) && p ? p.nodes.ToArray() : null;
	}
}
