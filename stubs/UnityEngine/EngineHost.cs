// Stand-in for the Unity engine: the host that Unity's player would be. It registers scenes in
// build order, loads them, steps frames (Start, Update, Invoke, coroutines, LateUpdate, OnGUI,
// destruction), passes on key, mouse, trigger and collision input, and resets all state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<(GameObject zone, Collider other)> contacts = new List<(GameObject, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static bool building, nextMouse;
		static int frameCount, pendingScene = -1;
		static AsyncOperation pendingOperation;

		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector3 mousePosition;
		internal static float gameTime, realTime;
		/// <summary>
		/// Seeded with 1 and reseeded by Reset, so every run draws the same numbers, unlike Unity's
		/// player, whose random state differs from one start to the next.
		/// </summary>
		internal static System.Random random = new System.Random(1);

		/// <summary>Every line that Debug.Log, LogError and print wrote.</summary>
		public static readonly List<string> Log = new List<string>();
		public static string ActiveScene { get; private set; } = "";
		public static bool HasQuit { get; internal set; }

		public static void Reset()
		{
			Unload();
			scenes.Clear();
			Log.Clear();
			nextKeys.Clear();
			keysDown.Clear();
			mouseDown = nextMouse = false;
			pendingScene = -1;
			pendingOperation = null;
			gameTime = realTime = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = default;
			QualitySettings.level = 3;
			random = new System.Random(1);
			HasQuit = false;
			ActiveScene = "";
			PlayerPrefs.DeleteAll();
			AndroidJavaObject.videoCallback = null;
		}

		public static void Register(string name, Action build) => scenes.Add((name, build));

		/// <summary>Loads a scene at once, as the player does with the first scene.</summary>
		public static void Load(int buildIndex)
		{
			Unload();
			ActiveScene = scenes[buildIndex].name;
			building = true;
			try { scenes[buildIndex].build(); }
			finally { building = false; }
			foreach (GameObject go in objects.Where(g => g.transform.parentT == null).ToList())
				Refresh(go);
		}

		public static void Frame(float seconds = 1f / 30)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			realTime += seconds;
			keysDown = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			mouseDown = nextMouse;
			nextMouse = false;

			// No FixedUpdate is ever sent here, unlike Unity, which runs it on a fixed physics
			// timestep, so a script's FixedUpdate stays uncalled.
			foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
				if (b.live)
				{
					b.started = true;
					Send(b, "Start");
				}
			Broadcast("Update");
			foreach (var call in invokes.Where(i => i.due <= gameTime).ToList())
			{
				invokes.Remove(call);
				if (!call.owner.gameObject.destroyed)
					Send(call.owner, call.method);
			}
			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && routine.frame < frameCount && Ready(routine.body.Current))
					Step(routine);
			// OnTriggerStay comes once per frame here, while Unity sends it once per physics step.
			foreach (var contact in contacts.ToList())
				if (contact.zone.activeInHierarchy && Touching(contact.zone, contact.other))
					SendAll(contact.zone, "OnTriggerStay", contact.other);
			foreach (Animator animator in Active<Animator>().ToList())
				if (animator.enabled)
					animator.Tick(Time.deltaTime);
			Broadcast("LateUpdate");
			Event.current.type = EventType.Repaint;
			// OnGUI runs once per frame with a Repaint event only, while Unity calls it several
			// times a frame, for layout and input events too.
			Broadcast("OnGUI");

			foreach (Object obj in doomed.ToList())
				Remove(obj);
			doomed.Clear();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				// The new scene is built at the end of the frame in which it was asked for, and
				// its async operation is finished at once, while Unity may spread an async load
				// over several frames.
				Load(index);
				if (pendingOperation != null)
					pendingOperation.progress = 1;
				pendingOperation = null;
			}
		}

		/// <summary>Sends a frame message to every started behaviour that is still enabled when its turn comes.</summary>
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
				if (b.live)
					Send(b, message);
		}

		/// <summary>Runs frames at 30 a second for the given number of seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 30); i++)
				Frame();
		}

		public static void Press(KeyCode key) => nextKeys.Add(key);

		public static void Mouse(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			nextMouse = true;
		}

		/// <summary>The phone's part: the app gains or loses focus.</summary>
		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour b in Live().ToList())
				Send(b, "OnApplicationFocus", focus);
		}

		/// <summary>The physics engine's part: other's collider enters the trigger zone.</summary>
		public static void Enter(GameObject zone, GameObject other)
		{
			Collider collider = other.GetComponent<Collider>();
			contacts.Add((zone, collider));
			if (Touching(zone, collider))
				SendAll(zone, "OnTriggerEnter", collider);
		}

		/// <summary>A switched-off collider, the zone's or the other's, gets no trigger enter or stay.</summary>
		static bool Touching(GameObject zone, Collider other) => zone.GetComponent<Collider>() is { enabled: true } && other is { enabled: true };

		public static void Exit(GameObject zone, GameObject other)
		{
			Collider collider = other.GetComponent<Collider>();
			contacts.Remove((zone, collider));
			SendAll(zone, "OnTriggerExit", collider);
		}

		public static void Hit(GameObject obj, GameObject other) => SendAll(obj, "OnCollisionEnter", new Collision(other.GetComponent<Collider>()));

		/// <summary>Gives an Animation a clip, as the scene file would.</summary>
		public static void AddClip(Animation animation, string clip, float length) => animation[clip].length = length;

		public static string Playing(Animation animation) => animation.playing;

		/// <summary>Gives an Animator its states in order, each with its length.</summary>
		public static void AddStates(Animator animator, params (string name, float length)[] states) => animator.states.AddRange(states);

		public static bool GetBool(Animator animator, string name) => animator.bools.TryGetValue(name, out bool value) && value;

		/// <summary>Finds an object of the loaded scene by name, inactive ones too.</summary>
		public static GameObject FindAny(string name) => objects.FirstOrDefault(g => g.name == name);

		public static IEnumerable<GameObject> All() => objects.Where(g => !g.destroyed).ToList();

		/// <summary>The components of type T on the objects that are active in the hierarchy.</summary>
		internal static IEnumerable<T> Active<T>() => All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();

		public static IEnumerable<KeyValuePair<string, object>> Prefs() => PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal);

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			Refresh(go);
		}

		internal static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			else
				LoadScene(index);
		}

		internal static void LoadScene(int index)
		{
			if (index < 0 || index >= scenes.Count)
				Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				pendingScene = index;
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			LoadScene(name);
			if (pendingScene < 0)
				return null;
			return pendingOperation = new AsyncOperation();
		}

		/// <summary>Runs Awake, OnEnable and OnDisable on go and its children as their state asks.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building)
				return;
			bool on = go.activeInHierarchy;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (on && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
				bool live = go.activeInHierarchy && b.enabled;
				if (live && !b.live)
				{
					b.live = true;
					Send(b, "OnEnable");
				}
				else if (!live && b.live)
				{
					b.live = false;
					Send(b, "OnDisable");
				}
			}
			if (!on)
				routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToList())
				Refresh(child.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null)
				doomed.Add(obj);
		}

		static void Remove(Object obj)
		{
			if (obj is Component component && !(obj is Transform))
			{
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour b && b.live)
				{
					b.live = false;
					Send(b, "OnDisable");
				}
				return;
			}
			// Destroying a Transform destroys its whole GameObject here, while Unity refuses to
			// destroy a Transform and logs an error.
			GameObject go = obj is Transform t ? t.gameObject : (GameObject)obj;
			if (go.destroyed)
				return;
			go.destroyed = true;
			// Only OnDisable reaches the scripts: no OnDestroy is sent here or when a scene
			// unloads, unlike Unity.
			Refresh(go);
			go.transform.parentT?.children.Remove(go.transform);
			Forget(go);
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
			contacts.RemoveAll(c => c.zone == go);
			foreach (Transform child in go.transform.children)
				Forget(child.gameObject);
		}

		static void Unload()
		{
			foreach (MonoBehaviour b in Live().ToList())
			{
				b.live = false;
				Send(b, "OnDisable");
			}
			foreach (GameObject go in objects)
				go.destroyed = true;
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			contacts.Clear();
		}

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			building = true;
			GameObject copy;
			try { copy = Clone(source, null); }
			finally { building = false; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Refresh(copy);
			return original is Component ? (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)] : (T)(Object)copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.transform.parentT = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component component in source.components.Skip(1))
			{
				// MemberwiseClone copies fields shallowly, so a copied script still points at the
				// original's objects, and an Animation's clips or an Animator's bools and states
				// are shared with the original, while Unity remaps references within the copied
				// hierarchy to the copies.
				var clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, null);
				clone.gameObject = copy;
				if (clone is MonoBehaviour b)
					b.awoken = b.live = b.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static void SendMessage(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy || !SendAll(go, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static bool SendAll(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				received |= Send(b, methodName, value);
			return received;
		}

		static MethodInfo Method(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a message method on b if it has one, as Unity does: errors are logged.</summary>
		static bool Send(MonoBehaviour b, string methodName, object value = null)
		{
			MethodInfo one = Method(b.GetType(), methodName, 1), none = Method(b.GetType(), methodName, 0);
			if (one != null && (value == null ? none == null : one.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				Call(b, one, new[] { value });
			else if (none != null)
				Call(b, none, null);
			else
				return false;
			return true;
		}

		internal static object Call(MonoBehaviour b, string methodName, object[] args)
			=> Call(b, Method(b.GetType(), methodName, args?.Length ?? 0), args);

		static object Call(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		/// <summary>A script's exception is logged and the frame goes on, as in Unity.</summary>
		static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		internal static IEnumerable<MonoBehaviour> Live() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live);

		internal static void Invoke(MonoBehaviour owner, string methodName, float time) => invokes.Add((owner, methodName, gameTime + time));

		internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		static void Step(Routine routine)
		{
			routine.frame = frameCount;
			bool more;
			try { more = routine.body.MoveNext(); }
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			if (routine.body.Current is WaitForSeconds wait)
				wait.until = gameTime + wait.seconds;
			else if (routine.body.Current is WaitForSecondsRealtime realWait)
				realWait.until = realTime + realWait.seconds;
		}

		static bool Ready(object current)
		{
			switch (current)
			{
				case WaitForSeconds wait: return gameTime >= wait.until - 1e-5f;
				case WaitForSecondsRealtime wait: return realTime >= wait.until - 1e-5f;
				case AsyncOperation operation: return operation.isDone;
				case WWW www: return www.isDone;
				default: return true;
			}
		}
	}
}
