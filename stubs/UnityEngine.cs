// A plain stand-in of the Unity engine, with only what the game's scripts, the example and the
// tests call. Unity is not rebuilt: the host (the example, the tests) creates the objects, calls
// their methods through SendMessage and moves Time and the mouse; nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal float destroyAt = float.PositiveInfinity;
		internal virtual bool alive => Time.time < destroyAt;

		/// <summary>
		/// With no delay, Destroy makes the object false at once here, since alive compares
		/// Time.time with destroyAt. Unity destroys it only after the current frame's Update loop.
		/// </summary>
		public static implicit operator bool(Object obj) => obj is not null && obj.alive;

		public static GameObject Instantiate(GameObject original) =>
			Instantiate(original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.components.Clear();
			foreach (var c in original.components) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SendMessage("Awake");
			// Start runs here during Instantiate, whereas Unity calls it later, before the copy's
			// first Update.
			copy.SendMessage("Start");
			return copy;
		}

		/// <summary>The object leaves the scene t seconds later by Time.time.</summary>
		public static void Destroy(Object obj, float t = 0) {
			// A destroyed component goes on working here, because Component.alive follows its
			// GameObject; Unity removes the component.
			obj.destroyAt = Time.time + t;
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;

		/// <summary>A prefab (inScene false) stays out of the scene until it is instantiated.</summary>
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			AddComponent<Transform>();
			if (inScene) scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Call(c, "Awake", null);
			return c;
		}

		public void SendMessage(string methodName, object value = null) {
			// A message with no receiver is skipped silently here, while Unity's default
			// SendMessage logs an error for it.
			foreach (var c in components.ToList()) Call(c, methodName, value);
		}

		internal static object Call(Component c, string methodName, object value) {
			var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		/// <summary>
		/// An unknown tag gives an empty array here, whereas Unity throws for a tag not defined in
		/// its Tag Manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(go => go && go.tag == tag).ToArray();

		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool alive => gameObject.alive;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		public void Translate(float x, float y, float z) {
			position += new Vector3(x, y, z);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the coroutine through; each WaitForSeconds moves Time.time on.</summary>
		public void StartCoroutine(string methodName) {
			// The coroutine runs to its end inside this call here. Unity runs it only to its first
			// yield and resumes it in later frames.
			var routine = (IEnumerator)GameObject.Call(this, methodName, null);
			while (routine.MoveNext())
				if (routine.Current is WaitForSeconds wait) Time.time += wait.seconds;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	}

	public struct Color {
		public static Color red => new Color();
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>A box collider: size is the box, centred on the transform.</summary>
	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public float distance;
		public Transform transform => collider.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider is not null;
	}

	public static class Physics2D {
		/// <summary>The nearest collider still in the scene, on a layer in the mask, whose box
		/// the ray crosses within distance; a zero direction tests the origin point alone.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0) {
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			var dir = length > 0 ? new Vector2(direction.x / length, direction.y / length) : direction;
			var best = new RaycastHit2D { distance = float.PositiveInfinity };
			foreach (var go in GameObject.scene) {
				var box = go.GetComponent<Collider2D>();
				if (!go || box == null || (layerMask & 1 << go.layer) == 0) continue;
				Vector3 p = go.transform.position;
				float enter = 0, exit = float.PositiveInfinity;
				if (Slab(origin.x, dir.x, p.x, box.size.x / 2, ref enter, ref exit)
					&& Slab(origin.y, dir.y, p.y, box.size.y / 2, ref enter, ref exit)
					&& enter <= exit && enter <= distance && enter < best.distance)
					best = new RaycastHit2D { collider = box, distance = enter };
			}
			return best;
		}

		static bool Slab(float origin, float dir, float centre, float half, ref float enter, ref float exit) {
			float min = centre - half, max = centre + half;
			if (dir == 0) return origin >= min && origin <= max;
			float a = (min - origin) / dir, b = (max - origin) / dir;
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
			return true;
		}
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
		/// <summary>Screen and world are the same here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public static class Input {
		/// <summary>Set by the host.</summary>
		public static Vector3 mousePosition;
		public static bool mouseButton, mouseButtonDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseButton;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { ints[key] = value; }
		/// <summary>
		/// Values live only in memory here and Save does nothing, while Unity writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { ints.Clear(); }
	}

	public class Animator : Component {
		/// <summary>The hash of the state played last.</summary>
		public int state;
		public void Play(int stateNameHash) { state = stateNameHash; }
		/// <summary>
		/// This is not Unity's hash, and string.GetHashCode changes between runs on .NET, so hashes
		/// compare only within one run.
		/// </summary>
		public static int StringToHash(string name) => name.GetHashCode();
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) =>
			Console.WriteLine($"sound {clip?.name} at {position}");
	}

	public static class Application {
		static readonly List<string> levels = new List<string>();
		public static string loadedLevelName;
		public static int loadedLevel => levels.IndexOf(loadedLevelName);

		public static void LoadLevel(int index) => LoadLevel(levels[index]);

		/// <summary>The objects of the current scene leave it; scenes are not written, so nothing new is loaded.</summary>
		public static void LoadLevel(string name) {
			foreach (var go in GameObject.scene) Object.Destroy(go);
			GameObject.scene.Clear();
			if (!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			Console.WriteLine($"level {name} loaded");
		}

		public static void ExternalEval(string script) => Console.WriteLine($"page eval: {script}");

		/// <summary>
		/// This only prints here, whereas Unity passes the call to the hosting web page.
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) =>
			Console.WriteLine($"page call: {functionName}({string.Join(", ", args)})");
	}
}
