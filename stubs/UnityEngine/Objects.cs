// Stand-in for the Unity engine: objects, game objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = NextId();
		internal static int NextId() => ++nextId;
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }
		public int GetInstanceID() => id;
		internal virtual bool Alive => !destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && o.Alive;
		/// <summary>
		/// Compares references only, so a destroyed object does not equal null through Equals here,
		/// while Unity's Equals treats it as null just as == does.
		/// </summary>
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => id;
		/// <summary>
		/// Returns the bare name, unlike Unity, which adds the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Host.Clone(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, t => { t.position = position; t.rotation = rotation; });
		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target) => Host.persistent.Add(target is Component c ? c.gameObject : (GameObject)target);
		public static Object FindObjectOfType(Type type) =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(c => type.IsInstanceOfType(c) && c);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag that is not defined is
		/// set.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			comps.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Host.building) return;
			if (!was && activeInHierarchy) Host.Activate(this);
			else if (was && !activeInHierarchy) Host.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			if (!Host.building && activeInHierarchy && c is Behaviour b) Host.Wake(b);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
		public T[] GetComponents<T>() => comps.Where(c => c && c is T).Cast<T>().ToArray();
		public Component GetComponent(string type) => comps.FirstOrDefault(c =>
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return (bool)c;
			return false;
		});

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		/// <summary>
		/// Matches the whole name only; Unity's Find also accepts a slash-separated path.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// A tag that is not defined gives no matches here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in comps.OfType<MonoBehaviour>().ToList())
				if (value == null) Host.Send(b, methodName); else Host.Send(b, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		internal override bool Alive => !destroyed && go != null && !go.destroyed;
		internal virtual void OnCloned() { }

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public Rigidbody rigidbody => go.rigidbody;
		public AudioSource audio => go.audio;
		public Animation animation => go.animation;
		public void SendMessage(string methodName) => go.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, live, started;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (Host.building || !awoken || !go.activeInHierarchy) return;
				if (value) Host.Enable(this); else Host.Disable(this);
			}
		}
		internal override void OnCloned() { awoken = live = started = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<(IEnumerator routine, double until, int frame)> routines = new List<(IEnumerator, double, int)>();
		internal List<(string method, double at)> invokes = new List<(string, double)>();
		internal override void OnCloned() { base.OnCloned(); routines = new List<(IEnumerator, double, int)>(); invokes = new List<(string, double)>(); }

		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.now + time));

		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Host.Find(GetType(), methodName).Invoke(this, null));
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Resume(this, routine);
			return new Coroutine();
		}
	}

	public sealed class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => _parent;
			// Keeps world position and rotation but leaves localScale unchanged, while Unity also
			// adjusts the local scale to keep the world scale.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParent(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}
		public Transform root => _parent is null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Searches only direct children by exact name; Unity's lookup also follows slash-separated
		/// paths.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent is null ? q : _parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (_parent is null ? p : _parent.InverseTransformPoint(p)) - localPosition;
			q = Quaternion.Inverse(localRotation) * q;
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}
		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent is null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Translate(float x, float y, float z) => position += TransformDirection(new Vector3(x, y, z));
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void LookAt(Transform target) => LookAt(target.position);
	}

	public sealed class Coroutine { }
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class ExecuteInEditMode : Attribute { }
}
