// The start: it does the engine's part. It builds the game's four scenes in code from the scripts of src/,
// loads scene 0 and runs frames on the commands typed, one a line. Textures, materials and sounds are
// blank placeholders: named objects, no art.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Game time per frame in seconds, before Time.timeScale. A wait of S seconds asks for S / 0.02
	/// frames, so wait 1 runs some 50 frames.
	/// </summary>
	public const float FrameTime = .02f;
	static GUISkin skin = new GUISkin { name = "skin" };

	public static void Main(string[] args) {
		// Exactly two arguments set the screen size in pixels; otherwise the stub's 1280x720
		// stays. A non-number throws from int.Parse and ends the run.
		if (args.Length == 2) {
			Screen.width = int.Parse(args[0]);
			Screen.height = int.Parse(args[1]);
		}
		Register();
		Engine.sceneLoaded += name => Console.WriteLine("scene " + name + " loaded");
		// LoadLevel only marks scene 0 as next. Frame(0) builds it at the end of a zero-length
		// frame, and the second frame sends Start to its new behaviours.
		Application.LoadLevel(0);
		Engine.Frame(0);
		Engine.Frame(FrameTime);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Console.Write(Command(line));
		if (Engine.quit) Console.WriteLine("quit");
	}

	public static string Command(string line) {
		// Runs of spaces count as one. An empty line has no words, so FirstOrDefault gives null
		// and the help text follows.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Numbers are parsed with the invariant culture, so the decimal mark is always a point. A
		// missing word or a bad number throws out of Command and ends the run.
		float Number(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (words.FirstOrDefault()) {
			case "wait":
				// The bound is read again on each pass. wait 0.5 asks for 0.5 / 0.02, some 25
				// frames, and the loop stops early once a script quits.
				for (int i = 0; i < Number(1) / FrameTime && !Engine.quit; i++) Engine.Frame(FrameTime);
				return "";
			case "touch":
				// Numbers after the word pair up: touch 10 20 30 40 has five words, and 5 / 2
				// gives 2 touches, at (10,20) and (30,40). An odd count of numbers, as in touch 10
				// 20 30, asks for a missing word and throws.
				Input.touches = Enumerable.Range(0, words.Length / 2).Select(i => new Touch { position = new Vector2(Number(2 * i + 1), Number(2 * i + 2)) }).ToArray();
				break;
			case "click":
				// A screen point with its origin at the bottom left; GUI.Button flips its y
				// against the GUI rect.
				Engine.click = new Vector2(Number(1), Number(2));
				break;
			case "key":
				Engine.keys.Add(Enum.Parse<KeyCode>(words[1], true));
				break;
			case "show":
				// Runs no frame, so it reports what the last frame left, such as the buttons drawn
				// by its OnGUI.
				return Show();
			default:
				return "commands: wait S | touch X Y [X Y] | click X Y | key escape | show\n";
		}
		// touch, click and key each run one frame so the scripts see the input, which Frame then
		// clears.
		Engine.Frame(FrameTime);
		return "";
	}

	// Every point is a screen point, origin bottom-left, as Input.touches gives it.
	static string Show() {
		var text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		// Button rects count y down from the top, so y is flipped to the rect's bottom edge. On a
		// 720-high screen, a rect at y 100 with height 50 prints y 570. A click at 571 maps back
		// to 149, which is inside; a click at 570 maps to 150, the far edge, which the rect
		// excludes.
		foreach (var (label, r) in Engine.buttons) text.Append($"button \"{label}\" at {r.x},{Screen.height - r.y - r.height} size {r.width}x{r.height}\n");
		foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText))) text.Append($"text {t.gameObject.name}: {t.text}\n");
		foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture))) text.Append($"texture {t.gameObject.name}: {t.texture?.name} {t.pixelInset.width}x{t.pixelInset.height}\n");
		foreach (Renderer r in Object.FindObjectsOfType(typeof(Renderer))) {
			var p = UnityEngine.Camera.main.WorldToScreenPoint(r.transform.position);
			if (r.isVisible) text.Append($"seen {r.gameObject.name} at {p.x:0},{p.y:0}\n");
		}
		foreach (BloomAndLensFlares b in Object.FindObjectsOfType(typeof(BloomAndLensFlares))) text.Append("bloom " + (b.enabled ? "on" : "off") + "\n");
		foreach (var (name, _) in Engine.scenes) if (PlayerPrefs.GetString(name) != "") text.Append($"saved {name}: {PlayerPrefs.GetString(name)}\n");
		return text.ToString();
	}

	/// <summary>
	/// The parent is set before the position, so x and y are local to the parent. z is always 0,
	/// and the scale is the same on every axis.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float scale = 1, GameObject parent = null) {
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(scale, scale, scale);
		return g;
	}

	static Renderer Visible(GameObject g) {
		var r = g.AddComponent<Renderer>();
		r.material = new Material { name = g.name };
		return r;
	}

	static Texture[] Textures(params string[] names) => names.Select(n => new Texture { name = n }).ToArray();

	static GUIText Text(string name, string text, float x, float y) {
		var t = Make(name, x, y).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// At z -100 the camera is behind objects at z 0. Their depth from WorldToScreenPoint is 100,
	/// above the zero a Renderer needs to count as seen.
	/// </summary>
	static GameObject MakeCamera() {
		var g = Make("Main Camera");
		g.transform.position = new Vector3(0, 0, -100);
		g.AddComponent<Camera>();
		g.AddComponent<AudioSource>().Play();
		return g;
	}

	static individualRotate Inner(string name, GameObject parent) {
		var inner = Make(name, 0, 0, 1, parent).AddComponent<individualRotate>();
		inner.speed = 1;
		inner.effectCounter = .05f;
		return inner;
	}

	// A sliceable object: tagged "cutble", with halves that split apart when divideAndExplosive divides it.
	static GameObject Sliceable(string name, float x, float y, float scale, GameObject parent, string inner, int materials) {
		// The Raycast stub treats each Collider as a sphere of half the largest world scale. A
		// button at scale 10 has radius 5, and its halves, at local scale 1, have the same size.
		var g = Make(name, x, y, scale, parent);
		g.tag = "cutble";
		g.AddComponent<Collider>();
		Visible(g);
		var divider = g.AddComponent<divideAndExplosive>();
		divider.a1 = Make(name + "A", -.25f, 0, 1, g);
		divider.b1 = Make(name + "B", .25f, 0, 1, g);
		foreach (var half in new[] { divider.a1, divider.b1 }) {
			Visible(half);
			half.AddComponent<Collider>();
		}
		divider.inr = Inner(inner, g);
		divider.TexArray = Enumerable.Range(0, materials).Select(i => new Material { name = name + i }).ToArray();
		return g;
	}

	static loadLevel Button(string name, float x, float y, string level, GameObject parent = null) {
		var button = Sliceable(name, x, y, 10, parent, "Inner", 1).AddComponent<loadLevel>();
		button.levelName = level;
		return button;
	}

	static GameController Controller(GameObject camera) {
		var g = Make("GameController");
		g.AddComponent<AudioSource>();
		var controller = g.AddComponent<GameController>();
		controller.cam = camera.GetComponent<Camera>();
		controller.pointers = new[] { "Pointer1", "Pointer2" }.Select(n => Make(n).transform).ToArray();
		foreach (var p in controller.pointers) p.gameObject.AddComponent<TrailRenderer>();
		controller.trail = controller.pointers[0].GetComponent<TrailRenderer>();
		controller.audioShoot = new[] { new AudioClip { name = "slice1" }, new AudioClip { name = "slice2" } };
		controller.score = Text("Score", "0", .05f, .95f);
		controller.skin = skin;
		return controller;
	}

	static GameObject Shape(string name) {
		// A name containing bomb gets a plain object with its own collider, renderer and
		// BeerBottle inner, but no divideAndExplosive. Every other name gets a sliceable with a
		// Heart inner and five materials.
		bool bomb = name.Contains("bomb");
		var shape = bomb ? Make(name, 0, 0, 8) : Sliceable(name, 0, 0, 8, null, "Heart", 5);
		// A prefab and its children do not run. Only copies made by Instantiate, whose root gets
		// (Clone) added to its name, take part in frames.
		shape.prefab = true;
		if (bomb) {
			shape.tag = "cutble";
			shape.AddComponent<Collider>();
			Visible(shape);
			Inner("BeerBottle", shape);
		}
		shape.AddComponent<Rigidbody>();
		shape.AddComponent<AudioSource>().clip = new AudioClip { name = "launch" };
		shape.AddComponent<rigidBodySphere>();
		return shape;
	}

	static GameObject Splash(string name) {
		var splash = Make(name, 0, 0, 10);
		splash.prefab = true;
		Visible(splash).material.SetColor("_TintColor", new Color(1, 1, 1));
		splash.AddComponent<splashTextureChange>().textures = Textures(name + "a", name + "b");
		return splash;
	}

	/// <summary>
	/// The order of adding fixes the build indices: Tittle 0, Credits 1, Menu 2, hardLove 3. Each
	/// builder runs again on every load, after the old objects are cleared.
	/// </summary>
	public static void Register() {
		Engine.scenes.Add(("Tittle", () => {
			var camera = MakeCamera();
			var bloom = camera.AddComponent<BloomAndLensFlares>();
			bloom.enabled = false;
			camera.AddComponent<disableBloom>().bloom = bloom;
			Make("MainMenu").AddComponent<mainMenu>().skin = skin;
			var logo = Make("Logo", -25, 5, 20);
			Visible(logo);
			logo.AddComponent<randomTextureChanger>().TexArray = Textures("logoRed", "logoPink", "logoBlue");
			var turn = logo.AddComponent<rotateGameObject>();
			turn.axis = new Vector3(0, 0, 1);
			turn.speed = 30;
			var background = Make("Background");
			background.AddComponent<GUITexture>().texture = Textures("background")[0];
			background.AddComponent<setGuiTextureToFullScreen>();
			Visible(Inner("Heart", Make("HeartHolder", 25, 5, 10)).gameObject);
		}));
		// Credits has no camera, so Camera.main is null there and the frame marks no Renderer as
		// seen.
		Engine.scenes.Add(("Credits", () => Make("Credits").AddComponent<goBackTOmainMenu>().skin = skin));
		Engine.scenes.Add(("Menu", () => {
			Controller(MakeCamera());
			var button = Button("PlayButton", 0, 0, "hardLove");
			button.fader = true;
			button.TextVisible = Text("SliceToBegin", "", .5f, .2f).gameObject;
			button.TextVisible.AddComponent<renderOnOff>();
			button.LoadingIndicator = Text("LoadingIndicator", "Loading...", .5f, .5f).gameObject;
			button.LoadingIndicator.SetActive(false);
			Visible(button.Slice1 = Make("Slice1", -10, -10, 3));
			Visible(button.Slice2 = Make("Slice2", 10, -10, 3));
		}));
		Engine.scenes.Add(("hardLove", () => {
			var camera = MakeCamera();
			var controller = Controller(camera);
			controller.RateUs = Text("RateUs", "Rate us", .5f, .8f).gameObject;
			controller.RateUs.SetActive(false);
			controller.SlicedItemsParent = Make("SlicedItemsParent");
			controller.SlowMotionGO = Make("SlowMotion");
			controller.DifficultIndicator = Text("DifficultIndicator", "hard", .9f, .05f).gameObject;
			controller.missTex = Textures("miss0", "miss1", "miss2", "miss3");
			controller.missDisplayerObject = Make("MissIndicator", .9f, .95f);
			controller.missDisplayerObject.AddComponent<GUITexture>().texture = controller.missTex[0];
			controller.audioMiss = Make("MissSound").AddComponent<AudioSource>();
			controller.audioMiss.clip = new AudioClip { name = "miss" };
			controller.splashEffect = Enumerable.Range(0, 6).Select(i => Splash("Splash" + i)).ToArray();
			var particle = Make("SplashParticle", 0, 0, 5);
			particle.prefab = true;
			Visible(particle);
			particle.AddComponent<moveUpwards>();
			var sphere = Make("Sphere", 0, 0, 1, particle);
			sphere.AddComponent<SpheresScript>();
			sphere.AddComponent<particlesReducer>().speed = 1;
			controller.splashParticle = particle;
			controller.scoreStatic = Text("ScoreStatic", "Score", .05f, .9f);
			var retry = Make("RetryMenu");
			// The retry menu is a prefab turned 30 degrees about z. Its two buttons are children,
			// so a copy made by Instantiate takes them along, with their references remapped.
			retry.prefab = true;
			retry.transform.rotation = Quaternion.Euler(0, 0, 30);
			var grow = retry.AddComponent<gameObjectSizeIncrease>();
			grow.scale = .01f;
			grow.speed = 2;
			Button("RetryButton", -20, 0, "hardLove", retry);
			Button("MenuButton", 20, 0, "Menu", retry);
			controller.retryMenuObject = retry;
			controller.pauseTexure = Textures("pause")[0];
			// The camera sits at y 0 with orthographicSize 30, so the view spans y -30 to 30. The
			// generator at y -36 is below it.
			var generator = Make("LoveShapeGenerator", 0, -36).AddComponent<LoveShapeGenerator>();
			generator.interval = 1;
			generator.randommin = -10;
			generator.randommax = 10;
			generator.SlicedItemsParent = controller.SlicedItemsParent;
			generator.LoveShapes = new[] { Shape("loveRed"), Shape("lovePink"), Shape("bomb") };
		}));
	}
}
