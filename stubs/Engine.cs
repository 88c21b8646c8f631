// Stand-in for the Unity engine (UnityEngine), which can't be had here: objects, scripts, the frame
// loop, levels, input, prefs and logging, plain, plus UnityHost, the host side that the example and
// the tests use to build levels, run frames, hold keys and report contacts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only null tests false here; Unity's also makes a destroyed object test false.
		/// </summary>
		public static implicit operator bool(Object o) { return o is not null; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			UnityHost.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			var scripts = transform.GetComponentsInChildren(typeof(MonoBehaviour), true);
			var before = scripts.Select(s => s.gameObject.activeInHierarchy).ToArray();
			activeSelf = value;
			// Unlike Unity, OnEnable and OnDisable also reach scripts whose enabled is false,
			// whenever their object's active state in the hierarchy changes.
			for (int i = 0; i < scripts.Length; i++)
				if (before[i] != scripts[i].gameObject.activeInHierarchy)
					UnityHost.Invoke(scripts[i], value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Unlike Unity, a name containing slashes is not read as a path.
		/// </summary>
		public static GameObject Find(string name) => UnityHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string type) => AddComponent(typeof(Component).Assembly.GetType("UnityEngine." + type));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// No Awake is called, which Unity calls on a new script before OnEnable.
			if (activeInHierarchy) UnityHost.Invoke(c, "OnEnable");
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();

		// Calls the method, public or private, on every script of this object; an error when none has it.
		public void SendMessage(string method, object value = null)
		{
			bool heard = false;
			foreach (var c in components.ToArray()) heard |= UnityHost.Invoke(c, method, value);
			if (!heard) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return new Component[0];
			return gameObject.components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(t => t.GetComponentsInChildren(type, includeInactive))).ToArray();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity's property;
		/// it only decides whether the frame loop calls the script.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position and rotation, as Unity does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				// Only position and rotation are restored; Unity also adjusts localScale to keep
				// the world scale.
				position = p; rotation = r;
			}
		}

		public Transform root => parent == null ? this : parent.root;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition);
			set => localPosition = parent == null ? value : parent.worldToLocalMatrix.MultiplyPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				var local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parent == null ? local : parent.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				var s = new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z);
				var local = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, s)
					* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one)
					* Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
				return parent == null ? local : local * parent.worldToLocalMatrix;
			}
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Vector3 point)
		{
			if ((point - position).magnitude > 0) rotation = Quaternion.LookRotation(point - position);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step, the same in Update and FixedUpdate; Unity's follows real frame time.
		/// </summary>
		public static float deltaTime => UnityHost.step;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => UnityHost.held.Contains(key);
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform => UnityHost.platform;
		// Takes effect at the end of the frame, as in Unity.
		public static void LoadLevel(int index) { UnityHost.pendingLevel = index; }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	// Kept as key=value lines in a plain text file in the working folder, so they survive a restart.
	public static class PlayerPrefs
	{
		public const string FileName = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			// Writes the whole file on every set; Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	// The device's Java bridge: CallStatic and GetStatic hand back an object of the class, Call prints the call.
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string method, params object[] args) { Debug.Log("Java " + className + "." + method + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string method, params object[] args) => (T)(object)new AndroidJavaObject(className);
		public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject(className);
	}

	// The host's side: Unity's player, which the example and the tests play.
	public static class UnityHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static int? pendingLevel;
		static List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		public static float step = 0.02f;
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void Level(int index, string name, Action build) { levels[index] = (name, build); }

		// Unloads the level that is open (its scripts hear OnDisable) and builds the one at index.
		public static void Open(int index)
		{
			foreach (var o in objects.ToArray())
				if (o.activeInHierarchy) foreach (var c in o.components) Invoke(c, "OnDisable");
			// Scripts get no OnDestroy when their level closes, which Unity would send.
			objects.Clear();
			pendingLevel = null;
			Application.loadedLevel = index;
			Application.loadedLevelName = levels[index].name;
			Time.timeSinceLevelLoad = 0;
			levels[index].build();
		}

		public static GameObject Get(string name) => objects.FirstOrDefault(o => o.name == name);

		public static void Hold(KeyCode key) { held.Add(key); }

		// An answer that arrives on the next frame, as a store's does.
		public static void Later(Action action) { nextFrame.Add(action); }

		public static void Contact(GameObject a, GameObject b, bool begins)
		{
			string message = begins ? "OnTriggerEnter" : "OnTriggerExit";
			// Sent whatever the colliders' trigger settings; Unity raises these only for a trigger
			// collider with a rigidbody involved.
			foreach (var c in a.components.OfType<MonoBehaviour>().ToArray()) Invoke(c, message, b.collider);
			foreach (var c in b.components.OfType<MonoBehaviour>().ToArray()) Invoke(c, message, a.collider);
		}

		public static void Frame()
		{
			var due = nextFrame;
			nextFrame = new List<Action>();
			due.ForEach(a => a());
			Time.timeSinceLevelLoad += step;
			foreach (var s in Scripts()) if (!s.started) { s.started = true; Invoke(s, "Start"); }
			// One FixedUpdate per frame, and physics only moves active bodies by velocity times
			// step, with no gravity or collision; Unity runs fixed steps on their own clock.
			foreach (var s in Scripts()) Invoke(s, "FixedUpdate");
			foreach (var o in objects.Where(o => o.activeInHierarchy && o.rigidbody))
				o.transform.position += o.rigidbody.velocity * step;
			foreach (var s in Scripts()) Invoke(s, "Update");
			foreach (var s in Scripts()) Invoke(s, "LateUpdate");
			held.Clear();
			if (pendingLevel.HasValue) Open(pendingLevel.Value);
		}

		static IEnumerable<MonoBehaviour> Scripts() =>
			objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
				.Where(s => s.enabled && s.gameObject.activeInHierarchy && s.gameObject.components.Contains(s));

		// Calls a script's method by name, with or without its one parameter; false when it has none.
		internal static bool Invoke(Component target, string name, object value = null)
		{
			var key = (target.GetType(), name, value != null);
			if (!methods.TryGetValue(key, out var m))
			{
				var all = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => x.Name == name);
				methods[key] = m = all.FirstOrDefault(x => x.GetParameters().Length == (value != null ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			}
			if (m == null) return false;
			var p = m.GetParameters();
			try
			{
				m.Invoke(target, p.Length == 0 ? null : new[] { value is IConvertible && p[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, p[0].ParameterType) : value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}
}
