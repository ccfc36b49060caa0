/*
 * Tests that load the game's scenes, drive them with text commands through Program.Command and
 * step time with Engine.Frame, then check scene names, score text, GUI objects and physics state.
 * The helpers turn buttons and world objects into screen coordinates for those commands, and
 * Launched steps frames until launched shapes can be sliced. All tests share static state: Unity's
 * loaded scene, Time, Physics and Screen, Engine's flags and the loads counter. That is why the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene of the start (example/) and runs it with the start's own commands.
public class GameTests {
	/// <summary>
	/// Counts every sceneLoaded event since the static constructor ran and is never reset. Tests
	/// read it before and after an action to check that exactly one load happened.
	/// </summary>
	static int loads;

	/// <summary>
	/// Runs once, before any test. It registers Program and hooks the load counter.
	/// </summary>
	static GameTests() {
		Program.Register();
		Engine.sceneLoaded += name => loads++;
	}

	static string Scene => Application.loadedLevelName;
	/// <summary>
	/// Copies the found objects into an array, so frames stepped later do not change a result that
	/// a test is still comparing.
	/// </summary>
	static T[] All<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	static void Run(string command) => Program.Command(command);

	/// <summary>
	/// Steps one frame with zero elapsed time and then one full frame, so the new scene has run two
	/// frames before a test inspects it.
	/// </summary>
	static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Frame(0);
		Engine.Frame(Program.FrameTime);
	}

	/// <summary>
	/// First throws if no button has the label. The y coordinate is flipped against Screen.height
	/// to turn the button rect into the command's coordinates. For example, a rect at x 100, y 50,
	/// width 200, height 40 on a 720-pixel screen gives "click 200 650". Invariant formatting keeps
	/// the decimal point a '.' in every culture.
	/// </summary>
	static void Click(string label) {
		var r = Engine.buttons.First(b => b.label == label).position;
		Run(FormattableString.Invariant($"click {r.x + r.width / 2} {Screen.height - r.y - r.height / 2}"));
	}

	static void Touch(params GameObject[] targets) {
		// All targets go into one touch command, so several targets are touched at the same time,
		// as in the two-finger slice.
		Run("touch " + string.Join(" ", targets.Select(t => Camera.main.WorldToScreenPoint(t.transform.position)).Select(p => FormattableString.Invariant($"{p.x} {p.y}"))));
	}

	static float Distance(GameObject a, GameObject b) => ((System.Numerics.Vector3)(a.transform.position - b.transform.position)).Length();

	// Runs frames until count launched shapes named kind... are in view, sliceable and clear of every other collider.
	static GameObject[] Launched(string kind, int count = 1) {
		// Allows at most 3000 frames. A shape counts only if every other collider is more than 10
		// units away; the reference check skips the shape's own collider. An empty kind matches
		// every name. More than count shapes may be returned.
		for (int i = 0; i < 3000; i++) {
			var shapes = All<Collider>().Select(c => c.gameObject).Where(g => g.name.StartsWith(kind) && g.tag == "cutble" && g.renderer.isVisible
				&& All<Collider>().All(c => c.gameObject == g || Distance(c.gameObject, g) > 10)).ToArray();
			if (shapes.Length >= count) return shapes;
			Engine.Frame(Program.FrameTime);
		}
		throw new Exception("no " + kind + " shape came into view");
	}

	[Fact]
	public void TitlePlayLoadsMenuHalfASecondLaterCreditsLoadsCreditsEscapeQuits() {
		Load("Tittle");
		Click("playGame");
		Run("wait 0.4");
		Assert.Contains(Engine.buttons, b => b.label == "Loading...");
		// Time.timeScale stays at 1 while the loading label is shown. At 0.4 seconds the scene is
		// still Tittle, and by 0.6 seconds it is Menu.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Tittle", Scene);
		Run("wait 0.2");
		Assert.Equal("Menu", Scene);
		Load("Tittle");
		Click("credits");
		Assert.Equal("Credits", Scene);
		Load("Tittle");
		Run("key escape");
		Assert.True(Engine.quit);
		// Engine.quit is static, so it is cleared here before later tests run.
		Engine.quit = false;
	}

	[Fact]
	public void CreditsBackButtonAndEscapeLoadTitle() {
		Load("Credits");
		Click("Back");
		Assert.Equal("Tittle", Scene);
		Load("Credits");
		Run("key escape");
		Assert.Equal("Tittle", Scene);
	}

	[Fact]
	public void SlicingTheMenuButtonLoadsItsLevelOncePauseLoadsNothingEscapeGoesToTitle() {
		Load("Menu");
		var score = GameObject.Find("Score").GetComponent<GUIText>();
		// A touch at 20, 20 hits nothing, so the score stays 0.
		Run("touch 20 20");
		Assert.Equal("0", score.text);
		var button = GameObject.Find("PlayButton");
		var level = button.GetComponent<loadLevel>();
		Touch(button);
		Assert.Equal("Finish", button.tag);
		Assert.Equal("1", score.text);
		Assert.True(GameObject.Find("GameController").audio.isPlaying);
		int before = loads;
		Run("wait 1");
		Assert.Equal("hardLove", Scene);
		Assert.Equal(before + 1, loads);
		Assert.True(level.LoadingIndicator.activeSelf);
		Assert.False(level.TextVisible.activeSelf || level.Slice1.activeSelf || level.Slice2.activeSelf);

		Load("Menu");
		level = GameObject.Find("PlayButton").GetComponent<loadLevel>();
		// With levelName set to "pause", slicing sets justOnce. Changing the name afterwards and
		// waiting must not load Credits, so the scene stays Menu.
		level.levelName = "pause";
		Touch(level.gameObject);
		Run("wait 0.5");
		Assert.True(level.justOnce);
		level.levelName = "Credits";
		Run("wait 0.3");
		Assert.Equal("Menu", Scene);
		Run("key escape");
		Assert.Equal("Tittle", Scene);
	}

	[Fact]
	public void SlicingALaunchedLoveShapeScoresOnceSplashesAndTwoFingersSliceToo() {
		Load("hardLove");
		var controller = All<GameController>()[0];
		var shape = Launched("love")[0];
		Touch(shape);
		Assert.Equal("Finish", shape.tag);
		Assert.Equal("1", controller.score.text);
		Assert.True(controller.audio.isPlaying);
		var splash = All<splashTextureChange>().Single();
		Assert.Equal("Splash" + shape.GetComponent<divideAndExplosive>().currentmaterial + "(Clone)", splash.gameObject.name);
		Assert.Equal(100, splash.transform.position.z - All<moveUpwards>().Single().transform.position.z, 3);
		// The shape is already tagged Finish, so a second touch adds nothing.
		Touch(shape);
		Assert.Equal("1", controller.score.text);

		controller.scoreMultiplayer = 2;
		var shapes = Launched("love", 2);
		Touch(shapes[0], shapes[1]);
		Assert.Equal("5 (x2)", controller.score.text);
		Assert.True(Math.Abs(controller.pointers[1].position.x - shapes[1].transform.position.x) < 5);
	}

	[Fact]
	public void ThreeMissesEndTheRoundOnceAndASlicedShapeIsNoMiss() {
		Load("hardLove");
		var shape = Launched("love")[0];
		// Removing the generator stops new launches. After 5 seconds no divideAndExplosive is left
		// and missCount is still 0, so the sliced shape was not counted as a miss.
		Object.Destroy(All<LoveShapeGenerator>()[0]);
		Touch(shape);
		Run("wait 5");
		Assert.Empty(All<divideAndExplosive>());
		Assert.Equal(0, GameController.missCount);

		Load("hardLove");
		var controller = All<GameController>()[0];
		// Steps frames until the third miss, capped at 3000, plus one more frame before the
		// end-of-round state is checked.
		for (int i = 0; i < 3000 && GameController.missCount < 3; i++) Engine.Frame(Program.FrameTime);
		Engine.Frame(Program.FrameTime);
		Assert.Equal(controller.missTex[3], controller.missDisplayerObject.guiTexture.texture);
		Assert.NotNull(controller.missDisplayerObject.GetComponent<shakeGameObjectPosition>());
		Assert.True(controller.audioMiss.isPlaying);
		Assert.True(controller.RateUs.activeSelf);
		Assert.False(controller.SlicedItemsParent.activeSelf || controller.SlowMotionGO.activeSelf || controller.DifficultIndicator.activeSelf);
		Assert.Equal(-8000, Physics.gravity.y);
		Assert.Equal("", controller.scoreStatic.text);
		Assert.False(controller.cam.audio.isPlaying);
		var last = All<LoveShapeGenerator>()[0].love;
		Run("wait 3");
		Assert.Single(All<gameObjectSizeIncrease>());
		Assert.Same(last, All<LoveShapeGenerator>()[0].love);
	}

	[Fact]
	public void TouchingABombEndsTheRoundSavesTheScoreAndShowsTheRetryMenuTwoSecondsLater() {
		Load("hardLove");
		var controller = All<GameController>()[0];
		GameObject bomb;
		while ((bomb = Launched("")[0]).name.StartsWith("love")) Touch(bomb);
		var score = controller.score.text;
		Touch(bomb);
		Assert.Null(GameObject.Find("bomb(Clone)"));
		Assert.Equal(score, controller.score.text);
		Assert.Equal(score, PlayerPrefs.GetString("hardLove"));
		Assert.NotNull(GameObject.Find("Splash5(Clone)"));
		Assert.NotNull(controller.cam.GetComponent<shakeGameObjectPosition>());
		Assert.True(controller.RateUs.activeSelf);
		// Between 0.9 and 1.1 seconds after the bomb, exactly one gameObjectSizeIncrease appears.
		Run("wait 0.9");
		Assert.Empty(All<gameObjectSizeIncrease>());
		Run("wait 0.2");
		Assert.Single(All<gameObjectSizeIncrease>());
	}

	[Fact]
	public void PauseOpensTheRetryMenuOnceAndItsButtonsReloadOrGoToMenu() {
		Load("hardLove");
		var controller = All<GameController>()[0];
		Click("pause");
		Assert.True(controller.RateUs.activeSelf);
		Run("key escape");
		Click("");
		Run("wait 3");
		var menu = All<gameObjectSizeIncrease>().Single().transform;
		Assert.Equal(1, menu.localScale.x);
		Assert.Equal(1, menu.up.y, 3);
		int before = loads;
		Touch(GameObject.Find("RetryButton"));
		Run("wait 1");
		Assert.Equal(before + 1, loads);
		Assert.Equal("hardLove", Scene);
		Click("pause");
		Run("wait 3");
		Touch(GameObject.Find("MenuButton"));
		Run("wait 1");
		Assert.Equal("Menu", Scene);
	}

	[Fact]
	public void EffectsRunWhereTheScenesPlaceThem() {
		// The bloom effect is off at a width of 800 and on at 801.
		Screen.width = 800;
		Load("Tittle");
		Assert.False(All<BloomAndLensFlares>()[0].enabled);
		Screen.width = 801;
		Load("Tittle");
		Assert.True(All<BloomAndLensFlares>()[0].enabled);
		Screen.width = 1280;
		Load("Tittle");
		var background = GameObject.Find("Background");
		Assert.Equal(1280, background.guiTexture.pixelInset.width);
		Assert.Equal(720, background.guiTexture.pixelInset.height);
		Assert.Null(background.GetComponent<setGuiTextureToFullScreen>());
		Assert.Null(GameObject.Find("Heart"));

		Load("hardLove");
		var score = GameObject.Find("Score").transform;
		var start = score.position;
		Touch(Launched("love")[0]);
		var splash = All<splashTextureChange>()[0];
		var material = splash.renderer.material;
		Run("wait 0.1");
		Assert.NotEqual(start, score.position);
		Run("wait 0.2");
		Assert.Equal(start, score.position);
		Assert.Null(score.GetComponent<shakeGameObjectPosition>());
		Assert.Empty(All<SpheresScript>());
		Run("wait 0.3");
		Assert.Empty(All<moveUpwards>());
		while (All<splashTextureChange>().Contains(splash)) Engine.Frame(Program.FrameTime);
		Assert.InRange(splash.i, -.01f, .01f);
		Assert.Equal(splash.i, material.GetColor("_TintColor").a);
	}
}
