// Stand-in for the Unity engine and renderer (UnityEngine), which cannot run here: a small runtime
// with no drawing. Frames, Start and Update, coroutines, messages, levels, colliders and animators
// run as they do in Unity; Runtime is the one static place where the host and the tests
// drive it. AndroidJavaClass and AndroidJavaObject stand in for the game's Android plug-in.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Runtime
	{
		public const float FrameLength = 1f / 30;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Log = new List<string>();
		public static Action<string> Output;
		public static Action<int> BuildLevel;
		public static Vector3 MousePosition;
		public static KeyCode? KeyDown;
		public static bool Quit;
		/// <summary>Only a test's own call sets this; then the store's market pays.</summary>
		public static bool MarketPays;

		internal static double Now;
		internal static int FrameCount;
		internal static int? PendingLevel;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until = double.MaxValue;
			public int frame = int.MaxValue;
			public bool endOfFrame;
		}

		public static void Reset()
		{
			PlayerPrefs.prefs.Clear();
			Log.Clear();
			Quit = false;
			MarketPays = false;
			KeyDown = null;
		}

		public static void Write(string line)
		{
			Log.Add(line);
			Output?.Invoke(line);
		}

		public static void Load(int level)
		{
			Objects.Clear();
			routines.Clear();
			doomed.Clear();
			PendingLevel = null;
			Write("level " + level + " loads");
			BuildLevel(level);
		}

		/// <summary>
		/// No Awake, OnEnable or LateUpdate is called in a frame, unlike Unity.
		/// </summary>
		public static void Frame()
		{
			FrameCount++;
			Now += FrameLength;
			foreach (var b in Live<MonoBehaviour>())
			{
				if (!b.started && b.enabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in Live<Behaviour>())
			{
				if (b.enabled)
					Call(b, "Update");
			}
			Resume(r => r.until <= Now + 1e-6 || r.frame < FrameCount);
			Resume(r => r.endOfFrame);
			KeyDown = null;
			foreach (var o in doomed)
			{
				if (o is Component c)
					c.gameObject.components.Remove(c);
				else
					Objects.Remove(o as GameObject);
			}
			routines.RemoveAll(r => doomed.Contains(r.owner) || doomed.Contains(r.owner.gameObject));
			doomed.Clear();
			if (PendingLevel.HasValue)
				Load(PendingLevel.Value);
		}

		/// <summary>
		/// Sends a message to every live script (of one object, where given) that has a method of that
		/// name; a method that returns IEnumerator is started as a coroutine.
		/// </summary>
		public static void Send(string message, GameObject on = null)
		{
			foreach (var b in Live<MonoBehaviour>().Where(b => on == null || b.gameObject == on))
			{
				if (Call(b, message) is IEnumerator routine)
					b.StartCoroutine(routine);
			}
		}

		static List<T> Live<T>() where T : Component
		{
			return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static object Call(Component target, string method)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return m == null ? null : m.Invoke(target, null);
		}

		internal static void Start(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.until = double.MaxValue;
			r.frame = int.MaxValue;
			r.endOfFrame = false;
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			if (r.body.Current is WaitForSeconds wait)
				r.until = Now + wait.seconds;
			else if (r.body.Current is WaitForEndOfFrame)
				r.endOfFrame = true;
			else
				r.frame = FrameCount;
		}

		/// <summary>
		/// Due routines resume whether or not their object is active. Unity stops a script's
		/// coroutines when its object is deactivated.
		/// </summary>
		static void Resume(Func<Routine, bool> due)
		{
			foreach (var r in routines.Where(due).ToList())
				Step(r);
		}

		internal static void Doom(Object obj)
		{
			doomed.Add(obj);
		}
	}

	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Runtime.Doom(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, as the cast shows; Unity also takes a
			// component and clones its object.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Runtime.Objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public bool activeSelf { get { return active; } }

		/// <summary>
		/// Only the flag changes. Unity would also send OnEnable or OnDisable to the object's
		/// scripts and stop their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>The live object of that name, or a blank placeholder standing for the scene's.</summary>
		public static GameObject Find(string name)
		{
			// Unity returns null where no active object has the name; here inactive objects are
			// found too.
			return Runtime.Objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name);
		}

		/// <summary>Adds a blank one where there is none and T is an engine or stand-in type.</summary>
		public T GetComponent<T>() where T : Component
		{
			// Unity's GetComponent returns null and never adds one.
			if (TryGetComponent(out T found) || typeof(T).Assembly != typeof(GameObject).Assembly)
				return found;
			return (T)Add(typeof(T) == typeof(Collider) ? typeof(BoxCollider) : typeof(T));
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = components.OfType<T>().FirstOrDefault();
			return component != null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Add(typeof(T));
		}

		Component Add(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Any(c => need.type.IsInstanceOfType(c)))
					Add(need.type);
			}
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, as Unity's enabled property
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Runtime.Start(this, routine);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public abstract class Collider : Component
	{
		/// <summary>
		/// Ignores the transform's scale, which Unity's world bounds take in.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, ((BoxCollider)this).size); } }
	}

	/// <summary>Has no size until the host places or drags its object.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// Unity gives a new box collider a nonzero size.
		/// </summary>
		public Vector3 size;
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		/// <summary>A box with no size touches nothing.</summary>
		public bool Intersects(Bounds other)
		{
			// Unity counts zero-size boxes that overlap. Here a zero x size on either box gives
			// false, so boxes of sizes 0 and 1 at one centre do not meet.
			bool sized = size.x > 0 && other.size.x > 0;
			return sized && Math.Abs(center.x - other.center.x) <= (size.x + other.size.x) / 2
				&& Math.Abs(center.y - other.center.y) <= (size.y + other.size.y) / 2
				&& Math.Abs(center.z - other.center.z) <= (size.z + other.size.z) / 2;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Playing again only keeps the flag, where Unity restarts the clip. isPlaying also does
		/// not turn false at a clip's end, only on Stop.
		/// </summary>
		public void Play()
		{
			if (!isPlaying)
				Debug.Log("sound: " + gameObject.name + " plays");
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>Plays a one-second clip: its time grows with game time while it is enabled.</summary>
	public class Animator : Behaviour
	{
		float time;

		void Update()
		{
			time += Time.deltaTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { normalizedTime = time };
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("particles: " + gameObject.name + " play");
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>The screen is the world's plane, one to one.</summary>
	public class Camera
	{
		public static readonly Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Runtime.MousePosition; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return Runtime.KeyDown == key;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, where Unity reports the real screen.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static bool showCursor = true;
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistent-data")).FullName; }
		}

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(int level)
		{
			Runtime.PendingLevel = level;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("opens " + url);
		}

		public static void Quit()
		{
			Runtime.Quit = true;
			Debug.Log("the game quits");
		}

		/// <summary>
		/// Writes no file, where Unity saves a PNG under that name.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("screenshot captured as " + filename);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Runtime.Write(Convert.ToString(message, CultureInfo.InvariantCulture) ?? "Null");
		}
	}

	public static class Time
	{
		/// <summary>
		/// Always one frame's length; Unity's varies with the real frame time.
		/// </summary>
		public static float deltaTime { get { return Runtime.FrameLength; } }
	}

	/// <summary>Lives in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static int GetInt(string key)
		{
			return prefs.TryGetValue(key, out var value) && value is int number ? number : 0;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public enum TextureFormat
	{
		RGB24
	}

	public struct Rect
	{
		/// <summary>
		/// Keeps none of its values, where Unity's Rect holds all four.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	/// <summary>Draws nothing: its PNG is a blank (black) image of its size.</summary>
	public class Texture2D : Object
	{
		readonly int width;
		readonly int height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;
			header[9] = 2;
			var pixels = new MemoryStream();
			using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
				zlib.Write(new byte[(width * 3 + 1) * height]);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			var number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(body);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32.HashToUInt32(body));
			png.Write(number);
		}
	}

	public class WWWForm
	{
		internal readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(fieldName + "=" + value);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			fields.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)");
		}
	}

	public class WWW
	{
		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	/// <summary>The game's Android plug-in class: its static calls give the plug-in's object.</summary>
	public class AndroidJavaClass
	{
		static readonly AndroidJavaObject plugin = new AndroidJavaObject();

		public AndroidJavaClass(string className)
		{
		}

		public T CallStatic<T>(string methodName)
		{
			return (T)(object)plugin;
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)plugin;
		}
	}

	/// <summary>The plug-in's object: logs each call with its arguments.</summary>
	public class AndroidJavaObject
	{
		internal AndroidJavaObject()
		{
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("plug-in: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
