// Stand-in for the Unity engine, not Unity itself: objects, components, coroutines and the player
// loop, with only what the game's scripts call. The host in example/ drives it through Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>False for null or destroyed, as in <c>if (GameObject.Find("MainMenu"))</c>.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>Copies a placeholder prefab (name and tag) into the scene as "name(Clone)".</summary>
		public static Object Instantiate(Object original)
		{
			GameObject prefab = (GameObject)original;
			return new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		/// <summary>The first component of that type on an active object, or null.</summary>
		public static Object FindObjectOfType(Type type) =>
			Player.active.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
				Player.objects.Add(this);
		}

		/// <summary>An active object of that name, or null.</summary>
		public static GameObject Find(string name) => Player.active.FirstOrDefault(o => o.name == name);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>A behaviour added to an active object wakes at once, unless a scene is being built.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeSelf && !Player.building)
				Player.Awaken(behaviour);
			return component;
		}

		/// <summary>Activating wakes the behaviours that have not woken; deactivating ends their coroutines.</summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value)
				Player.StopCoroutines(this);
			else if (!Player.building)
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
					Player.Awaken(behaviour);
		}

		/// <summary>Objects here have no children, so this is SetActive.</summary>
		public void SetActiveRecursively(bool state) => SetActive(state);

		public void SendMessage(string methodName) => Send(methodName, new object[0], true);

		public void SendMessage(string methodName, object value) => Send(methodName, new[] { value }, true);

		public void SendMessage(string methodName, SendMessageOptions options) =>
			Send(methodName, new object[0], options == SendMessageOptions.RequireReceiver);

		/// <summary>
		/// Calls the method, public or not, on every behaviour of this object that has it; where the
		/// argument count does not fit, it logs an error and calls nothing.
		/// </summary>
		void Send(string methodName, object[] args, bool requireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo method = Player.Method(behaviour.GetType(), methodName);
				if (method == null)
					continue;
				received = true;
				if (method.GetParameters().Length != args.Length)
					Debug.LogError("Failed to call function " + methodName + " of class " + behaviour.GetType().Name
						+ ": calling it takes " + method.GetParameters().Length + " argument(s), not " + args.Length);
				else
					Player.Call(behaviour, method, args);
			}
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal void Destroy()
		{
			destroyed = true;
			foreach (Component component in components)
				component.destroyed = true;
			Player.objects.Remove(this);
			Player.StopCoroutines(this);
		}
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
		public bool isActiveAndEnabled => enabled && gameObject.activeSelf && !destroyed;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the player loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Player.coroutines.Add(coroutine);
			coroutine.Step();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: `yield return null` waits a frame, WaitForSeconds scaled time.</summary>
	internal class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		int resumeFrame;
		double resumeTime;

		internal bool Due => !done && Player.frameCount >= resumeFrame && Player.time >= resumeTime;

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Player.LogException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				Player.coroutines.Remove(this);
				return;
			}
			resumeFrame = Player.frameCount + 1;
			// A small margin keeps float steps of 0.02 from costing a frame.
			resumeTime = routine.Current is WaitForSeconds wait ? Player.time + wait.seconds - 1e-4 : 0;
		}
	}

	/// <summary>
	/// What the Unity player does, for the host: the build list, scene loads at the end of a frame,
	/// frames of 0.02 s times Time.timeScale (Start, Update, coroutines, LateUpdate), pressed keys and
	/// the console.
	/// </summary>
	public static class Player
	{
		public const float frameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static (string name, Action build)[] buildList = new (string, Action)[0];
		internal static int scene;
		internal static int? pending;
		internal static bool building;
		internal static double time;
		internal static int frameCount;

		/// <summary>What was printed since the host last took it.</summary>
		public static readonly List<string> log = new List<string>();
		public static bool quit { get; internal set; }
		public static IEnumerable<GameObject> active => objects.Where(o => o.activeSelf);
		public static IEnumerable<KeyValuePair<string, object>> prefs => PlayerPrefs.values;

		/// <summary>Starts afresh: no objects, prefs, ads, keys or time, and this build list.</summary>
		public static void Reset(params (string name, Action build)[] scenes)
		{
			foreach (GameObject o in objects.ToArray())
				o.Destroy();
			coroutines.Clear();
			PlayerPrefs.values.Clear();
			Input.pressed.Clear();
			AdStock.Clear();
			log.Clear();
			buildList = scenes;
			scene = 0;
			pending = null;
			time = 0;
			frameCount = 0;
			Time.timeScale = 1;
			quit = false;
		}

		internal static int SceneIndex(string name)
		{
			int index = Array.FindIndex(buildList, s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return index;
		}

		internal static string SceneName => buildList[scene].name;

		internal static void Request(string name) => Request(SceneIndex(name));

		internal static void Request(int index)
		{
			if (index >= 0 && index < buildList.Length)
				pending = index;
		}

		public static void Load(string name) => Load(SceneIndex(name));

		/// <summary>
		/// Destroys all but the kept objects, builds the scene, then wakes and starts its behaviours, so
		/// that Start has run before the player can act on the scene.
		/// </summary>
		public static void Load(int index)
		{
			if (index < 0 || index >= buildList.Length)
				return;
			pending = null;
			foreach (GameObject o in objects.ToArray())
				if (!o.kept)
					o.Destroy();
			scene = index;
			Debug.Log("Loaded scene " + SceneName);
			building = true;
			buildList[index].build();
			building = false;
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.gameObject.activeSelf)
					Awaken(behaviour);
			StartBehaviours(Behaviours());
		}

		public static void Press(KeyCode key) => Input.pressed.Add(key);

		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			frameCount++;
			MonoBehaviour[] behaviours = Behaviours();
			StartBehaviours(behaviours);
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Call(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (coroutine.Due)
					coroutine.Step();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && behaviour.isActiveAndEnabled)
					Call(behaviour, "LateUpdate");
			Input.pressed.Clear();
			if (pending != null)
				Load(pending.Value);
		}

		/// <summary>Start, once, for each active behaviour that has not started.</summary>
		static void StartBehaviours(MonoBehaviour[] behaviours)
		{
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
		}

		static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

		internal static void Awaken(MonoBehaviour behaviour)
		{
			if (behaviour.awoken)
				return;
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}

		internal static void StopCoroutines(GameObject owner)
		{
			foreach (Coroutine coroutine in coroutines.Where(c => c.owner.gameObject == owner).ToArray())
			{
				coroutine.done = true;
				coroutines.Remove(coroutine);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = Method(behaviour.GetType(), name);
			if (method != null)
				Call(behaviour, method, new object[0]);
		}

		/// <summary>As in Unity, an exception in a script is logged and the loop goes on.</summary>
		public static void Call(MonoBehaviour behaviour, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
		}

		internal static void LogException(Exception e) =>
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => pressed.Contains(key);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static int loadedLevel => Player.scene;
		public static string loadedLevelName => Player.SceneName;
		public static bool isLoadingLevel => Player.pending != null;

		public static void LoadLevel(string name) => Player.Request(name);
		public static void LoadLevel(int index) => Player.Request(index);
		public static void LoadLevelAsync(string name) => Player.Request(name);
		public static void LoadLevelAsync(int index) => Player.Request(index);

		/// <summary>There is no browser: the address is printed.</summary>
		public static void OpenURL(string url) => Debug.Log("Opened " + url);

		public static void Quit()
		{
			Debug.Log("Application quit");
			Player.quit = true;
		}
	}

	/// <summary>Kept in memory; a missing key gives 0 or the given default.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Player.log.Add(message?.ToString());
		public static void LogError(object message) => Player.log.Add("Error: " + message);
	}

	public static class Resources
	{
		/// <summary>A blank placeholder prefab named after the path, outside the scene.</summary>
		public static Object Load(string path) => new GameObject(path, false);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Player.Request(sceneName);
	}
}
