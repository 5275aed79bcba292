// Stand-in for the game engine (Unity 4 API): objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null and is false.
	/// </summary>
	public class Object {
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Unity's ToString also names the type in parentheses after the name, while this stub
		/// returns the name alone.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			GameObject go = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = Host.clone(go, go.transform.position, go.transform.rotation);
			if (original is Component) return clone.GetComponent(original.GetType());
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = Host.clone(go, position, rotation);
			if (original is Component) return clone.GetComponent(original.GetType());
			return clone;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) {
			if (!obj) return;
			Host.markDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			if (!target) return;
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		internal bool keepOnLoad;
		internal long order;
		string goName;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			goName = name;
			Transform t = new Transform();
			t.attach(this);
			components.Add(t);
			Host.register(this);
		}

		public override string name {
			get { return goName; }
			set { Host.rename(this, goName, value); goName = value; }
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy {
			get {
				Transform t = transform;
				while (t != null) {
					if (!t.gameObject.activeSelfFlag) return false;
					t = t.parentTransform;
				}
				return true;
			}
		}

		public void SetActive(bool value) {
			if (value == activeSelfFlag) return;
			bool wasActive = activeInHierarchy;
			activeSelfFlag = value;
			bool isActive = activeInHierarchy;
			if (wasActive != isActive) Host.activationChanged(this, isActive);
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) if (c is T && c.alive) return c as T;
			return null;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && c.alive) return c;
			return null;
		}

		/// <summary>
		/// Unity's GetComponentsInChildren without an includeInactive argument leaves out inactive
		/// game objects, but this stub collects from every child whatever its active state, as
		/// collect shows.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class {
			List<T> list = new List<T>();
			collect(transform, list);
			return list.ToArray();
		}

		static void collect<T>(Transform t, List<T> list) where T : class {
			foreach (Component c in t.gameObject.components) if (c is T && c.alive) list.Add(c as T);
			foreach (Transform child in t.children) collect(child, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.attach(this);
			components.Add(c);
			Host.componentAdded(this, c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && c.alive) Host.invoke((MonoBehaviour)c, methodName, value);
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject Find(string name) { return Host.find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.findWithTag(tag); }
	}

	public class Component : Object {
		GameObject owner;

		internal void attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public GUIText guiText { get { return owner.GetComponent<GUIText>(); } }
		public Rigidbody2D rigidbody2D { get { return owner.GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return owner.GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }

		/// <summary>State copied into a clone made by Instantiate.</summary>
		internal virtual Component cloneFor(GameObject target, Func<object, object> map) {
			Component c = (Component)MemberwiseClone();
			c.owner = target;
			return c;
		}
	}

	public class Behaviour : Component {
		bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour && gameObject.activeInHierarchy) Host.enabledChanged((MonoBehaviour)this, value);
			}
		}
	}

	public class HideInInspector : Attribute { }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal Dictionary<string, Action> messages = new Dictionary<string, Action>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.startCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Host.method(GetType(), methodName);
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			return Host.startCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName) { Host.stopCoroutines(this, methodName); }

		public void StopAllCoroutines() { Host.stopCoroutines(this, null); }

		internal bool onEnableCalled;

		internal override Component cloneFor(GameObject target, Func<object, object> map) {
			// As the engine does: a fresh script; its public fields are copied by copyFields.
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(GetType());
			c.attach(target);
			return c;
		}

		internal void copyFields(MonoBehaviour source, Func<object, object> map) {
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					f.SetValue(this, map(f.GetValue(source)));
				}
			}
			enabled = source.enabled;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal double resumeAt;
		internal long lastFrame;
		internal bool done;
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		/// <summary>
		/// Unity also lets localEulerAngles and eulerAngles be set, but in this stub both can only
		/// be read.
		/// </summary>
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } }

		internal Transform root {
			get {
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPos + localRot * Vector3.Scale(localScl, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(div(v.x, localScl.x), div(v.y, localScl.y), div(v.z, localScl.z));
		}

		static float div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scl = lossyScale;
				bool wasActive = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(div(scl.x, ps.x), div(scl.y, ps.y), div(scl.z, ps.z));
				Host.parentChanged(gameObject, wasActive);
			}
		}

		/// <summary>Sets the parent keeping the local values, as a scene file does.</summary>
		internal void setParentLocal(Transform p) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal override Component cloneFor(GameObject target, Func<object, object> map) {
			Transform t = (Transform)base.cloneFor(target, map);
			t.parentTransform = null;
			t.children = new List<Transform>();
			return t;
		}
	}
}
