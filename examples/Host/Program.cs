// The start: a console host that does Unity's part and no more. It gives the engine stand-in the
// four scenes the scripts load, built from the game's own classes, and plays them from commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene builder below runs inside Host.Build when its scene loads, so every field it wires is
/// already set before any script's Awake or OnEnable runs; after that, each command advances the
/// game with Host.Step.
/// </summary>
static class Program
{
	/// <summary>
	/// The camera from the most recent MainCamera call. Button reads its pose, so MainMenu and Game
	/// call MainCamera before making any button; LevelSelection uses no camera.
	/// </summary>
	static Camera cam;

	static void Main()
	{
		// Scenes get indexes in the order they are added, so Splash is 0; a load by name matches
		// these strings.
		Host.AddScene("Splash", () => Obj("Splash").AddComponent<SplashScene>());
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("LevelSelection", LevelSelection);
		Host.AddScene("Game", Game);
		// The splash scene is built and woken here, but its Start first runs on the first Step,
		// which is the first command that steps.
		Host.LoadScene(0);
		Console.WriteLine("Commands: wait S | click X Y | drag X1 Y1 X2 Y2 | key NAME | call OBJECT METHOD [ARG] | move OBJECT X Y Z | pause true|false | show | quit");
		// The loop ends on quit, at end of input (ReadLine gives null), or when a script sets
		// QuitRequested.
		while (!Host.QuitRequested)
		{
			Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			// Runs of spaces count as one separator, so a text argument to call cannot itself hold
			// a space.
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			// Bad input ends up here: a missing argument gives IndexOutOfRangeException and a bad
			// number gives FormatException. The message is printed and the loop goes on.
			// Exceptions that scripts throw are already caught inside Host.Send.
			try { if (!Command(a)) break; }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
	}

	static bool Command(string[] a)
	{
		// Parsing with the invariant culture makes "1.5" read the same under any locale.
		float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
		switch (a[0])
		{
			// Run steps Math.Round(S * 60) frames, so wait 0.5 gives 30 frames.
			case "wait": Host.Run(F(1)); break;
			// One frame with the button held and one with it released. The press and the release
			// therefore fall in separate frames, where OnMouseDown, OnMouseUp and GUI.Button can
			// see them.
			case "click": Host.SetMouse(F(1), F(2), true); Host.Step(); Host.SetMouse(F(1), F(2), false); Host.Step(); break;
			case "drag":
				// Eleven held frames, i from 0 to 10, step the pointer in tenths from the start
				// point to the end point; drag 0 0 100 0 holds at x = 0, 10, … 100. A twelfth
				// frame then releases the button at the end point.
				for (int i = 0; i <= 10; i++) { Host.SetMouse(F(1) + (F(3) - F(1)) * i / 10, F(2) + (F(4) - F(2)) * i / 10, true); Host.Step(); }
				Host.SetMouse(F(3), F(4), false); Host.Step();
				break;
			case "key":
				// Key names are parsed ignoring case, so "key escape" works. The key is held for
				// one Step; its release only takes effect on the next frame that some later
				// command steps.
				var key = Enum.Parse<KeyCode>(a[1], true);
				Host.SetKey(key, true); Host.Step(); Host.SetKey(key, false);
				break;
			// The Step before the call lets freshly woken objects run Start. The Step after it
			// lets the call's effects, such as a requested scene load applied at the end of that
			// frame, take place.
			case "call": Host.Step(); Call(Host.FindAny(a[1]), a[2], a.Length > 3 ? a[3] : null); Host.Step(); break;
			// The Step lets Contacts see the new overlap. For example, "move Truck 0 0 30" puts
			// the truck inside the active level's pick-point trigger, which then gets
			// OnTriggerEnter.
			case "move": Host.FindAny(a[1]).transform.position = new Vector3(F(2), F(3), F(4)); Host.Step(); break;
			// OnApplicationPause goes to every runnable script at once, and no frame is stepped.
			case "pause": Host.SendPause(bool.Parse(a[1])); break;
			case "show": Show(); break;
			case "quit": return false;
			default: Console.WriteLine("? unknown command"); break;
		}
		return true;
	}

	/// <summary>What a UI button's On Click does: the named method of a script on the object, with an int, an object's name or a text.</summary>
	static void Call(GameObject target, string method, string arg)
	{
		// FindAny gives null for a name it does not know.
		if (target == null) { Console.WriteLine("? no such object"); return; }
		// Only public methods are searched, on every MonoBehaviour of the object in order. A
		// method must take no parameter when no argument is given and exactly one when one is. The
		// first method that fits is invoked and the search ends.
		foreach (var script in target.GetComponents<MonoBehaviour>())
			foreach (var m in script.GetType().GetMethods().Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1)))
			{
				Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
				// An int overload is skipped when the text is not a number, so "call X Load Menu"
				// can reach Load(string) while "call X Load 3" reaches Load(int).
				if (p == typeof(int) && !int.TryParse(arg, out _)) continue;
				// A GameObject parameter is looked up by name, giving null if no object has that
				// name. Any other parameter type gets the text unchanged.
				object value = p == null ? null : p == typeof(int) ? int.Parse(arg) : p == typeof(GameObject) ? Host.FindAny(arg) : (object)arg;
				m.Invoke(script, p == null ? null : new[] { value });
				return;
			}
		// Reached only when no script on the object had a method that fits.
		Console.WriteLine($"? {target.name} has no {method}");
	}

	static void Show()
	{
		// Active objects are listed in creation order. Their text comes from a TextMesh, or
		// failing that from a UI Text.
		foreach (var g in Host.Objects.Where(g => g.activeInHierarchy))
		{
			string text = g.GetComponent<TextMesh>()?.text ?? g.GetComponent<Text>()?.text;
			// Buttons show their screen point so that click can aim at them; a button placed at
			// (480, 400) reads back as about (480, 400, 10) while the camera has not moved. With
			// no Camera.main the point is left out.
			string at = g.GetComponent<DialogButton>() != null && Camera.main != null ? $" button at {Camera.main.WorldToScreenPoint(g.transform.position)}" : "";
			Console.WriteLine($"  {g.name}{at}{(text != null ? $" text \"{text}\"" : "")}");
		}
		// Step clears Drawn at the start of each frame, so this lists only the last frame's OnGUI
		// drawing.
		foreach (var d in Host.Drawn) Console.WriteLine($"  drawn {d.texture?.name} at {d.rect} turned {d.rotation}");
	}

	/// <summary>
	/// The parent is set before SetActive. An object built inactive, such as a dialog or a loading
	/// panel, is not woken by Build, and wakes only when a script activates it.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

	static void MainCamera()
	{
		// The tag is what lets Camera.main find this camera, and both Show and mouse picking go
		// through Camera.main.
		cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
	}

	/// <summary>A sprite button at a screen point, 10 units in front of the camera and moving with it.</summary>
	static DialogButton Button(string name, Transform parent, float x, float y)
	{
		var g = Obj(name, parent);
		// Depth 10 is measured along the camera's view. On a 960 x 640 screen with a 60 degree
		// field of view, (480, 400) maps to 0 across and 10 × tan 30° × 0.25 ≈ 1.44 units above
		// the view centre.
		g.transform.position = cam.ScreenToWorldPoint(new Vector3(x, y, 10));
		g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(120, 60), new Rect(0, 0, 120, 60), new Vector2(0.5f, 0.5f));
		return g.AddComponent<DialogButton>();
	}

	static void MainMenu()
	{
		MainCamera();
		var menu = Obj("MainMenu");
		// The exit dialog starts inactive, so its scripts wake only when it is shown.
		var exit = Add<ExitDialouge>("ExitDialog", null, false);
		exit.gameObject.AddComponent<UIButtonHelper>();
		var script = menu.AddComponent<MainMenuScript>();
		script.playButton = Button("Play", cam.transform, 480, 400);
		script.feedback = Button("Feedback", cam.transform, 200, 100);
		script.moreApps = Button("MoreApps", cam.transform, 380, 100);
		script.removeAds = Button("RemoveAds", cam.transform, 580, 100);
		script.restore = Button("Restore", cam.transform, 760, 100);
		script.clicksound = menu.AddComponent<AudioSource>();
		script.exitDialouge = exit;
		var manager = menu.AddComponent<MainMenuManager>();
		// The manager and the menu script share the one RemoveAds button object.
		manager.removeAds = script.removeAds.gameObject;
		manager.exitDlg = exit.gameObject;
	}

	static void LevelSelection()
	{
		var select = Add<SelectLevel>("SelectLevel");
		// Each call gives ten sprites named kind1 to kind10 over blank 200 x 120 textures, so
		// drawn output can be told apart by name.
		Sprite[] Pictures(string kind) => Enumerable.Range(1, 10).Select(i => Sprite.Create(new Texture2D(200, 120) { name = kind + i }, new Rect(0, 0, 200, 120), new Vector2(0.5f, 0.5f))).ToArray();
		// Ten separate root objects, each with an Image, named kind1 to kind10.
		Image[] Images(string kind) => Enumerable.Range(1, 10).Select(i => Add<Image>(kind + i)).ToArray();
		select.images1 = Pictures("Picture");
		select.images2 = Pictures("Number");
		select.levelButtons = Images("LevelButton");
		select.locksPerLevelButton = Images("Lock");
		select.mainImage = Add<Image>("MainImage");
		select.lockImage = Add<Image>("LockImage");
		select.levelNumber = Add<Image>("LevelNumber");
		select.lockDialouge = Obj("LockDialog", null, false);
		select.loading = Obj("Loading", null, false);
		select.objectiveText = Add<Text>("ObjectiveText");
		select.asCLick = select.gameObject.AddComponent<AudioSource>();
	}

	static void Game()
	{
		MainCamera();
		var hud = Obj("HUD", cam.transform);
		var truck = Obj("Truck");
		// The Player tag is the same string each pick point's ObjectTag is set to below.
		truck.tag = "Player";
		// Contacts reports an overlap only when one side has a Rigidbody, so the truck needs one
		// to reach the pick-point triggers.
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
		var drive = truck.AddComponent<VehicleControl>();
		var follow = cam.gameObject.AddComponent<SmoothFollow>();
		follow.target = truck.transform;

		var controls = Obj("Controls", hud.transform);
		// Both pedals drive the same VehicleControl on the truck.
		Button("Accelrate", controls.transform, 860, 80).gameObject.AddComponent<Accelrate>().driveScript = drive;
		Button("ApplyBreak", controls.transform, 100, 80).gameObject.AddComponent<ApplyBreak>().driveScript = drive;
		var vehicle = Add<Vehicle>("Vehicle");
		vehicle.controls = controls;
		vehicle.vehicle = truck;
		vehicle.arrow = Obj("Arrow");
		var arrow = vehicle.arrow.AddComponent<Arrow>();
		var vehicles = Add<VehicleManager>("VehicleManager");
		// Nine entries all point at the one Vehicle, so every vehicle index gives the same truck.
		vehicles.vehicleList = Enumerable.Repeat(vehicle, 9).ToArray();

		var levels = Add<LevelManager>("LevelManager");
		var targets = new Transform[10];
		for (int i = 0; i < 10; i++)
		{
			// GetChild(i) on the next line finds this object only because each level is the i-th
			// child added to LevelManager.
			Obj("Level" + (i + 1), levels.transform).AddComponent<LinkedLevels>();
			var pick = Add<PickPointObjective>("PickPoint" + (i + 1), levels.transform.GetChild(i));
			pick.transform.position = new Vector3(0, 0, 30);
			pick.ObjectTag = "Player";
			pick.isLastObjective = true;
			pick.ObjectiveText = "Reach the pick point";
			var box = pick.gameObject.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// All ten triggers sit at z 27 to 33. The truck's 2 x 2 x 4 box overlaps one when the
			// truck's position has 25 < z < 35, |x| < 4 and |y| < 3.
			box.size = new Vector3(6, 4, 6);
			// targets[i] is level i + 1's pick point, which SetInitialTargetsForArrow receives
			// below.
			targets[i] = pick.transform;
		}
		var arrowTargets = Add<SetInitialTargetsForArrow>("ArrowTargets");
		arrowTargets.arrow = arrow;
		arrowTargets.arrowsTargets = targets;
		levels.arrowScript = arrow;
		levels.veichleManager = vehicles;

		var play = Add<GamePlayManager>("GamePlayManager");
		play.testMode = false;
		play.vmgr = vehicles;
		play.levelsManager = levels;
		// The level clock writes into a TextMesh on the HUD, which follows the camera.
		var clock = Add<TextMesh>("LevelTime", hud.transform);
		clock.gameObject.AddComponent<LevelTime>().levelManager = levels;

		var pauseDialog = Add<PauseDialouge>("PauseDialog", cam.transform, false);
		var pause = Button("Pause", hud.transform, 900, 600).gameObject.AddComponent<PauseScipt>();
		pause.pauseDialouge = pauseDialog.gameObject;
		pause.gamePlayManager = play;
		// The pause button and the pause dialog hold references to each other.
		pauseDialog.pauseScript = pause;
		pauseDialog.resumeButton = Button("Resume", pauseDialog.transform, 480, 400);
		pauseDialog.restart = Button("PauseRestart", pauseDialog.transform, 480, 300);
		pauseDialog.mainMenu = Button("PauseMainMenu", pauseDialog.transform, 480, 200);
		pauseDialog.loading = Obj("PauseLoading", pauseDialog.transform, false);

		// The game-over dialog starts inactive under the camera.
		var over = Add<GameOverDialouge>("GameOverDialog", cam.transform, false);
		levels.gameOverDialouge = over.gameObject;
		over.gameObject.AddComponent<AudioSource>();
		over.levelCompleteText = Obj("LevelCompleteText", over.transform);
		over.levelFailText = Add<TextMesh>("LevelFailText", over.transform).gameObject;
		// This is the same Controls object that the Vehicle holds.
		over.normalControls = controls;
		over.craneControls = Obj("CraneControls");
		over.common2d = hud;
		over.gameOver = Obj("GameOverPanel", over.transform);
		over.next = Button("Next", over.gameOver.transform, 680, 200);
		over.restart = Button("Restart", over.gameOver.transform, 480, 200);
		over.mainMenu = Button("MainMenu", over.gameOver.transform, 280, 200);
		var rate = Add<RateUsScript>("RateUsDialog", over.transform);
		over.rateUsDilouge = rate.gameObject;
		// The rate dialog and the game-over dialog share one panel object.
		rate.gameover = over.gameOver;
		rate.ilikeit = Button("ILikeIt", rate.transform, 300, 300);
		rate.notNow = Button("NotNow", rate.transform, 480, 300);
		rate.feedback = Button("RateFeedback", rate.transform, 660, 300);
		// FindAny returns the first object with a given name. In this scene that is this "Loading"
		// object, since the level-selection object of the same name was destroyed when its scene
		// unloaded.
		over.loading = Obj("Loading", over.transform, false);
	}
}
