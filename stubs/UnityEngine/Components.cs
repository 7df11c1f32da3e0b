// Stand-in for the Unity engine: camera, plain box physics, renderers, sound, animation, textures and the GUI record.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => (float)Screen.width / Screen.height;
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (l.z * Tan * Aspect) + 1) * Screen.width / 2, (l.y / (l.z * Tan) + 1) * Screen.height / 2, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var l = new Vector3((s.x * 2 / Screen.width - 1) * s.z * Tan * Aspect, (s.y * 2 / Screen.height - 1) * s.z * Tan, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Every collider except BoxCollider is a unit box scaled by lossyScale here. MeshCollider
		/// and WheelCollider therefore ignore any mesh or wheel shape, unlike Unity.
		/// </summary>
		internal virtual (Vector3 min, Vector3 max) Box()
		{
			Vector3 h = Abs(transform.lossyScale) / 2, c = transform.position;
			return (c - h, c + h);
		}
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		internal Rigidbody attached
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box stays aligned to the world axes and ignores rotation, unlike Unity's oriented
		/// BoxCollider.
		/// </summary>
		internal override (Vector3 min, Vector3 max) Box()
		{
			Vector3 h = Abs(Vector3.Scale(size, transform.lossyScale)) / 2, c = transform.TransformPoint(center);
			return (c - h, c + h);
		}
	}
	public class MeshCollider : Collider { }
	public class WheelCollider : Collider { public float motorTorque; }

	/// <summary>
	/// No simulation runs here: velocity, drag and centerOfMass are stored but never move the body,
	/// unlike Unity.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public float drag;
		public Vector3 centerOfMass;
	}
	public class HingeJoint : Component { public Rigidbody connectedBody; }

	public class Collision
	{
		public readonly Collider collider;
		internal Collision(Collider other) { collider = other; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast(new Ray(origin, direction), out hit, maxDistance);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = RaycastAll(ray, maxDistance).FirstOrDefault();
			return hit.collider != null;
		}
		public static RaycastHit[] RaycastAll(Ray ray) => RaycastAll(ray, float.PositiveInfinity);

		static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Host.Colliders())
			{
				var (min, max) = c.Box();
				float near = 0, far = float.PositiveInfinity;
				bool inside = true, missed = false;
				for (int a = 0; a < 3 && !missed; a++)
				{
					float o = Get(ray.origin, a), d = Get(ray.direction, a), lo = Get(min, a), hi = Get(max, a);
					inside &= o > lo && o < hi;
					if (Math.Abs(d) < 1e-9f) { missed = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				if (!missed && !inside && near <= maxDistance)
					hits.Add(new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class TextMesh : Component { public string text = ""; }

	public class AudioClip : Object { }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where a clip that does not loop stops by
		/// itself at its end.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animation : Behaviour
	{
		string playing;
		public bool isPlaying => playing != null;
		public bool IsPlaying(string name) => playing == name;
		public bool Play() => Play("");
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) => playing = animation;
		public void Stop() => playing = null;
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
	}
	public class ParticleAnimator : Component { public float sizeGrow; }
	public class GUITexture : Behaviour { public Rect pixelInset; }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture { }
	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, unlike Unity, which gives null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		public readonly Shader shader;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => (float)values[name];
		public void SetVector(string name, Vector4 value) => values[name] = value;
		public Vector4 GetVector(string name) => (Vector4)values[name];
	}
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat) => Host.Blits.Add((source, dest, mat));
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState active = new GUIStyleState(); }
	public class GUISkin : Object { public GUIStyle button = new GUIStyle(); }

	public static class GUI
	{
		internal static float rotation;
		public static int depth;
		public static Color color = Color.white;
		public static GUISkin skin;
		public static void DrawTexture(Rect position, Texture image) => Host.Drawn.Add((image, position, rotation));
		/// <summary>True when the mouse went up inside the rect this frame, in GUI coordinates (y down).</summary>
		public static bool Button(Rect position, string text)
		{
			DrawTexture(position, skin?.button.active.background);
			// A release inside the rect is enough here wherever the press began; Unity's button
			// also needs the press to start on it.
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}
	public static class GUIUtility
	{
		/// <summary>
		/// Only the angle is added to the recorded rotation and the pivot is ignored, unlike Unity,
		/// which rotates the GUI matrix around it.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.rotation += angle;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.png beside the built assembly; null where there is no file.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Unlike Unity, only the big-endian width and height at bytes 16 and 20 of the PNG
			// header are read. The result is a blank texture, or, when a GUISkin is asked for, a
			// skin whose active button background is that texture.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] b = new byte[24];
			using (var s = File.OpenRead(file)) s.ReadExactly(b, 0, 24);
			int Int(int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
			var texture = new Texture2D(Int(16), Int(20)) { name = path };
			if (systemTypeInstance != typeof(GUISkin)) return texture;
			var skin = new GUISkin { name = path };
			skin.button.active.background = texture;
			return skin;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class Text : Behaviour { public string text = ""; }
}
