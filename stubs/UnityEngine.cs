// Stand-in for the Unity engine (namespace UnityEngine): objects and components, the frame loop,
// coroutines, input, time, orthographic cameras, raycasts against sphere colliders, a straight-line
// nav agent, sounds printed as text and PlayerPrefs kept in a text file. Only the members that the game
// and the console player call; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;
		internal bool dead;
		internal virtual bool gone => dead;
		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : !(b is null || b.gone) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		/// <summary>
		/// Only a GameObject can be cloned here; a Component fails the cast and throws. Unity
		/// clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);
		/// <summary>
		/// Destroying anything but a GameObject does nothing here, while Unity also removes
		/// components. Objects still go only at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { if (obj is GameObject g) Engine.doomed.Add(g); }
		internal Object Copy() => (Object)MemberwiseClone();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool gone => gameObject is null || gameObject.dead;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	/// <summary>World position and rotation; parent and children only group objects (moving a parent moves them).</summary>
	public class Transform : Component
	{
		Vector3 at;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation;
		/// <summary>
		/// Moving a transform moves its children by the same offset, but rotation is not passed
		/// down, unlike Unity, where children also turn with their parent.
		/// </summary>
		public Vector3 position { get => at; set { foreach (var c in children) c.position += value - at; at = value; } }
		/// <summary>
		/// The new parent gains the child, but the old parent keeps it among its children, unlike
		/// Unity, which moves it. A null parent throws here, where Unity unparents.
		/// </summary>
		public Transform parent { get => up; set { up = value; value.children.Add(this); } }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal bool self = true, inScene = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		/// <summary>Active itself and through all its parents.</summary>
		internal bool live => self && (transform.parent is null || transform.parent.gameObject.live);
		public bool active { get => self; set { self = value; Engine.Wake(this); } }
		public Animation animation => (Animation)GetComponent(typeof(Animation));

		public void SetActiveRecursively(bool state)
		{
			Set(state);
			Engine.Wake(this);
		}

		void Set(bool state)
		{
			self = state;
			foreach (var c in transform.children) c.gameObject.Set(state);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			Engine.Add(c);
			Engine.Wake(this);
			return c;
		}

		/// <summary>
		/// This matches the whole name only. Unity also takes a path with slashes through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.live);
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;
		public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, it = routine });
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The engine's loop: the scene's objects, its behaviours and coroutines, frame by frame.</summary>
	public static class Engine
	{
		public const float frameTime = 1f / 30;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;
		internal static string next;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public int frame;
			public double until;
		}

		public static void Reset()
		{
			Load(null);
			frame = 0;
			Time.now = 0;
			Time.timeScale = 1;
			Application.quitting = false;
			next = null;
			doomed.Clear();
		}

		/// <summary>Replaces the scene: every scene object goes, and the named scene's builder runs.</summary>
		public static void Load(string scene)
		{
			foreach (var g in objects.ToList()) Kill(g);
			behaviours.Clear();
			routines.Clear();
			if (scene == null) return;
			Application.loadedLevelName = scene;
			Console.WriteLine("scene " + scene);
			scenes[scene]();
		}

		public static void Frame()
		{
			frame++;
			foreach (var b in behaviours.ToList())
			{
				if (b.gone || !b.gameObject.inScene || !b.gameObject.live) continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			foreach (var r in routines.ToList())
			{
				if (r.owner.gone || !r.owner.gameObject.live) routines.Remove(r);
				else if (r.frame < frame && Time.now + 1e-6 >= r.until)
				{
					routines.Remove(r);
					Step(r);
				}
			}
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			behaviours.RemoveAll(b => b.gone);
			if (next != null)
			{
				string scene = next;
				next = null;
				Load(scene);
			}
			Time.now += frameTime * Time.timeScale;
			Input.pointer = null;
			Input.escape = false;
		}

		/// <summary>Runs a coroutine up to its next yield, and keeps it until it may go on.</summary>
		internal static void Step(Routine r)
		{
			if (!r.it.MoveNext()) return;
			r.frame = frame;
			r.until = r.it.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			routines.Add(r);
		}

		static void Call(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var m)) messages[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
		}

		internal static void Add(Component c)
		{
			c.gameObject.components.Add(c);
			if (c is MonoBehaviour b) behaviours.Add(b);
		}

		/// <summary>Awake for the behaviours of an active scene object (and its children) that have not had it.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.inScene || !g.live) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
			{
				b.awake = true;
				Call(b, "Awake");
			}
			foreach (var c in g.transform.children.ToList()) Wake(c.gameObject);
		}

		static void Kill(GameObject g)
		{
			if (g.dead) return;
			g.dead = true;
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awake)) Call(b, "OnDestroy");
			objects.Remove(g);
			foreach (var c in g.transform.children) Kill(c.gameObject);
		}

		/// <summary>Makes an object and its children a prefab: kept for Instantiate only, outside the scene.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			foreach (var c in g.transform.children) Prefab(c.gameObject);
			return g;
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = Copy(original, map);
			// Every field that referred into the original's hierarchy now refers to the clone's counterpart.
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Wake(clone);
			return clone;
		}

		static GameObject Copy(GameObject o, Dictionary<object, object> map)
		{
			var g = new GameObject(o.name) { tag = o.tag, self = o.self };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.position = o.transform.position;
			g.transform.rotation = o.transform.rotation;
			foreach (var c in o.components)
			{
				var k = (Component)c.Copy();
				if (k is MonoBehaviour b) b.awake = b.started = false;
				map[c] = k;
				k.gameObject = g;
				Add(k);
			}
			foreach (var c in o.transform.children) Copy(c.gameObject, map).transform.parent = g.transform;
			return g;
		}
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1;
		public static float time => (float)now;
		public static float deltaTime => Engine.frameTime * timeScale;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The input of this frame, set by the player. On a touch screen the first touch also drives the mouse.</summary>
	public static class Input
	{
		public static bool touchScreen, escape;
		public static TouchPhase? pointer;
		public static Vector3 mousePosition;
		/// <summary>
		/// Button and key arguments are ignored: there is one pointer and one key, Escape.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => pointer == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => pointer == TouchPhase.Ended;
		public static int touchCount => touchScreen && pointer != null ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { phase = pointer.Value, position = mousePosition };
		public static bool GetKeyDown(KeyCode key) => escape;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum DeviceType { Desktop, Handheld }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static bool quitting;
		public static void LoadLevel(string name) => Engine.next = name;
		public static void Quit()
		{
			Console.WriteLine("quit");
			quitting = true;
		}
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType;
	}

	/// <summary>Kept in a plain key=value text file, read when its path is set and written on each change.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static string path
		{
			set
			{
				file = value;
				values = File.Exists(value) ? File.ReadLines(value).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
		}
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Orthographic; the screen is 800 x 480 pixels, origin bottom-left; it sees along its transform.</summary>
	public class Camera : Component
	{
		public const float width = 800, height = 480;
		public float orthographicSize = 240;
		Vector3 right => transform.rotation * new Vector3(1, 0, 0);
		Vector3 up => transform.rotation * new Vector3(0, 1, 0);
		Vector3 forward => transform.rotation * new Vector3(0, 0, 1);
		float halfWidth => orthographicSize * width / height;

		public static Camera main => (Camera)Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.live)?.GetComponent(typeof(Camera));

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3(Vector3.Dot(d, right) / (2 * halfWidth) + 0.5f, Vector3.Dot(d, up) / (2 * orthographicSize) + 0.5f, Vector3.Dot(d, forward));
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + right * ((v.x - 0.5f) * 2 * halfWidth) + up * ((v.y - 0.5f) * 2 * orthographicSize) + forward * v.z;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * width, v.y * height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 s) => new Ray { origin = ViewportToWorldPoint(new Vector3(s.x / width, s.y / height, 0)), direction = forward };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public SphereCollider collider;
		public Transform transform => collider.transform;
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		/// <summary>The nearest sphere collider of an active scene object along the ray, within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (var o in Engine.objects)
			{
				if (!o.live || !(o.GetComponent(typeof(SphereCollider)) is SphereCollider s)) continue;
				var c = o.transform.position - ray.origin;
				float t = Vector3.Dot(c, ray.direction), h2 = s.radius * s.radius - (Vector3.Dot(c, c) - t * t);
				if (h2 < 0 || t + Math.Sqrt(h2) < 0) continue;
				// A ray that starts inside a sphere hits it at distance 0 here, whereas Unity's
				// raycast does not detect a collider that contains the ray's origin.
				float at = Math.Max(0, t - (float)Math.Sqrt(h2));
				if (at > distance) continue;
				distance = at;
				hit.collider = s;
			}
			return !(hit.collider is null);
		}
	}

	/// <summary>Moves its object straight to the destination at speed (scaled time); velocity is that motion per second.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		public float speed = 3.5f;
		public Vector3 velocity;
		Vector3 target;
		bool going, stopped;

		public void SetDestination(Vector3 target)
		{
			this.target = target;
			going = true;
		}

		public void Stop() => stopped = true;
		public void Resume() => stopped = false;

		/// <summary>
		/// The agent goes in a straight line at full speed, with no path, acceleration or stopping
		/// distance, unlike Unity's navigation.
		/// </summary>
		void Update()
		{
			velocity = Vector3.zero;
			if (!going || stopped || Time.deltaTime == 0) return;
			var d = target - transform.position;
			float step = speed * Time.deltaTime, left = d.magnitude;
			if (left <= step) going = false;
			else d = d * (step / left);
			transform.position += d;
			velocity = d * (1 / Time.deltaTime);
		}
	}

	public class Animation : Component
	{
		public string playing;
		/// <summary>
		/// Play only records the name; nothing is animated.
		/// </summary>
		public void Play(string animation) => playing = animation;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>The speaker's stand-in: prints the clip's name.</summary>
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
	}
}
