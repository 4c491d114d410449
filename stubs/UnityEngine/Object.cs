// Stand-in for the Unity engine: objects, components, behaviours and transforms.
// Only the members that src/ calls; the lifecycle itself is run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// There is no == override, so a destroyed object's reference is still not null here, while
	/// Unity makes a destroyed object compare equal to null.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object obj) => EngineHost.Destroy(obj);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> EngineHost.Instantiate(original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object
			=> EngineHost.Active<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.Created(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			if (type.Namespace == "UnityEngine.UI")
				Transform.MakeRect(this);
			components.Add(component);
			EngineHost.Refresh(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

		public T[] GetComponentsInChildren<T>()
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject Find(string name) => EngineHost.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SendMessage(string methodName, object value = null) => EngineHost.SendMessage(this, methodName, value);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				EngineHost.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time);

		public void CancelInvoke() => EngineHost.CancelInvoke(this);

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineHost.Call(this, methodName, null));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localEuler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus localPosition, with the parent's
			// rotation and scale ignored, unlike Unity.
			get => parentT == null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT == null ? value : value - parentT.position;
		}

		public Vector3 localEulerAngles
		{
			get => localEuler;
			set => localEuler = Vector3.Wrap(value);
		}

		public Vector3 eulerAngles
		{
			// The Euler angles of parent and child are added here, while Unity composes rotations,
			// so the results match only for turns about one axis.
			get => parentT == null ? localEuler : Vector3.Wrap(parentT.eulerAngles + localEuler);
			set => localEulerAngles = parentT == null ? value : value - parentT.eulerAngles;
		}

		public Quaternion rotation { get => new Quaternion(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public Quaternion localRotation { get => new Quaternion(localEuler); set => localEulerAngles = value.eulerAngles; }

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 worldPosition = position, worldEuler = eulerAngles;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = worldPosition;
				eulerAngles = worldEuler;
				EngineHost.Refresh(gameObject);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found == null)
					return null;
			}
			return found;
		}

		/// <summary>
		/// Adds the angles to localEulerAngles instead of composing rotations as Unity does, which
		/// can differ once more than one axis is turned.
		/// </summary>
		public void Rotate(Vector3 eulers) => localEulerAngles = localEuler + eulers;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			eulerAngles = new Vector3(pitch, yaw, 0);
		}

		// UI components come with a RectTransform in place of the plain Transform.
		internal static void MakeRect(GameObject go)
		{
			Transform old = go.transform;
			if (old is RectTransform)
				return;
			var rect = new RectTransform { gameObject = go, parentT = old.parentT, localPosition = old.localPosition, localScale = old.localScale, localEuler = old.localEuler };
			if (old.parentT != null)
				old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
			foreach (Transform child in old.children)
			{
				child.parentT = rect;
				rect.children.Add(child);
			}
			go.components[0] = rect;
			go.transform = rect;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}
}
