// Stand-in for the game engine (Unity 4 API): the frame loop, scenes, lifecycle calls,
// coroutines and the few calls a host program makes of an engine (build a scene, run a frame,
// set the touches, set the screen). Unity's API has no such calls; the player uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
		static List<BoxCollider2D> colliders = new List<BoxCollider2D>();
		static List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static HashSet<long> touchingPairs = new HashSet<long>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<KeyValuePair<long, Action>> laterActions = new List<KeyValuePair<long, Action>>();
		static Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
		static Dictionary<int, Vector2> fingersDown = new Dictionary<int, Vector2>();
		static string sceneToLoad;
		static bool loading;
		static long nextOrder;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Run once a frame after the coroutines, before LateUpdate (the tween library sets it).</summary>
		internal static Action tweens;

		/// <summary>Every line the stand-ins printed, in order.</summary>
		public static readonly List<string> lines = new List<string>();

		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<string> errors = new List<string>();

		/// <summary>Whether printed lines also go to standard output.</summary>
		public static bool echo = true;

		static long frameCount;

		/// <summary>The name of the scene last built.</summary>
		public static string loadedScene;

		/// <summary>Clears every object, scene, input and clock; preferences are read from prefsPath.</summary>
		public static void Reset(string prefsPath) {
			objects.Clear(); byName.Clear(); colliders.Clear(); bodies.Clear(); coroutines.Clear();
			pendingDestroy.Clear(); touchingPairs.Clear(); scenes.Clear(); laterActions.Clear();
			fingers.Clear(); fingersDown.Clear(); lines.Clear(); errors.Clear();
			sceneToLoad = null; loadedScene = null; loading = false; frameCount = 0;
			Time.now = 0; Time.timeScale = 1;
			Input.touches = new Touch[0]; Input.mouseDown = false;
			SetScreen(1024, 768, 160);
			Application.platform = RuntimePlatform.Android;
			PlayerPrefs.reset(prefsPath);
		}

		public static void SetScreen(int width, int height, float dpi) {
			Screen.width = width; Screen.height = height; Screen.dpi = dpi;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds the named scene now, in place of every object not kept across loads.</summary>
		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray()) {
				if (go.alive && go.transform.parentTransform == null && !go.keepOnLoad) destroyNow(go);
			}
			long first = nextOrder;
			loading = true;
			try { scenes[name](); } finally { loading = false; }
			loadedScene = name;
			foreach (GameObject go in objects.ToArray()) {
				if (go.order >= first && go.alive && go.activeInHierarchy) enable(go);
			}
		}

		/// <summary>Takes an object and its children out of the scene: a prefab that scripts instantiate.</summary>
		public static GameObject MakePrefab(GameObject go) {
			go.inScene = false;
			objects.Remove(go);
			List<GameObject> list;
			if (byName.TryGetValue(go.name, out list)) list.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Puts a child under a parent keeping its local values, as a scene file does.</summary>
		public static void SetParent(GameObject child, GameObject parent) {
			child.transform.setParentLocal(parent == null ? null : parent.transform);
		}

		/// <summary>The fingers on the screen from the next frame on (none: all lifted).</summary>
		public static void SetTouches(params Vector2[] points) {
			fingers.Clear();
			for (int i = 0; i < points.Length; i++) fingers[i] = points[i];
		}

		public static void Print(string kind, string text) {
			string line = kind + ": " + (text ?? string.Empty).Replace("\n", "\\n");
			lines.Add(line);
			if (echo) Console.WriteLine(line);
		}

		/// <summary>Runs an action on the next frame (services that answer later).</summary>
		internal static void later(Action action) { laterActions.Add(new KeyValuePair<long, Action>(frameCount, action)); }

		/// <summary>Runs one frame of 1/30 s.</summary>
		public static void Step() {
			frameCount++;
			Time.now += Time.deltaTime;
			updateInput();

			List<MonoBehaviour> scripts = activeScripts();
			foreach (MonoBehaviour mb in scripts) {
				if (!mb.started && runnable(mb)) { mb.started = true; call(mb, "Start"); }
			}
			foreach (MonoBehaviour mb in activeScripts()) {
				if (mb.started && runnable(mb)) call(mb, "Update");
			}
			runCoroutines();
			List<KeyValuePair<long, Action>> due = laterActions.FindAll(a => a.Key < frameCount);
			laterActions.RemoveAll(a => a.Key < frameCount);
			foreach (KeyValuePair<long, Action> a in due) guard(a.Value, "later");
			if (tweens != null) guard(tweens, "tweens");
			foreach (MonoBehaviour mb in activeScripts()) {
				if (mb.started && runnable(mb)) call(mb, "LateUpdate");
			}
			// Physics runs once per frame, after LateUpdate and at the fixed 1/30 s step, unlike
			// Unity, which moves bodies in its fixed-timestep loop before Update.
			physics();
			destroyPending();
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		// ---- objects ----

		internal static void register(GameObject go) {
			go.order = nextOrder++;
			go.inScene = true;
			objects.Add(go);
			index(go, go.name);
		}

		static void index(GameObject go, string name) {
			List<GameObject> list;
			if (!byName.TryGetValue(name, out list)) byName[name] = list = new List<GameObject>();
			list.Add(go);
		}

		internal static void rename(GameObject go, string oldName, string newName) {
			if (!go.inScene || oldName == null) return;
			List<GameObject> list;
			if (byName.TryGetValue(oldName, out list)) list.Remove(go);
			index(go, newName);
		}

		internal static GameObject find(string path) {
			string[] parts = path.Trim('/').Split('/');
			List<GameObject> list;
			if (!byName.TryGetValue(parts[parts.Length - 1], out list)) return null;
			GameObject best = null;
			foreach (GameObject go in list) {
				if (!go.alive || !go.inScene || !go.activeInHierarchy) continue;
				if (best != null && best.order < go.order) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--) {
					t = t.parentTransform;
					match = t != null && t.gameObject.name == parts[i];
				}
				if (match) best = go;
			}
			return best;
		}

		internal static GameObject[] findWithTag(string tag) {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (go.alive && go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		internal static Camera mainCamera() {
			foreach (GameObject go in objects) {
				if (go.alive && go.tag == "MainCamera" && go.activeInHierarchy) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
			}
			return null;
		}

		/// <summary>The active objects with no parent, in creation order.</summary>
		public static List<GameObject> RootObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (go.alive && go.activeSelf && go.transform.parentTransform == null) list.Add(go);
			return list;
		}

		/// <summary>Every active object in the scene, in creation order.</summary>
		public static List<GameObject> ActiveObjects() {
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects) if (go.alive && go.activeInHierarchy) list.Add(go);
			return list;
		}

		internal static GameObject clone(GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool wasLoading = loading;
			loading = true;
			GameObject root = cloneTree(original, null, map, pairs);
			Func<object, object> remap = v => { object m; return v != null && map.TryGetValue(v, out m) ? m : v; };
			foreach (KeyValuePair<Component, Component> p in pairs) {
				if (p.Value is MonoBehaviour) ((MonoBehaviour)p.Value).copyFields((MonoBehaviour)p.Key, remap);
			}
			loading = wasLoading;
			root.name = original.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			if (!loading && root.activeInHierarchy) enable(root);
			return root;
		}

		static GameObject cloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			Transform t = go.transform;
			t.setParentLocal(parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src.transform] = t;
			foreach (Component c in src.components) {
				if (c is Transform || !c.alive) continue;
				Component copy = c.cloneFor(go, null);
				go.components.Add(copy);
				componentAdded(go, copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children.ToArray()) cloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		internal static void componentAdded(GameObject go, Component c) {
			if (c is BoxCollider2D) colliders.Add((BoxCollider2D)c);
			if (c is Rigidbody2D) bodies.Add((Rigidbody2D)c);
			if (c is MonoBehaviour && go.inScene && !loading && go.activeInHierarchy) wake((MonoBehaviour)c);
		}

		// ---- lifecycle ----

		static bool runnable(MonoBehaviour mb) {
			return mb.alive && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> activeScripts() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.alive || !go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour && c.alive) list.Add((MonoBehaviour)c);
			}
			return list;
		}

		static void wake(MonoBehaviour mb) {
			if (!mb.awoken) { mb.awoken = true; call(mb, "Awake"); }
			if (mb.alive && mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy) {
				mb.onEnableCalled = true;
				call(mb, "OnEnable");
			}
		}

		static void sleep(MonoBehaviour mb) {
			if (mb.onEnableCalled) { mb.onEnableCalled = false; call(mb, "OnDisable"); }
		}

		static void enable(GameObject go) {
			if (!go.alive || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && c.alive) wake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray()) enable(child.gameObject);
		}

		static void disable(GameObject go) {
			if (!go.inScene) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour) { sleep((MonoBehaviour)c); stopCoroutines((MonoBehaviour)c, null); }
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelfFlag) disable(child.gameObject);
			}
		}

		internal static void activationChanged(GameObject go, bool isActive) {
			if (loading || !go.inScene) return;
			if (isActive) enable(go); else disable(go);
		}

		internal static void parentChanged(GameObject go, bool wasActive) {
			bool isActive = go.activeInHierarchy;
			if (wasActive != isActive) activationChanged(go, isActive);
		}

		internal static void enabledChanged(MonoBehaviour mb, bool value) {
			if (loading || !mb.awoken || !mb.gameObject.inScene) return;
			if (value) wake(mb); else sleep(mb);
		}

		// ---- messages ----

		internal static MethodInfo method(Type type, string name) {
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name == name) { m = mi; break; }
				}
			}
			methods[key] = m;
			return m;
		}

		static void call(MonoBehaviour mb, string name) {
			Action a;
			if (!mb.messages.TryGetValue(name, out a)) {
				MethodInfo m = method(mb.GetType(), name);
				// Only parameterless void methods are called here, so a Start declared to return
				// IEnumerator is skipped, whereas Unity runs such a Start as a coroutine.
				a = m != null && m.GetParameters().Length == 0 && m.ReturnType == typeof(void) ? (Action)m.CreateDelegate(typeof(Action), mb) : null;
				mb.messages[name] = a;
			}
			if (a != null) guard(a, mb.GetType().Name + "." + name);
		}

		internal static void invoke(MonoBehaviour mb, string name, object value) {
			MethodInfo m = method(mb.GetType(), name);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			guard(() => {
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}, mb.GetType().Name + "." + name);
		}

		static void guard(Action a, string where) {
			try { a(); }
			catch (Exception e) {
				string text = where + ": " + e.GetType().Name + ": " + e.Message;
				errors.Add(text + "\n" + e.StackTrace);
				Print("log", "exception in " + text);
			}
		}

		// ---- coroutines ----

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (!owner.gameObject.activeInHierarchy) return null;
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void advance(Coroutine co) {
			co.lastFrame = frameCount;
			bool more = false;
			guard(() => { more = co.routine.MoveNext(); }, co.owner.GetType().Name + " coroutine");
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			// Only WaitForSeconds delays a coroutine in this stub. Any other yielded value,
			// including another Coroutine, resumes it on the next frame, whereas Unity waits for a
			// yielded coroutine to finish.
			co.resumeAt = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : double.MinValue;
		}

		internal static void stopCoroutines(MonoBehaviour owner, string name) {
			foreach (Coroutine co in coroutines) {
				if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
			}
		}

		static void runCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || !co.owner.alive || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.lastFrame == frameCount || Time.now + 1e-6 < co.resumeAt) continue;
				advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- input ----

		static void updateInput() {
			List<Touch> list = new List<Touch>();
			bool began = false;
			int max = -1;
			foreach (int id in fingers.Keys) max = Math.Max(max, id);
			foreach (int id in fingersDown.Keys) max = Math.Max(max, id);
			for (int id = 0; id <= max; id++) {
				Vector2 now, before;
				bool isDown = fingers.TryGetValue(id, out now), wasDown = fingersDown.TryGetValue(id, out before);
				if (isDown && !wasDown) { list.Add(new Touch { fingerId = id, position = now, phase = TouchPhase.Began }); began |= list.Count == 1; }
				else if (isDown) list.Add(new Touch { fingerId = id, position = now, deltaPosition = now - before, phase = (now - before).magnitudeIsZero() ? TouchPhase.Stationary : TouchPhase.Moved });
				else if (wasDown) list.Add(new Touch { fingerId = id, position = before, phase = TouchPhase.Ended });
			}
			fingersDown = new Dictionary<int, Vector2>(fingers);
			Input.touches = list.ToArray();
			Input.mouseDown = began;
			if (list.Count > 0) Input.mouse = list[0].position;
		}

		static bool magnitudeIsZero(this Vector2 v) { return v.x == 0 && v.y == 0; }

		// ---- physics ----

		internal static Collider2D overlapPoint(Vector2 p) {
			BoxCollider2D best = null;
			foreach (BoxCollider2D c in colliders) {
				if (!usable(c) || !c.contains(p)) continue;
				if (best == null || c.transform.position.z < best.transform.position.z) best = c;
			}
			return best;
		}

		static bool usable(BoxCollider2D c) {
			return c.alive && c.enabled && c.gameObject.inScene && c.gameObject.activeInHierarchy;
		}

		static void physics() {
			bodies.RemoveAll(b => !b.alive);
			// Bodies feel no gravity, mass or collision response and move only by velocity and
			// drag, unlike Unity's Rigidbody2D, which falls under gravity by default.
			foreach (Rigidbody2D b in bodies) {
				if (!b.gameObject.inScene || !b.gameObject.activeInHierarchy) continue;
				b.velocity = b.velocity * Math.Max(0, 1 - b.drag * Time.deltaTime);
				b.transform.position = b.transform.position + (Vector3)(b.velocity * Time.deltaTime);
			}
			colliders.RemoveAll(c => !c.alive);
			HashSet<long> now = new HashSet<long>();
			foreach (BoxCollider2D t in colliders.ToArray()) {
				// Only OnTriggerEnter2D is sent, once when a pair starts to overlap.
				// OnTriggerStay2D and OnTriggerExit2D are never sent, and no Rigidbody2D is
				// needed, whereas Unity sends all three messages and requires a Rigidbody2D on one
				// side.
				if (!t.isTrigger || !usable(t)) continue;
				foreach (BoxCollider2D o in colliders.ToArray()) {
					if (o == t || o.gameObject == t.gameObject || !usable(o) || !usable(t) || !t.overlaps(o)) continue;
					long a = t.gameObject.order, b = o.gameObject.order;
					long key = Math.Min(a, b) * 100000000L + Math.Max(a, b);
					if (now.Contains(key)) continue;
					now.Add(key);
					if (touchingPairs.Contains(key)) continue;
					t.gameObject.SendMessage("OnTriggerEnter2D", o);
					o.gameObject.SendMessage("OnTriggerEnter2D", t);
				}
			}
			touchingPairs = now;
		}

		// ---- destruction and scenes ----

		internal static void markDestroy(Object obj, float delay) {
			pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
		}

		static void destroyPending() {
			List<KeyValuePair<Object, double>> due = pendingDestroy.FindAll(p => Time.now + 1e-6 >= p.Value);
			pendingDestroy.RemoveAll(p => Time.now + 1e-6 >= p.Value);
			foreach (KeyValuePair<Object, double> p in due) {
				if (!p.Key.alive) continue;
				if (p.Key is GameObject) destroyNow((GameObject)p.Key);
				else if (p.Key is Component) destroyComponent((Component)p.Key);
			}
		}

		static void destroyComponent(Component c) {
			teardown(c);
			c.gameObject.components.Remove(c);
		}

		static void teardown(Component c) {
			if (c is MonoBehaviour) {
				MonoBehaviour mb = (MonoBehaviour)c;
				sleep(mb);
				stopCoroutines(mb, null);
				if (mb.awoken) call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		static void destroyNow(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray()) teardown(c);
			go.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			objects.Remove(go);
			List<GameObject> list;
			if (byName.TryGetValue(go.name, out list)) list.Remove(go);
		}

		internal static void requestLoad(string name) { sceneToLoad = name; }
	}
}
