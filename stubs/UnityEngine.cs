// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI). It is not Unity: a plain frame loop with only
// the members that the game's scripts call, plus what the host in example/ needs to drive it (Engine, Input's
// fields, PlayerPrefs.path, the open TouchScreenKeyboard). Frames last 1/60 s; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public bool Intersects(Bounds o) => Math.Abs(center.x - o.center.x) <= (size.x + o.size.x) / 2
			&& Math.Abs(center.y - o.center.y) <= (size.y + o.size.y) / 2 && Math.Abs(center.z - o.center.z) <= (size.z + o.size.z) / 2;
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) { if (!(o is null)) Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o) => Engine.kept.Add(((o as Component)?.gameObject ?? (GameObject)o).Root());
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method on every script of the object, private ones included.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
		}

		/// <summary>
		/// A name is matched whole; Unity also reads a '/' in it as a path.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		float angle;
		public Vector3 localPosition, localScale = Vector3.one;

		public Transform parent
		{
			get => up;
			set { up?.children.Remove(this); up = value; value?.children.Add(this); }
		}
		public Vector3 position
		{
			// Adds the parent's position only; Unity also applies the parent's rotation and scale.
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}
		// Only the angle about z is kept; read back between 0 and 360, as Unity does.
		public Vector3 localEulerAngles
		{
			get => new Vector3(0, 0, (angle % 360 + 360) % 360);
			set => angle = value.z;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 TransformPoint(Vector3 point) => position + point;
	}

	public class RectTransform : Transform { }

	public class Collider : Behaviour
	{
		// Centred on the object, size 1 times its scale.
		public Bounds bounds
		{
			get { var s = transform.localScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
		}
	}

	public class BoxCollider : Collider { }
	public class Collider2D : Collider { }
	public class BoxCollider2D : Collider2D { }
	public class MeshRenderer : Behaviour { }

	public class Animator : Behaviour
	{
		public string state;
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	// Maps screen to world one to one.
	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = (cam ?? Camera.main).ScreenToWorldPoint(screenPoint) - rect.position;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) => this.type = type;
	}

	public enum KeyCode { Escape = 27 }

	// The host sets the mouse and the key pressed in this frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode? keyDown;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	// Kept in a key=value file at path (set by the host), or in memory where no path is set.
	public static class PlayerPrefs
	{
		public static string path;
		static Dictionary<string, string> prefs;

		public static Dictionary<string, string> All => prefs ??= path != null && File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static string GetString(string key) => All.TryGetValue(key, out var v) ? v : "";
		/// <summary>
		/// Saves to the file at once, where Unity writes prefs only on Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { All[key] = value; Save(); }
		public static void DeleteAll() { All.Clear(); Save(); }
		static void Save() { if (path != null) File.WriteAllLines(path, All.Select(p => p.Key + "=" + p.Value)); }
	}

	public enum TouchScreenKeyboardType { Default }

	// A device: the host types into the open keyboard's text.
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) => current = new TouchScreenKeyboard { text = text };
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			if (Engine.Scenes.ContainsKey(name)) Engine.pendingLevel = name;
			else Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not set up");
		}
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
	}

	// The host's side of the engine: the scenes it sets up, the objects, and the frames.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static GameObject pressed;
		public static bool quit;
		public static int frame;
		public static double time => frame / 60.0;
		internal static string pendingLevel;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<(MonoBehaviour who, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<(MonoBehaviour who, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static List<GameObject> Live() => objects.ToList();

		public static void Reset()
		{
			foreach (var o in Live()) Destroy(o);
			kept.Clear(); invokes.Clear(); routines.Clear(); touching.Clear();
			pressed = null; pendingLevel = null; quit = false;
			Input.mouseHeld = false; Input.keyDown = null; TouchScreenKeyboard.current = null;
		}

		// One frame; true when it ended by loading a scene.
		public static bool Frame()
		{
			frame++;
			var scripts = Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts) if (!s.awoken && Running(s, false)) { s.awoken = true; Call(s, "Awake"); }
			foreach (var s in scripts) if (!s.started && Running(s, true)) { s.started = true; Call(s, "Start"); }
			foreach (var s in scripts) if (s.started && Running(s, true)) Call(s, "Update");
			foreach (var s in scripts) if (s.started && Running(s, true)) Call(s, "OnGUI");
			foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList()) { invokes.Remove(i); if (i.who != null) Call(i.who, i.method); }
			foreach (var r in routines.Where(r => r.at <= time + 1e-6).ToList()) { routines.Remove(r); if (r.who != null) Resume(r.who, r.routine); }
			if (Input.mouseHeld && pressed != null && pressed.activeInHierarchy) pressed.SendMessage("OnMouseDrag");
			Triggers();
			Input.keyDown = null; // a key press lasts the one frame it is made in
			if (pendingLevel == null) return false;
			foreach (var o in Live()) if (o.transform.parent is null && !kept.Contains(o)) Destroy(o);
			var level = pendingLevel;
			pendingLevel = null;
			Console.WriteLine("[scene " + level + "]");
			Scenes[level]();
			return true;
		}

		static void Triggers()
		{
			var colliders = Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var (a, b) = (colliders[i], colliders[j]);
					// Only OnTriggerEnter2D is sent, never Stay or Exit, and with no check for
					// isTrigger or a Rigidbody2D, which Unity requires.
					if (!a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter2D", b);
					b.gameObject.SendMessage("OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static bool Running(MonoBehaviour s, bool needsEnabled) => s != null && s.gameObject.activeInHierarchy && (s.enabled || !needsEnabled);

		internal static void Resume(MonoBehaviour who, IEnumerator routine)
		{
			// Any yielded value other than WaitForSeconds waits zero time. A coroutine started in
			// Start, Update or an Invoke therefore resumes in the same frame's routine pass, where
			// Unity waits for the next frame.
			if (routine.MoveNext()) routines.Add((who, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		// A script's exception is printed and the frame goes on, as in Unity.
		internal static void Call(Component c, string method, object value = null)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || c.destroyed) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}

		/// <summary>
		/// Takes effect at once; Unity destroys at the end of the frame.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			var g = (GameObject)o;
			foreach (var part in g.components) part.destroyed = true;
			foreach (var t in g.transform.children.ToList()) Destroy(t.gameObject);
			g.transform.parent = null;
			objects.Remove(g);
		}
	}
}

namespace UnityEngine.UI
{
	// The mini game's canvas: the one UI type that the scripts importing UnityEngine.UI use.
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}
}
