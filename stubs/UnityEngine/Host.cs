// Stand-in for the Unity engine: the player loop and the few members a host (the start, or a test) uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
		internal static bool building;
		internal static object pendingLoad;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo[]> methods = new Dictionary<(Type, string, int), MethodInfo[]>();
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
		static GameObject mouseTarget;
		static int frame;

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<(Texture texture, Rect rect, float rotation)> Drawn = new List<(Texture, Rect, float)>();
		/// <summary>What Graphics.Blit copied in the last frame.</summary>
		public static readonly List<(Texture source, RenderTexture destination, Material material)> Blits = new List<(Texture, RenderTexture, Material)>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static readonly List<string> LoadRequests = new List<string>();
		/// <summary>Exceptions thrown by scripts: printed and kept, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects;

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		public static void LoadScene(int index) => Load(index);
		public static void SetMouse(float x, float y, bool held) { Input.mousePosition = new Vector3(x, y, 0); Input.held = held; }
		/// <summary>Touches for the next frame only.</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches.Clear(); Input.touches.AddRange(touches); }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }
		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
		public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SendPause(bool paused) => Broadcast("OnApplicationPause", paused);
		/// <summary>An object by name, inactive ones too.</summary>
		public static GameObject FindAny(string name) => objects.FirstOrDefault(g => g.name == name);

		/// <summary>Makes objects as a scene does: Awake and OnEnable come once the whole build has run.</summary>
		public static void Build(Action build)
		{
			int first = objects.Count;
			building = true;
			try { build(); } finally { building = false; }
			foreach (var g in objects.Skip(first).ToList())
				if (g.activeInHierarchy)
					WakeSelf(g);
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0 && !QuitRequested; i--) Step();
		}

		/// <summary>
		/// Each Step is one frame. Unlike Unity, no FixedUpdate is sent, contacts are found after
		/// LateUpdate instead of in a physics step, and OnGUI is called once per frame instead of
		/// once per GUI event.
		/// </summary>
		public static void Step()
		{
			frame++;
			// Time moves only when a host steps, by Time.deltaTime each frame, and not with the
			// clock as in Unity.
			Time.now += Time.deltaTime;
			Time.sinceLoad += Time.deltaTime;
			Drawn.Clear();
			Blits.Clear();
			var list = objects.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
			foreach (var b in list.Where(b => Runnable(b) && !b.started)) { b.started = true; Send(b, "Start"); }
			Each(list, "Update");
			foreach (var b in list.Where(Runnable))
			{
				var routines = b.routines.Where(r => r.frame < frame && Due(r.until)).ToList();
				b.routines.RemoveAll(routines.Contains);
				foreach (var r in routines) Resume(b, r.routine);
				var invokes = b.invokes.Where(i => Due(i.at)).ToList();
				b.invokes.RemoveAll(invokes.Contains);
				foreach (var i in invokes) Send(b, i.method);
			}
			Each(list, "LateUpdate");
			Contacts();
			MouseEvents();
			foreach (var b in list.Where(b => Runnable(b) && b.started)) { GUI.rotation = 0; Send(b, "OnGUI"); }
			foreach (var b in list.Where(b => Runnable(b) && b.GetComponent<Camera>() is Camera c && c.enabled))
				Send(b, "OnRenderImage", new RenderTexture(), new RenderTexture());
			foreach (var d in destroys.Where(d => Due(d.at)).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
			Input.wasHeld = Input.held;
			Input.touches.Clear();
			var load = pendingLoad;
			pendingLoad = null;
			if (load != null) Load(load);
		}

		public static void Reset()
		{
			foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(g);
			objects.Clear(); persistent.Clear(); scenes.Clear(); destroys.Clear(); contacts.Clear();
			Drawn.Clear(); Blits.Clear(); OpenedUrls.Clear(); LoadRequests.Clear(); Exceptions.Clear();
			mouseTarget = null; pendingLoad = null; building = QuitRequested = false; frame = 0;
			Time.now = Time.sinceLoad = 0; Time.timeScale = 1;
			Input.held = Input.wasHeld = false; Input.mousePosition = Vector3.zero;
			Input.touches.Clear(); Input.keys.Clear(); Input.axes.Clear();
			SetScreen(960, 640); Screen.orientation = ScreenOrientation.LandscapeLeft;
			Application.platform = RuntimePlatform.WindowsEditor; Application.loadedLevel = 0; Application.loadedLevelName = "";
			PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "unity-stand-in-test-prefs.txt");
			PlayerPrefs.Clear();
			GUI.rotation = 0; GUI.depth = 0; GUI.color = Color.white; GUI.skin = null;
		}

		static void Load(object key)
		{
			int index = key is int i ? i : scenes.FindIndex(s => s.name == (string)key);
			LoadRequests.Add(key.ToString());
			if (index < 0 || index >= scenes.Count) { Console.WriteLine($"[scene] LoadLevel({key}): no such scene in this host"); return; }
			foreach (var g in objects.Where(g => g.transform.parent is null && !persistent.Contains(g)).ToList()) DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			Time.sinceLoad = 0;
			contacts.Clear();
			mouseTarget = null;
			Console.WriteLine($"[scene] loaded {index} \"{scenes[index].name}\"");
			Build(scenes[index].build);
		}

		/// <summary>A time reached, allowing for the rounding of sixtieths of a second.</summary>
		static bool Due(double at) => Time.now >= at - 1e-6;
		static bool Runnable(MonoBehaviour b) => b && b.enabled && b.awoken && b.go.activeInHierarchy;
		static void Each(List<MonoBehaviour> list, string message)
		{
			foreach (var b in list.Where(b => Runnable(b) && b.started)) Send(b, message);
		}
		internal static void Broadcast(string message, params object[] args)
		{
			foreach (var b in objects.SelectMany(g => g.comps).OfType<MonoBehaviour>().Where(Runnable).ToList()) Send(b, message, args);
		}
		static void Message(GameObject g, string message, params object[] args)
		{
			foreach (var b in g.comps.OfType<MonoBehaviour>().Where(Runnable).ToList()) Send(b, message, args);
		}

		/// <summary>The method a message names, most derived first, private ones too.</summary>
		internal static MethodInfo Find(Type type, string name, params object[] args)
		{
			if (!methods.TryGetValue((type, name, args.Length), out var found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length == args.Length));
				methods[(type, name, args.Length)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
		}
		internal static void Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour)) return;
			try { Find(b.GetType(), message, args)?.Invoke(b, args); }
			catch (Exception e) { Report(e); }
		}
		static void Report(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Exceptions.Add(e);
			Console.WriteLine($"[exception] {e.GetType().Name}: {e.Message}\n{e.StackTrace?.Split('\n').FirstOrDefault()}");
		}

		internal static void Resume(MonoBehaviour b, IEnumerator routine)
		{
			try { if (!routine.MoveNext()) return; }
			catch (Exception e) { Report(e); return; }
			double until = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			b.routines.Add((routine, until, frame));
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && b.go.activeInHierarchy) Enable(b);
		}
		internal static void Enable(Behaviour b) { if (!b.live) { b.live = true; Send(b, "OnEnable"); } }
		internal static void Disable(Behaviour b)
		{
			if (b.live) { b.live = false; Send(b, "OnDisable"); }
		}
		static void WakeSelf(GameObject g)
		{
			foreach (var b in g.comps.OfType<Behaviour>().ToList()) if (b) Wake(b);
		}
		internal static void Activate(GameObject g)
		{
			WakeSelf(g);
			foreach (var c in g.transform.children.ToList()) if (c.gameObject.active) Activate(c.gameObject);
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (var b in g.comps.OfType<Behaviour>().ToList())
			{
				Disable(b);
				if (b is MonoBehaviour m) m.routines.Clear();
			}
			foreach (var c in g.transform.children.ToList()) if (c.gameObject.active) Deactivate(c.gameObject);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj) destroys.Add((obj, Time.now + delay));
		}
		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g)
			{
				if (g.activeInHierarchy) Deactivate(g);
				DestroyTree(g);
				g.transform.SetParent(null);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b) { Disable(b); if (b.awoken) Send(b, "OnDestroy"); }
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
		}
		static void DestroyTree(GameObject g)
		{
			foreach (var c in g.transform.children.ToList()) DestroyTree(c.gameObject);
			foreach (var b in g.comps.OfType<Behaviour>().Where(b => b.awoken).ToList()) Send(b, "OnDestroy");
			g.destroyed = true;
			objects.Remove(g);
			persistent.Remove(g);
		}

		internal static Object Clone(Object original, Action<Transform> place)
		{
			var map = new Dictionary<Object, Object>();
			var source = original is Component oc ? oc.gameObject : (GameObject)original;
			bool wasBuilding = building;
			building = true;
			var copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			place?.Invoke(copy.transform);
			foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
			building = wasBuilding;
			if (!building && copy.activeInHierarchy) Activate(copy);
			return map[original];
		}
		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = g;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			foreach (var c in source.comps.Where(c => !(c is Transform)))
			{
				// The copy is shallow. Lists and arrays that hold no reference into the cloned
				// tree stay shared between the original and the copy, unlike Unity's Instantiate,
				// which gives the copy its own serialized arrays.
				var k = (Component)memberwiseClone.Invoke(c, null);
				k.go = g;
				k.id = Object.NextId();
				k.OnCloned();
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (var child in source.transform.children) CloneTree(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}
		/// <summary>References into the cloned tree point at the copies, as Unity's Instantiate does.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
					else if (f.GetValue(c) is Object[] array && array.Any(e => e is object && map.ContainsKey(e)))
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] is object && map.TryGetValue(copy[i], out var e)) copy[i] = e;
						f.SetValue(c, copy);
					}
				}
		}

		internal static List<Collider> Colliders() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Collider>().Where(c => c.enabled && c).ToList();

		/// <summary>Boxes that begin to overlap this frame, with a Rigidbody on one side, get OnTriggerEnter or OnCollisionEnter.</summary>
		static void Contacts()
		{
			var cols = Colliders();
			var now = new HashSet<(int, int)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = a.attached, rb = b.attached;
					// Only the start of an overlap is reported: Unity's Stay and Exit messages are
					// never sent here.
					if ((ra is null && rb is null) || (!(ra is null) && ReferenceEquals(ra, rb))) continue;
					var (amin, amax) = a.Box();
					var (bmin, bmax) = b.Box();
					if (amin.x >= bmax.x || bmin.x >= amax.x || amin.y >= bmax.y || bmin.y >= amax.y || amin.z >= bmax.z || bmin.z >= amax.z) continue;
					now.Add((a.id, b.id));
					if (contacts.Contains((a.id, b.id))) continue;
					if (a.isTrigger || b.isTrigger) { Message(a.gameObject, "OnTriggerEnter", b); Message(b.gameObject, "OnTriggerEnter", a); }
					else { Message(a.gameObject, "OnCollisionEnter", new Collision(b)); Message(b.gameObject, "OnCollisionEnter", new Collision(a)); }
				}
			contacts = now;
		}

		static void MouseEvents()
		{
			// Only OnMouseDown, OnMouseDrag and OnMouseUp are sent; Unity's OnMouseEnter,
			// OnMouseOver, OnMouseExit and OnMouseUpAsButton never are.
			if (Input.GetMouseButtonDown(0))
			{
				var cam = Camera.main;
				mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
				if (mouseTarget) Message(mouseTarget, "OnMouseDown");
			}
			else if (Input.GetMouseButton(0) && mouseTarget) Message(mouseTarget, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && mouseTarget) { Message(mouseTarget, "OnMouseUp"); mouseTarget = null; }
		}
	}
}
