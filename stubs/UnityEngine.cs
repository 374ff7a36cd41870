// Stand-in for the Unity engine, which cannot be had here: only what the game's scripts call,
// and the frame loop, input and GUI that a host (the example, the tests) drives in the engine's place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object o) => Engine.doomed.Add(o);

		// clones the original's object and its components into the scene, returning the clone's counterpart
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// The clone keeps the source's name, where Unity appends "(Clone)". Its components are
			// MemberwiseClone copies whose reference fields point at the same objects, without
			// Unity's remapping of references within the copied object.
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original == source ? copy : copy.components[source.components.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public List<Component> components = new List<Component>();

		public GameObject(string name = null, params Type[] types)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (Type t in types) AddComponent(t);
			Engine.scene.Add(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		/// <summary>
		/// Never throws. Unity gives null for a tag no object has, but throws for a tag missing
		/// from its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		/// <summary>
		/// Components without the method are skipped silently, where Unity's default
		/// RequireReceiver option logs an error when no component has it.
		/// </summary>
		public void SendMessage(string message, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.call(c, message, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);
		public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
		public bool IsInvoking(string method) => Engine.invokes.Any(i => i.who == this && i.method == method);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles => rotation.eulerAngles;
		// both in the object's own space
		public void Translate(Vector3 translation) => position = position + rotation * translation;
		public void Rotate(Vector3 euler) => rotation = rotation * Quaternion.Euler(euler.x, euler.y, euler.z);
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Velocity is only stored: no frame moves the body by it or applies gravity, unlike
		/// Unity's physics.
		/// </summary>
		public Vector3 velocity;
		public bool isKinematic, useGravity;
		// a unit mass: the force, turned by the body's rotation, goes into its velocity at once
		public void AddRelativeForce(Vector3 force) => velocity = velocity + transform.rotation * force;
	}

	public class Renderer : Component { public Material material; }
	public class Material : Object { }
	public class AudioClip : Object { }
	public class Font : Object { }
	public class GUISkin : Object { public Font font; }

	public class AudioSource : Component
	{
		public AudioClip played;
		public void PlayOneShot(AudioClip clip, float volume) => played = clip;

		// an object of its own plays the clip, outliving the caller's
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject player = new GameObject("one shot audio", typeof(AudioSource));
			player.transform.position = position;
			player.GetComponent<AudioSource>().PlayOneShot(clip, volume);
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Collision(GameObject other, Vector3 point) { gameObject = other; contacts = new[] { new ContactPoint { point = point } }; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal static Vector3 cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion turn(float degrees, float ax, float ay, float az)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		// about z first, then x, then y, as the engine turns
		public static Quaternion Euler(float x, float y, float z) => turn(y, 0, 1, 0) * turn(x, 1, 0, 0) * turn(z, 0, 0, 1);

		public Vector3 eulerAngles => new Vector3(
			degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.cross(u, v) * 2;
			return v + t * q.w + Vector3.cross(u, t);
		}
	}

	public struct Color
	{
		public float r, g, b;
		public static Color white => new Color { r = 1, g = 1, b = 1 };
		public static Color red => new Color { r = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		static GUISkin chosen, builtIn = new GUISkin();
		// null gives the default skin, as in the engine
		public static GUISkin skin { get => chosen ?? builtIn; set => chosen = value; }
		public static Color color;
		// for the host: the labels drawn in the last frame; the clicks and typed text for the next one
		public static List<string> labels = new List<string>(), clicks = new List<string>();
		public static string typed;

		public static void Label(Rect position, string text) => labels.Add(text);
		public static bool Button(Rect position, string text) => clicks.Remove(text);

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (typed == null) return text;
			return typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// A fixed instance in no scene, where Unity's Camera.main looks up the enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main = new Camera();
		// the world's origin lies in the middle of a fixed 800 x 600 screen
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x + 400, p.y + 300, p.z);
	}

	public static class Input
	{
		// for the host: axis values, and the keys held in this frame and the last
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> keys = new HashSet<string>(), before = new HashSet<string>();

		/// <summary>
		/// The set value comes back at once, 0 when unset, where Unity's keyboard axes ramp toward
		/// it over several frames.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyDown(string name) => keys.Contains(name) && !before.Contains(name);
		public static bool GetKeyUp(string name) => !keys.Contains(name) && before.Contains(name);
	}

	public static class Time
	{
		// a power of two, so that seconds add up exactly
		public static float deltaTime = 1f / 32, time;
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();
		public static int Range(int min, int max) => numbers.Next(min, max);
	}

	public static class Application
	{
		public static int loadedLevel;
		internal static int? next;
		// for the host: builds the level of that index once the scene is cleared
		public static Action<int> loader;
		public static void LoadLevel(int index) => next = index;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for the process only, unlike Unity, which writes the values to disk.
		/// </summary>
		static Dictionary<string, string> kept = new Dictionary<string, string>();
		public static string GetString(string key) => kept.GetValueOrDefault(key, "");
		public static void SetString(string key, string value) => kept[key] = value;
		public static void DeleteAll() => kept.Clear();
	}

	// the engine's frame loop, for the host
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static List<(MonoBehaviour who, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

		// messages reach private methods too
		internal static void call(Component c, string message, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (c is MonoBehaviour && m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			invokes.RemoveAll(i => !scene.Contains(i.who.gameObject));
			GameObject[] now = scene.ToArray();
			foreach (GameObject g in now)
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					if (started.Add(m)) call(m, "Start");
			// FixedUpdate runs once per frame here, while Unity runs it zero or more times per
			// frame at its own fixed step.
			foreach (GameObject g in now) g.SendMessage("FixedUpdate");
			foreach (GameObject g in now) g.SendMessage("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToArray())
			{
				invokes.Remove(i);
				call(i.who, i.method);
			}
			GUI.labels.Clear();
			foreach (GameObject g in now) g.SendMessage("OnGUI");
			// the end of the frame: what was destroyed goes, and a level that was asked for is loaded
			foreach (Object o in doomed)
			{
				if (o is Component c) c.gameObject.components.Remove(c);
				scene.Remove(o as GameObject);
			}
			doomed.Clear();
			Input.before = new HashSet<string>(Input.keys);
			GUI.clicks.Clear();
			GUI.typed = null;
			if (Application.next is int level)
			{
				Application.next = null;
				scene.Clear();
				Application.loadedLevel = level;
				Application.loader(level);
			}
		}
	}
}
