// Stand-in for the Unity engine (not Unity): no pixels, sound or physics solver, only the state the
// game's scripts read and write, and the lifecycle, coroutine, time, trigger and linecast rules they
// rely on. Engine.Load builds a scene and Engine.Run plays frames of a fixed 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxStep)
		{
			float d = Distance(from, to);
			return d <= maxStep ? to : from + (to - from) * (maxStep / d);
		}
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>Holds Euler angles only; nothing here turns anything.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only whole GameObjects can be copied here, since a component passed in fails this
			// cast. Unity also accepts a component and returns the matching component of the copy.
			GameObject copy = ((GameObject)(Object)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) { copy.Changed(true); }
			return (T)(Object)copy;
		}

		/// <summary>
		/// The object is deactivated and unlisted at once, with no OnDestroy call, and a component
		/// passed in is ignored. Unity destroys at the end of the frame, calls OnDestroy and can
		/// remove a single component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) { return; }
			go.SetActive(false);
			go.transform.SetParent(null);
			Engine.objects.Remove(go);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) { return; }
				isEnabled = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && gameObject.activeInHierarchy && m.awoken) { Engine.Call(m, value ? "OnEnable" : "OnDisable"); }
			}
		}
	}

	public class GameObject : Object
	{
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// An undefined tag just matches nothing here; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string t) { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == t).ToArray(); }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Transform t = c as Transform;
			if (t != null)
			{
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			if (activeInHierarchy && !Engine.loading && c is MonoBehaviour) { ((MonoBehaviour)c).Activate(); }
			return c;
		}

		public void SetActive(bool value)
		{
			if (active == value) { return; }
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) { Changed(!was); }
		}

		/// <summary>Awake, OnEnable or OnDisable down the hierarchy whose activeInHierarchy just changed.</summary>
		internal void Changed(bool on)
		{
			if (Engine.loading) { return; }
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
			{
				if (on) { m.Activate(); } else { m.Deactivate(); }
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active) { child.gameObject.Changed(on); }
			}
		}

		/// <summary>Unity's animation events and SendMessage: the named method on each script of the object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				// A method no component has is skipped silently. By default Unity's SendMessage
				// logs an error when nothing receives it.
				if (value == null) { Engine.Call(c, methodName); } else { Engine.Call(c, methodName, value); }
			}
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
			copy.components.Clear();
			foreach (Component c in components)
			{
				Component k = c.Copy();
				k.gameObject = copy;
				if (k is Transform t) { t.children = new List<Transform>(); t.parent = null; copy.transform = t; }
				if (k is MonoBehaviour m) { m.Reset(); }
				copy.components.Add(k);
			}
			copy.transform.SetParent(parent);
			foreach (Transform child in transform.children) { child.gameObject.Clone(copy.transform); }
			return copy;
		}
	}

	/// <summary>Positions are relative to the parent; rotation only holds its angles.</summary>
	public class Transform : Component
	{
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position
		{
			// Only the parent's position is added. Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent)
		{
			if (parent != null) { parent.children.Remove(this); }
			parent = newParent;
			if (parent != null) { parent.children.Add(this); }
		}
	}

	public class RectTransform : Transform { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string methodName;
		internal double resumeAt;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
		internal bool awoken, started;
		List<Coroutine> coroutines = new List<Coroutine>();
		List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>>();

		internal void Reset()
		{
			awoken = started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<KeyValuePair<double, string>>();
		}

		internal void Activate()
		{
			if (!awoken) { awoken = true; Engine.Call(this, "Awake"); }
			if (enabled && gameObject.activeInHierarchy) { Engine.Call(this, "OnEnable"); }
		}

		internal void Deactivate()
		{
			if (enabled) { Engine.Call(this, "OnDisable"); }
			coroutines.Clear();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)Engine.Find(this, methodName, 0).Invoke(this, null));
			c.methodName = methodName;
			return c;
		}

		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<double, string>(Engine.now + time, methodName));
		}

		void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? Engine.now : Engine.now + wait.seconds;
			c.frame = Engine.frame;
		}

		/// <summary>Resumes the coroutines and invokes that are due, once a frame.</summary>
		internal void Tick()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (coroutines.Contains(c) && c.frame < Engine.frame && c.resumeAt <= Engine.now + 1e-4) { Advance(c); }
			}
			foreach (KeyValuePair<double, string> call in invokes.ToArray())
			{
				if (call.Key <= Engine.now + 1e-4) { invokes.Remove(call); Engine.Call(this, call.Value); }
			}
		}
	}

	/// <summary>A sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest non-trigger collider the segment enters; one it starts inside is not hit.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = end - start;
			float length = d.magnitude;
			bool found = false;
			foreach (Collider c in Engine.Colliders(false))
			{
				Vector3 m = start - c.transform.position;
				float b = Vector3.Dot(m, d) / length, q = Vector3.Dot(m, m) - c.radius * c.radius;
				if (q <= 0 || b > 0 || b * b - q < 0) { continue; }
				float t = -b - (float)Math.Sqrt(b * b - q);
				if (t <= length && (!found || t < hitInfo.distance))
				{
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = t };
				}
			}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string clip]
		{
			get
			{
				if (!states.ContainsKey(clip)) { states[clip] = new AnimationState(); }
				return states[clip];
			}
		}
		public bool Play() { return Play("default"); }
		/// <summary>
		/// Nothing ends a clip, so isPlaying stays true until Stop. In Unity a clip that does not
		/// loop stops playing when it finishes.
		/// </summary>
		public bool Play(string clip) { playing = clip; return true; }
		public void Stop() { playing = null; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public string state;
		public void SetBool(string parameter, bool value) { parameters[parameter] = value; }
		public void Play(string stateName) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
	}

	public class MeshRenderer : Behaviour { }

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop. In Unity it turns false once a clip that does not loop
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Kept between runs in a text file beside the running program, one "key<tab>value" a line.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> ints;

		static Dictionary<string, int> Ints()
		{
			if (ints == null)
			{
				ints = System.IO.File.Exists(file)
					? System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
			return ints;
		}

		static void Save() { System.IO.File.WriteAllLines(file, ints.Select(p => p.Key + "\t" + p.Value)); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return Ints().TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Every SetInt and DeleteAll writes the file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { Ints()[key] = value; Save(); }
		public static void DeleteAll() { Ints().Clear(); Save(); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Keys held during the current frame; the start and the tests fill it.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Application
	{
		/// <summary>
		/// The URL is only logged; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Opening URL " + url); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>The stand-in's own part: loads a scene and runs frames, as the player would.</summary>
	public static class Engine
	{
		public const float step = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static double now;
		internal static int frame;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Ends the running scene, then lets build create the new one and wakes it as Unity's scene load does.</summary>
		public static void Load(Action build)
		{
			UnloadScene();
			loading = true;
			build();
			loading = false;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && go.activeSelf) { go.Changed(true); }
			}
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && go.activeSelf) { go.Changed(false); }
			}
			objects.Clear();
			touching.Clear();
		}

		/// <summary>Plays the given seconds of frames.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / step); n > 0; n--) { Frame(); }
		}

		/// <summary>
		/// No FixedUpdate is ever called, unlike Unity, which calls it at a fixed rate.
		/// </summary>
		static void Frame()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour m in live)
			{
				if (!m.started && Running(m)) { m.started = true; Call(m, "Start"); }
			}
			foreach (MonoBehaviour m in live) { if (Running(m)) { Call(m, "Update"); } }
			foreach (MonoBehaviour m in live) { if (m.gameObject.activeInHierarchy) { m.Tick(); } }
			foreach (MonoBehaviour m in live) { if (Running(m)) { Call(m, "LateUpdate"); } }
			Triggers();
		}

		static bool Running(MonoBehaviour m) { return m.enabled && m.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}

		internal static IEnumerable<Collider> Colliders(bool triggers)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())
				.Where(c => c.isTrigger == triggers).ToArray();
		}

		/// <summary>A trigger tells its object's scripts when another collider first overlaps it.</summary>
		static void Triggers()
		{
			// Only OnTriggerEnter is sent, and no Rigidbody is needed. Unity also sends
			// OnTriggerStay and OnTriggerExit and needs a Rigidbody on one side.
			IEnumerable<Collider> all = Colliders(true).Concat(Colliders(false)).ToArray();
			foreach (Collider trigger in Colliders(true))
			{
				foreach (Collider other in all)
				{
					if (other.gameObject == trigger.gameObject) { continue; }
					(Collider, Collider) pair = (trigger, other);
					bool overlap = Vector3.Distance(trigger.transform.position, other.transform.position) <= trigger.radius + other.radius;
					if (!overlap) { touching.Remove(pair); }
					else if (touching.Add(pair)) { trigger.gameObject.SendMessage("OnTriggerEnter", other); }
				}
			}
		}

		internal static MethodInfo Find(object target, string methodName, int argCount)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == argCount) { return m; }
				}
			}
			return null;
		}

		/// <summary>Calls a message method by name, private ones too, as Unity does; a missing one is skipped.</summary>
		internal static void Call(object target, string methodName, params object[] args)
		{
			MethodInfo m = Find(target, methodName, args.Length);
			if (m == null) { return; }
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) { ((MonoBehaviour)target).StartCoroutine((IEnumerator)result); }
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene last asked for; the start and the tests read it.</summary>
		public static string requestedScene;

		public static void LoadScene(string sceneName)
		{
			requestedScene = sceneName;
			// The current scene ends at once and nothing is loaded in its place. Unity loads the
			// named scene.
			Engine.UnloadScene();
		}
	}
}

namespace UnityEngine.Advertisements
{
	internal static class Advertisement { }
}
