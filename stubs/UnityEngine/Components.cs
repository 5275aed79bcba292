// Stand-in for the game engine (Unity 4 API): cameras, renderers, text, animation, particles and
// 2D physics. Nothing is drawn or played: each part keeps the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main { get { return Host.mainCamera(); } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 c = transform.position;
			// Camera rotation and perspective are ignored in this stub: the point is always mapped
			// orthographically around the camera position, with z simply added, unlike Unity,
			// which applies the camera's full projection and transform.
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture2D : Object {
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>Art is not loaded: a sprite is a blank picture of one world unit.</summary>
	public class Sprite : Object {
		public Texture2D texture = new Texture2D(100, 100);
		public Vector2 size = new Vector2(1, 1);
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";

		public Bounds bounds {
			get {
				// These bounds ignore rotation and take a sprite's size field, unlike Unity, whose
				// Renderer.bounds is the world-space box around the rotated mesh.
				Vector2 s = this is SpriteRenderer && ((SpriteRenderer)this).sprite != null ? ((SpriteRenderer)this).sprite.size : new Vector2(1, 1);
				Vector3 l = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), 0));
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite = new Sprite();
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public class GUIText : Behaviour {
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
		public Vector2 pixelOffset;
		public float tabSize = 4;
		public float lineSpacing = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
	}

	public class Animator : Behaviour {
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public string playing;

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		/// <summary>
		/// The layer and normalizedTime arguments are ignored in this stub; only the state name is
		/// kept, whereas Unity starts that state on the given layer at the given time.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }

		internal override Component cloneFor(GameObject target, Func<object, object> map) {
			Animator a = (Animator)base.cloneFor(target, map);
			a.ints = new Dictionary<string, int>(ints);
			return a;
		}
	}

	public class AnimationState {
		public float speed = 1;
		public float time;
	}

	/// <summary>Clips are known by name: the first use of a name adds it.</summary>
	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }

		internal override Component cloneFor(GameObject target, Func<object, object> map) {
			Animation a = (Animation)base.cloneFor(target, map);
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public bool enableEmission = true;
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Clear does nothing in this stub, unlike Unity, which removes every live particle.
		/// </summary>
		public void Clear() { }

		public Renderer renderer {
			// The stub adds a plain Renderer when none is attached, whereas Unity's renderer
			// shortcut returns null in that case.
			get { return gameObject.GetComponent<Renderer>() ?? gameObject.AddComponent<Renderer>(); }
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal bool contains(Vector2 p) {
			Vector3 c = transform.TransformPoint(offset);
			Vector3 s = transform.lossyScale;
			float hw = Math.Abs(size.x * s.x) / 2, hh = Math.Abs(size.y * s.y) / 2;
			return p.x >= c.x - hw && p.x <= c.x + hw && p.y >= c.y - hh && p.y <= c.y + hh;
		}

		internal bool overlaps(BoxCollider2D o) {
			Vector3 c = transform.TransformPoint(offset), oc = o.transform.TransformPoint(o.offset);
			Vector3 s = transform.lossyScale, os = o.transform.lossyScale;
			return Math.Abs(c.x - oc.x) * 2 <= Math.Abs(size.x * s.x) + Math.Abs(o.size.x * os.x)
				&& Math.Abs(c.y - oc.y) * 2 <= Math.Abs(size.y * s.y) + Math.Abs(o.size.y * os.y);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;

		/// <summary>A force over one frame of 1/30 s on a mass of 1.</summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * (1f / 30f); }
	}

	public static class Physics2D {
		/// <summary>The nearest (smallest z) enabled box collider of an active object under the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point) { return Host.overlapPoint(point); }
	}
}
