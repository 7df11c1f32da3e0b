using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine and game state, builds its objects as a scene does, and
/// fails if a script threw.
/// </summary>
public abstract class Scene : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Scene()
	{
		Host.Reset();
		GameConstants.levelNo = 1;
		GameConstants.levelUnlockedNo = 3;
		GameConstants.CurrentGameMode = GameMode.FreeMode;
		GameConstants.totalCoins = 0;
		GameConstants.Reset();
		busanimation.check = false;
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Host.Exceptions);
	}

	protected string Log => log.ToString();

	protected static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	protected static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

	protected static Camera MainCamera()
	{
		var cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		return cam;
	}

	/// <summary>A sprite button of 120 x 60 at a screen point, 10 units in front of a camera at the origin.</summary>
	protected static DialogButton Button(string name, float x, float y, GameObject parent = null)
	{
		var g = Obj(name, parent);
		g.transform.position = new Vector3((x / 480 - 1) * 10 * Tan * 1.5f, (y / 320 - 1) * 10 * Tan, 10);
		g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(120, 60), new Rect(0, 0, 120, 60), new Vector2(0.5f, 0.5f));
		return g.AddComponent<DialogButton>();
	}
	static readonly float Tan = (float)Math.Tan(Math.PI / 6);

	protected static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	protected static void Build(Action build)
	{
		Host.Build(build);
		Host.Step();
	}

	protected static void Click(float x, float y)
	{
		Host.SetMouse(x, y, true);
		Host.Step();
		Host.SetMouse(x, y, false);
		Host.Step();
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Host.Step();
	}

	protected static int Count(string text, string part) => text.Split(part).Length - 1;

	/// <summary>A level manager with one vehicle and an inactive game-over dialog, as the Game scene joins them.</summary>
	protected static LevelManager Levels(int count = 1)
	{
		var manager = Add<LevelManager>("LevelManager");
		for (int i = 1; i <= count; i++) Obj("Level" + i, manager.gameObject);
		var vehicle = Add<Vehicle>("Vehicle");
		vehicle.controls = Obj("Controls");
		vehicle.vehicle = Obj("Truck");
		vehicle.vehicle.AddComponent<Rigidbody>();
		manager.veichleManager = Add<VehicleManager>("VehicleManager");
		manager.veichleManager.vehicleList = Enumerable.Repeat(vehicle, 9).ToArray();
		manager.gameOverDialouge = Obj("GameOverDialog", null, false);
		return manager;
	}
}
