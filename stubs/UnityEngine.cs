// Stand-in for the Unity engine: the members the game's scripts call, run as Unity runs them, and
// Engine, through which a host loads a scene and runs frames. Nothing is drawn; art is a name.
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
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color clear => new Color(0, 0, 0, 0);
	}

	public struct Quaternion
	{
		/// <summary>
		/// Stores the angles exactly as given, so a z of -90 reads back as -90, whereas Unity's
		/// eulerAngles returns angles between 0 and 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
	}

	public enum KeyCode
	{
		Space,
		Escape
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum HideFlags
	{
		None,
		HideAndDontSave
	}

	public class Object
	{
		public string name;
		public HideFlags hideFlags;

		/// <summary>
		/// Removes the object or component at once, whereas Unity destroys it at the end of the
		/// current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			else if (obj is GameObject gameObject && Engine.objects.Remove(gameObject))
			{
				foreach (Transform child in gameObject.transform.children)
				{
					Destroy(child.gameObject);
				}
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public List<Component> components = new();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Renderer renderer => GetComponent<Renderer>();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
				{
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake", null);
			return component;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= Engine.Call(component, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();

		public Component GetComponent(string type) => gameObject.components.FirstOrDefault(c => c.GetType().Name == type);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<(IEnumerator routine, float wake, int frame)> routines = new();

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), Engine.frameCount));
			}
		}
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		public List<Transform> children = new();
		public Quaternion rotation;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		/// <summary>
		/// Set only, with no getter: it adds this transform to the new parent's children without
		/// leaving the old parent, and null does nothing. Unity's parent can be read, and setting
		/// it to null detaches the transform.
		/// </summary>
		public Transform parent { set => value?.children.Add(this); }

		public Vector3 position
		{
			get => worldPosition;
			set
			{
				foreach (Transform child in children)
				{
					child.position += value - worldPosition;
				}
				worldPosition = value;
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector2 velocity;
		internal Vector2 force;

		public void AddForce(Vector2 force) => this.force += force;
	}

	public class Collider2D : Component
	{
	}

	public class BoxCollider2D : Collider2D
	{
		// A box of this size, centred on the object's position.
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Renderer : Component
	{
		public Material material = new();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material
	{
		public Color color;
		public Vector2 mainTextureOffset;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => Console.WriteLine(gameObject.name + " plays " + clip?.name);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Component
	{
		public bool enabled = true;
	}

	public class Animator : Component
	{
		public Dictionary<string, bool> flags = new();

		public void SetBool(string name, bool value) => flags[name] = value;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new();
		public int fontSize;
		public Font font;
	}

	public static class GUI
	{
		public static Color backgroundColor;
		public static List<(Rect rect, string text, int fontSize)> labels = new();

		public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text, style.fontSize));
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new();
		public static bool anyKeyDown => pressed.Count > 0;

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working directory.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs => prefs ??= File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.GetValueOrDefault(key);

		/// <summary>
		/// Writes the file on every call, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save runs or the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			prefs = null;
			File.Delete(file);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void Quit() => Engine.quit = true;

		public static void LoadLevel(string name) => Engine.level = name;
	}

	public static class Random
	{
		static System.Random random = new();

		/// <summary>
		/// Can never return max, whereas Unity's float Range can return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Resources
	{
		// An AudioClip when a file Resources/<path>.* ships with the build.
		public static Object Load(string path)
		{
			string folder = AppContext.BaseDirectory + "Resources/" + Path.GetDirectoryName(path), name = Path.GetFileName(path);
			return Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Length > 0 ? new AudioClip { name = name } : null;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type) => this.type = type;
	}

	// The host's side: it loads a scene, runs frames, presses keys and clicks objects.
	public static class Engine
	{
		public static List<GameObject> objects = new();
		public static bool quit;
		internal static string level;
		internal static int frameCount;
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void Load(string name)
		{
			objects.Clear();
			touching.Clear();
			quit = false;
			level = null;
			Scenes.Build(name);
		}

		public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++)
			{
				Frame(1 / 60f);
			}
		}

		public static void Press(KeyCode key)
		{
			Input.pressed.Add(key);
			Frame(1 / 60f);
		}

		public static void Mouse(string name, GameObject target) => Frame(1 / 60f, () => target.SendMessage("OnMouse" + name, null, SendMessageOptions.DontRequireReceiver));

		// One frame in Unity's order: Start, physics, mouse events, Update, coroutines, OnGUI, then
		// the keys are released and a pending LoadLevel is carried out.
		public static void Frame(float deltaTime, Action mouse = null)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			Physics(deltaTime);
			mouse?.Invoke();
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.started))
			{
				Call(behaviour, "Update", null);
			}
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				foreach (var due in behaviour.routines.Where(r => r.frame < frameCount && r.wake <= Time.time).ToArray())
				{
					behaviour.routines.Remove(due);
					if (objects.Contains(behaviour.gameObject))
					{
						behaviour.StartCoroutine(due.routine);
					}
				}
			}
			GUI.labels.Clear();
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				Call(behaviour, "OnGUI", null);
			}
			Input.pressed.Clear();
			if (level != null)
			{
				Load(level);
			}
		}

		static void Physics(float deltaTime)
		{
			foreach (Rigidbody2D body in Live<Rigidbody2D>())
			{
				// Bodies are never stopped by colliders, whereas Unity's physics pushes
				// overlapping non-trigger colliders apart.
				body.velocity += (Vector2.up * (-9.81f * body.gravityScale) + body.force) * deltaTime;
				body.force = new Vector2();
				body.transform.position += body.velocity * deltaTime;
			}
			BoxCollider2D[] colliders = Live<BoxCollider2D>().ToArray();
			HashSet<(Collider2D, Collider2D)> now = new();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					BoxCollider2D a = colliders[i], b = colliders[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					if (Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y && now.Add((a, b))
						&& !touching.Contains((a, b)) && (a.rigidbody2D != null || b.rigidbody2D != null))
					{
						Touch(a, b);
						Touch(b, a);
					}
				}
			}
			touching = now;
		}

		static void Touch(Collider2D self, Collider2D other)
		{
			// Both messages go to both objects for every new overlap that involves a Rigidbody2D.
			// Unity sends OnTriggerEnter2D only when one collider is a trigger, and never sends
			// the 3D OnCollisionEnter for 2D colliders.
			self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
			self.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject }, SendMessageOptions.DontRequireReceiver);
		}

		static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject o in objects.ToArray())
			{
				foreach (T component in o.components.OfType<T>().ToArray())
				{
					if (objects.Contains(o) && o.components.Contains(component))
					{
						yield return component;
					}
				}
			}
		}

		// Calls the method of that name, public or not, on a MonoBehaviour; one that returns an
		// IEnumerator runs as its coroutine.
		internal static bool Call(Component component, string method, object value)
		{
			MethodInfo info = component is MonoBehaviour ? component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (info == null)
			{
				return false;
			}
			if (info.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
			{
				((MonoBehaviour)component).StartCoroutine(routine);
			}
			return true;
		}
	}
}
