// Stand-in for the Unity engine: the static services, and Engine, which runs one frame a call as the player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode {
		Escape = 27,
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		/// <summary>
		/// Engine.Frame clears keys after each frame, so a key counts for one frame only, unlike
		/// Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
	}

	public static class Application {
		public static string loadedLevelName = "";

		public static void LoadLevel(int index) {
			Engine.nextLevel = index;
		}

		public static void LoadLevel(string name) {
			Engine.nextLevel = Engine.scenes.FindIndex(s => s.name == name);
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> strings = new Dictionary<string, string>();
		/// <summary>
		/// Values live in memory for this run only, unlike Unity, which saves them on disk.
		/// </summary>
		public static void SetString(string key, string value) => strings[key] = value;
		public static string GetString(string key) => strings.TryGetValue(key, out var v) ? v : "";
	}

	public static class Debug {
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class Physics {
		const float FixedStep = .02f;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// Does nothing, unlike Unity, which stops collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2) {
		}

		// Colliders are spheres around their objects, sized by their scale.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = default;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider))) {
				var s = c.transform.lossyScale;
				float radius = .5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				var o = ray.origin - c.transform.position;
				float b = System.Numerics.Vector3.Dot(o, ray.direction);
				float d = b * b - System.Numerics.Vector3.Dot(o, o) + radius * radius;
				if (d < 0) continue;
				float t = -b - MathF.Sqrt(d) >= 0 ? -b - MathF.Sqrt(d) : -b + MathF.Sqrt(d);
				if (t < 0 || t > distance) continue;
				distance = t;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
			}
			return hitInfo.collider != null;
		}

		// A force acts for one fixed step on a mass of 1.
		internal static void Step(float dt) {
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody))) {
				r.velocity = r.velocity + gravity * dt + r.force * FixedStep;
				r.force = default;
				r.transform.position = r.transform.position + r.velocity * dt;
			}
		}
	}

	// What the engine does itself: the scenes in build order, the input of the next frame, and the frame.
	public static class Engine {
		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector2? click;
		public static readonly List<(string label, Rect position)> buttons = new List<(string, Rect)>();
		public static bool quit;
		public static event Action<string> sceneLoaded;

		internal static int nextLevel = -1;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name) {
			if (!methods.TryGetValue((type, name), out var m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		static void Send(MonoBehaviour b, string message) {
			if (b.enabled && b.live) Find(b.GetType(), message)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();

		public static void Frame(float frameTime) {
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Behaviours()) {
				if (!b.started && b.enabled) {
					b.started = true;
					// Start is the only first-time message; Awake and OnEnable are never sent,
					// unlike Unity.
					Send(b, "Start");
				}
			}
			Physics.Step(Time.deltaTime);
			foreach (var b in Behaviours()) if (b.started) Send(b, "Update");
			foreach (var call in invokes.ToList()) {
				if (Time.time < call.due) continue;
				if (call.rate > 0) call.due += call.rate; else invokes.Remove(call);
				if (!call.owner.destroyed) Find(call.owner.GetType(), call.method).Invoke(call.owner, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			foreach (var c in coroutines.ToList()) if (!c.done && !c.owner.destroyed && c.ready) c.Step();
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			var camera = Camera.main;
			foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer))) {
				var p = camera == null ? default : camera.WorldToScreenPoint(r.transform.position);
				bool seen = camera != null && p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
				if (seen == r.isVisible) continue;
				r.isVisible = seen;
				foreach (var b in r.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(b, seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
			buttons.Clear();
			foreach (var b in Behaviours()) if (b.started) Send(b, "OnGUI");
			foreach (var d in destroys.ToList()) {
				if (Time.time < d.due) continue;
				destroys.Remove(d);
				Kill(d.obj);
			}
			Input.touches = new Touch[0];
			keys.Clear();
			click = null;
			if (nextLevel >= 0) Load();
		}

		static void Kill(Object obj) {
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
			} else if (obj is GameObject g) {
				objects.Remove(g);
				g.transform.parent?.children.Remove(g.transform);
				foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
				foreach (var component in g.components.ToList()) Kill(component);
			}
		}

		// A loaded scene replaces every object, with their Invokes and coroutines.
		static void Load() {
			var scene = scenes[nextLevel];
			nextLevel = -1;
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			Application.loadedLevelName = scene.name;
			scene.build();
			sceneLoaded?.Invoke(scene.name);
		}
	}
}
