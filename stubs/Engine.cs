// Stand-in for the Unity engine's core: objects, components, behaviours and their messages,
// coroutines, time, transforms, scenes, resources and the frame loop that runs them. It draws
// nothing; the host (play/) builds each scene's layout in code and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static void Destroy(Object obj, float t = 0)
		{
			if (obj) Engine.doomed.Add((obj, Engine.time + t));
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type) => Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target is Component c ? c.gameObject : (GameObject)target;
			g.transform.root.gameObject.kept = true;
		}

		// Clones the object, its children and components with their field values; given a
		// component, returns the clone's component.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			GameObject copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return (T)(original is Component c ? copy.components[source.components.IndexOf(c)] : (Object)copy);
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var g = new GameObject(source.name) { tag = source.tag, _active = source._active };
			g.components.Clear();
			foreach (Component c in source.components)
			{
				// Fields are copied shallowly, so a field pointing into the original's hierarchy
				// still points there in the copy. Unity instead redirects such references to the
				// copy's own objects.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is Transform t) { g.transform = t; t._parent = null; t.children = new List<Transform>(); t.parent = parent; }
				if (k is MonoBehaviour b) { b.awoken = b.started = false; Engine.behaviours.Add(b); }
				g.components.Add(k);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, g.transform);
			return g;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool _active = true, prefab, kept;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; internal set; }

		// A Transform type among the given ones (RectTransform) becomes the object's transform.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type tt = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(tt);
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in types.Where(t => t != tt)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool active { get => _active; set { _active = value; if (value) Engine.Awake(this); } }
		public bool activeInHierarchy => _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) { Engine.behaviours.Add(b); Engine.Awake(this); }
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		/// <summary>
		/// Inactive children are included here, unlike Unity, whose GetComponentsInChildren skips
		/// inactive objects unless asked to include them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		public bool CompareTag(string t) => tag == t;

		// A name, or a path "/Root/Child" from a root; active objects of the scene only.
		public static GameObject Find(string name)
		{
			if (!name.StartsWith("/")) return Engine.Live().FirstOrDefault(g => g.name == name);
			string[] parts = name.Substring(1).Split('/');
			Transform t = Engine.Live().FirstOrDefault(g => g.transform.parent is null && g.name == parts[0])?.transform;
			for (int i = 1; t != null && i < parts.Length; i++)
				t = t.children.FirstOrDefault(c => c.gameObject.name == parts[i] && c.gameObject.activeInHierarchy);
			return t?.gameObject;
		}

		/// <summary>
		/// Any string is accepted: a tag that is not defined simply finds nothing and gives null
		/// here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);

		public Coroutine StartCoroutine(string methodName) =>
			Engine.Start(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Flags).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
		}
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the local offset.
		public Transform parent
		{
			get => _parent;
			// The world position follows the new parent, unlike Unity, whose parent setter keeps
			// the world position.
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}

		public Transform root => _parent is null ? this : _parent.root;

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent is null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, pivot;
		public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}

	public static class Time
	{
		public static float deltaTime => Engine.Step * Engine.timeScale;
		public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
		public static float realtimeSinceStartup => (float)Engine.realtime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Engine.Error(e); }
		/// <summary>
		/// Draws nothing, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.scene;
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
		public static void LoadLevelAsync(string name) { SceneManager.LoadScene(name); }
		/// <summary>
		/// Only prints the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) => registered.TryGetValue(path, out Object o) ? o : null;
	}

	// The host's side of the engine: one static world, its frame loop and its reset.
	public static class Engine
	{
		public const float Step = 0.02f;
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static readonly List<string> errors = new List<string>();
		public static int loads;
		internal static int frame;
		internal static double time, realtime;
		internal static float timeScale = 1;
		internal static bool building;
		internal static string nextScene, scene = "";

		public static void Reset()
		{
			foreach (GameObject g in objects) Kill(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); doomed.Clear(); errors.Clear();
			Physics.contacts.Clear(); Resources.registered.Clear(); PlayerPrefs.stored.Clear(); Input.Clear();
			SocialPlatforms.GameCenter.GameCenterPlatform.scores.Clear(); LocalNotification.scheduled.Clear();
			EventSystems.EventSystem.current.currentSelectedGameObject = null;
			Random.InitState(0);
			frame = 0; time = realtime = 0; timeScale = 1; nextScene = null; scene = "";
		}

		// Marks an object and its children as a prefab: kept out of the scene, never found or run.
		public static void Prefab(GameObject g)
		{
			g.prefab = true;
			foreach (Transform t in g.transform.children) Prefab(t.gameObject);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Frame();
		}

		public static void Frame()
		{
			frame++;
			realtime += Step;
			time += Step * timeScale;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (Live(b) && b.awoken && !b.started) { b.started = true; Send(b, "Start"); }
			}
			if (timeScale > 0) { Each("FixedUpdate"); Physics.Step(); }
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (!c.done && Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in doomed.ToList())
				if (d.at <= time + 1e-6) { doomed.Remove(d); Kill(d.obj); }
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			if (nextScene != null) Switch();
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.prefab && g.activeInHierarchy);
		static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && !b.gameObject.prefab && b.gameObject.activeInHierarchy;

		static void Each(string message)
		{
			for (int i = 0; i < behaviours.Count; i++)
				if (behaviours[i].started && Live(behaviours[i])) Send(behaviours[i], message);
		}

		// Messages are called by name, private ones too; an exception is printed and the game goes on.
		internal static void Send(Component c, string message, object arg = null)
		{
			if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
				methods[(c.GetType(), message)] = m = c.GetType().GetMethod(message, Flags);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		internal static void Error(Exception e)
		{
			string s = e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType + "." + e.TargetSite?.Name + ")";
			errors.Add(s);
			Console.WriteLine(s);
		}

		internal static void Awake(GameObject g)
		{
			if (building || g.prefab || g.destroyed || !g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (Transform t in g.transform.children.ToList()) Awake(t.gameObject);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c) => c.wait switch
		{
			Coroutine other => other.done,
			WaitForSeconds _ => frame > c.frame && time >= c.until - 1e-6,
			_ => frame > c.frame,
		};

		static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Error(e); return; }
			c.wait = c.routine.Current;
			c.frame = frame;
			if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
		}

		static void Kill(Object o)
		{
			// No OnDestroy message is sent to the destroyed behaviours, unlike Unity.
			o.destroyed = true;
			if (!(o is GameObject g)) return;
			g.transform.parent = null;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform.children.ToList()) Kill(t.gameObject);
		}

		// Every object not kept by DontDestroyOnLoad goes, then the registered layout is built and
		// woken once it is whole.
		static void Switch()
		{
			string name = nextScene;
			nextScene = null;
			if (!SceneManager.layouts.TryGetValue(name, out Action build)) { Error(new ArgumentException("no scene " + name)); return; }
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && !g.transform.root.gameObject.kept) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			scene = name;
			loads++;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToList()) Awake(g);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Filled by the host: the code that lays out each scene.
		public static readonly Dictionary<string, Action> layouts = new Dictionary<string, Action>();
		public static void LoadScene(string name) { Engine.nextScene = name; }
	}
}
