// Stand-in for the Unity engine: the components, assets and GUI that the scripts use; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class GUISkin : Object {
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Texture mainTexture;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : new Color(1, 1, 1);
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
	}

	public class Renderer : Component {
		public Material material;
		public bool isVisible { get; internal set; }
	}

	public class TrailRenderer : Component {
	}

	public class Collider : Component {
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal Vector3 force;

		public void AddForce(Vector3 force) {
			this.force = this.force + force;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// Play only sets the flag, which stays true until Stop, unlike Unity, where isPlaying
		/// turns false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	// An orthographic camera looking along +z; orthographicSize is half the view's height in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 30;
		float viewHeight => 2 * orthographicSize;
		float viewWidth => viewHeight * Screen.width / Screen.height;

		/// <summary>
		/// Takes the first Camera on any running object, ignoring tag and enabled, unlike Unity,
		/// which returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault();

		public Ray ScreenPointToRay(Vector3 position) {
			var c = transform.position;
			return new Ray(new Vector3(c.x + (position.x / Screen.width - .5f) * viewWidth, c.y + (position.y / Screen.height - .5f) * viewHeight, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			var c = transform.position;
			return new Vector3(((position.x - c.x) / viewWidth + .5f) * Screen.width, ((position.y - c.y) / viewHeight + .5f) * Screen.height, position.z - c.z);
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static Color backgroundColor;

		// GUI rects count y down from the top of the screen; the click is a screen point.
		public static bool Button(Rect position, string text) {
			Engine.buttons.Add((text, position));
			return Engine.click is Vector2 p && position.Contains(p.x, Screen.height - p.y);
		}

		public static bool Button(Rect position, Texture image) => Button(position, image?.name ?? "");
	}
}
