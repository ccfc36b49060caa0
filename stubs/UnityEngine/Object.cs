// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// There is no == overload, so a destroyed object's reference stays non-null, unlike Unity,
	/// where a destroyed Object compares equal to null.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy(Object obj, float t = 0) {
			if (obj != null) Engine.destroys.Add((obj, Time.time + t));
		}

		public static Object[] FindObjectsOfType(Type type) {
			// Only components are searched, so typeof(GameObject) finds nothing, unlike Unity,
			// which can return game objects.
			return Engine.objects.Where(g => g.runs).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Clones a game object with its children and components; references into the cloned tree
		// are pointed at the copies.
		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			var copy = Copy((GameObject)original, null, map);
			copy.name += "(Clone)";
			foreach (var c in map.Values.OfType<Component>()) {
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
						if (v is Object[] a) {
							a = (Object[])a.Clone();
							for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out m)) a[i] = m;
							f.SetValue(c, a);
						}
					}
				}
				if (c is Renderer r && r.material != null) r.material = new Material(r.material);
			}
			return copy;
		}

		static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			copy.SetActive(g.activeSelf);
			map[g] = copy;
			map[g.transform] = copy.transform;
			var t = copy.transform;
			t.SetParent(parent);
			t.localPosition = g.transform.localPosition;
			t.localRotation = g.transform.localRotation;
			t.localScale = g.transform.localScale;
			foreach (var c in g.components.Where(c => c is not Transform)) {
				var cc = (Component)c.MemberwiseClone();
				if (cc is MonoBehaviour b) b.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (var child in g.transform.children) Copy(child.gameObject, t, map);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		// A prefab stays out of the running scene; only its clones run.
		public bool prefab;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool runs => activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.runs);

		public void SetActive(bool value) {
			// Only sets the flag; OnEnable and OnDisable are not sent, unlike Unity.
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.runs && g.name == name);
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		internal bool live => !destroyed && gameObject.runs;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));
		}

		// Runs the routine up to its first yield at once, as the engine does.
		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float due;

		internal bool ready => !(routine.Current is Coroutine inner && !inner.done) && Time.time >= due;

		internal void Step() {
			done = !routine.MoveNext();
			due = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}
}
