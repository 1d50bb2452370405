// A plain stand-in for the Unity engine, not Unity: only the members src/ calls, plus the frame
// loop (Engine), input and scene list that the example's host drives. Its rules are in
// shared/JOBS.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2 { public float x, y; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion {}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color blue = new Color { b = 1, a = 1 }, gray = new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public enum FontStyle { Normal, Bold }
	public enum ForceMode { Acceleration }
	public enum ScaleMode { ScaleAndCrop, ScaleToFit }
	public enum TouchPhase { Began, Ended }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android }

	public class GameObject
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string name, tag = "Untagged";
		public bool active = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.active && g.name == name); }
		/// <summary>
		/// A method name that no component has is skipped without a word, unlike Unity, where
		/// SendMessage by default reports an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value) { foreach (var c in components.ToArray()) c.Call(methodName, value); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		// Calls the named method if this component has it; an IEnumerator one runs as a coroutine.
		internal void Call(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : args) as IEnumerator;
			if (r != null)
				Engine.StartCoroutine(this, r);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.InvokeRepeating(this, methodName, time, repeatRate); }

		public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
		{
			// The clone gets a new Transform at the given position and rotation and nothing else,
			// unlike Unity, which copies every component of the original.
			var clone = new GameObject(original.gameObject.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone.transform;
		}

		public static void Destroy(GameObject obj) { Engine.destroyed.Add(obj); }
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		/// <summary>
		/// Always (0, 0, 1) whatever the rotation, unlike Unity, where forward turns with the
		/// transform.
		/// </summary>
		public Vector3 forward { get { return new Vector3(0, 0, 1); } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1, angularDrag = 0.05f;
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * Time.deltaTime; }
	}

	public struct JointSpring { public float damper; }

	public class WheelCollider : Component
	{
		public float suspensionDistance, radius = 0.5f;
		public JointSpring suspensionSpring;
	}

	public class Collider : Component {}
	public class Collision { public GameObject gameObject; }
	public class AudioClip { public string name; }
	public class Texture { public string name; }
	public class Texture2D : Texture {}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class Animation : Component
	{
		public void Play(string animation) { Console.WriteLine("animation: " + gameObject.name + " " + animation); }
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Color color;
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
		public FontStyle fontStyle;
	}

	public static class GUI
	{
		// What OnGUI drew in the last frame, for the host to print.
		public static List<string> drawn = new List<string>();
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { drawn.Add(image.name + " " + position.width); }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	public class Camera : Component
	{
		/// <summary>
		/// The first camera on any active object, with no tag check, unlike Unity, which returns a
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.Active<Camera>().FirstOrDefault(); } }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public static class Physics
	{
		// The screen maps 1:1 to x, y; a collider's box is its position +/- localScale / 2.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = Engine.Active<Collider>().FirstOrDefault(c => Math.Abs(ray.origin.x - c.transform.position.x) <= c.transform.localScale.x / 2
				&& Math.Abs(ray.origin.y - c.transform.position.y) <= c.transform.localScale.y / 2) };
			return hit.collider != null;
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Touch[] touches = new Touch[0];
		public static KeyCode key;
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Both ignore the button number and return the same flag, unlike Unity, where
		/// GetMouseButtonDown is true only in the frame the press begins.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseButton; }
		public static bool GetMouseButton(int button) { return mouseButton; }
		public static bool GetKeyDown(KeyCode keyCode) { return key == keyCode; }
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>
	/// A field the host may set, otherwise fixed at 640, unlike Unity, where width is read-only and
	/// follows the real screen.
	/// </summary>
	public static class Screen { public static int width = 640; }

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, unlike Unity, which keeps the values between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed sixtieth of a second scaled by timeScale, unlike Unity, which measures each real
		/// frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60; } }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The host's side: scene loading, one frame at a time, coroutines and repeated invokes.
	public static class Engine
	{
		public static Action<string> build;
		public static bool quit;
		internal static string pending;
		internal static List<GameObject> destroyed = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Repeat> repeats = new List<Repeat>();
		static float clock;

		class Routine { public Component owner; public IEnumerator body; public float wait; }
		class Repeat { public Component owner; public string method; public float next, rate; }

		public static void Load(string name)
		{
			GameObject.scene.Clear();
			routines.Clear();
			repeats.Clear();
			destroyed.Clear();
			pending = null;
			Application.loadedLevelName = name;
			build(name);
		}

		internal static void StartCoroutine(Component owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext())
				routines.Remove(r);
			else
				r.wait = r.body.Current is WaitForSeconds ? ((WaitForSeconds)r.body.Current).seconds : 0;
		}

		internal static void InvokeRepeating(Component owner, string method, float time, float rate)
		{
			repeats.Add(new Repeat { owner = owner, method = method, next = clock + time, rate = rate });
		}

		// The components of active objects, each checked as it comes up.
		static IEnumerable<Component> Live()
		{
			foreach (var g in GameObject.scene.ToArray())
				foreach (var c in g.components.ToArray())
					if (g.active)
						yield return c;
		}

		internal static IEnumerable<T> Active<T>() where T : Component { return Live().OfType<T>(); }

		public static void Frame()
		{
			// Coroutines started during this frame first resume in the next one.
			var running = routines.ToArray();
			GUI.drawn.Clear();
			foreach (var c in Live())
				if (!c.started)
				{
					c.started = true;
					c.Call("Awake");
					c.Call("Main");
					c.Call("Start");
				}
			foreach (var c in Live())
				c.Call("Update");
			foreach (var r in repeats.ToArray())
				if (clock >= r.next)
				{
					r.next += r.rate;
					r.owner.Call(r.method);
				}
			foreach (var r in running)
				if (r.owner.active && routines.Contains(r) && (r.wait -= Time.deltaTime) <= 0)
					Step(r);
			foreach (var c in Live())
				c.Call("OnGUI");
			clock += Time.deltaTime;
			foreach (var g in destroyed)
			{
				GameObject.scene.Remove(g);
				routines.RemoveAll(r => r.owner.gameObject == g);
			}
			destroyed.Clear();
			Input.mouseButton = false;
			Input.touches = new Touch[0];
			Input.key = KeyCode.None;
			if (pending != null)
				Load(pending);
		}
	}
}
