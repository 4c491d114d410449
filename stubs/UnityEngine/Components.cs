// Stand-in for the Unity engine: sound, animation, physics, rendering and asset parts. The renderer,
// audio mixer and physics step are not rebuilt: these parts keep the state the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		/// <summary>
		/// Nothing plays, so isPlaying stays true until Stop, while in Unity a clip that does not
		/// loop ends by itself.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1;
		public float time { get; set; }
		public float length { get; internal set; }
	}

	/// <summary>Plays the clips the scene gave it; a clip not given has length 0.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		internal string playing;

		/// <summary>
		/// A clip not given gets a new state of length 0 here, while Unity gives null.
		/// </summary>
		public AnimationState this[string name] => clips.TryGetValue(name, out AnimationState state) ? state : clips[name] = new AnimationState();

		public bool Play() => Play(clips.Keys.FirstOrDefault());

		/// <summary>
		/// Any name but null gives true here, while Unity gives false for a clip the Animation does
		/// not have.
		/// </summary>
		public bool Play(string name)
		{
			playing = name;
			return name != null;
		}

		public void Stop(string name)
		{
			if (playing == name)
				playing = null;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}

	/// <summary>Keeps its bools and, while enabled, steps through its states in order, staying in the last.</summary>
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal readonly List<(string name, float length)> states = new List<(string, float)>();
		int current;
		float elapsed;

		public void SetBool(string name, bool value) => bools[name] = value;

		/// <summary>
		/// layerIndex is ignored here.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(states.Count > 0 ? states[current].name : null);

		internal void Tick(float deltaTime)
		{
			elapsed += deltaTime;
			while (current < states.Count - 1 && elapsed >= states[current].length)
			{
				elapsed -= states[current].length;
				current++;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		/// <summary>Written by the physics step, which is not rebuilt: a wheel at rest.</summary>
		public float rpm { get; }
	}

	public class Collision
	{
		internal Collision(Collider collider)
		{
			this.collider = collider;
			Transform body = collider.transform;
			while (body.GetComponent<Rigidbody>() == null && body.parent != null)
				body = body.parent;
			gameObject = body.GetComponent<Rigidbody>() != null ? body.gameObject : collider.gameObject;
		}

		public Collider collider { get; }
		public GameObject gameObject { get; }
	}

	public static class Physics
	{
		/// <summary>Tests the ray against enabled box colliders (position ± size/2, rotation ignored).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			// Only BoxColliders are tested, so the ray passes through every other kind of
			// collider, unlike Unity.
			foreach (BoxCollider box in EngineHost.Active<BoxCollider>())
			{
				if (!box.enabled)
					continue;
				Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
				float enter = 0, exit = float.MaxValue;
				int axis = -1;
				bool missed = false;
				for (int i = 0; i < 3 && !missed; i++)
				{
					float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(min, i), hi = Axis(max, i);
					if (Math.Abs(d) < 1e-9)
					{
						missed = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						axis = i;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
					missed = enter > exit;
				}
				if (missed || axis < 0 || enter >= nearest)
					continue;
				nearest = enter;
				float sign = -Math.Sign(Axis(ray.direction, axis));
				hitInfo = new RaycastHit
				{
					point = ray.origin + ray.direction * enter,
					normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0)
				};
			}
			return nearest < float.MaxValue;
		}

		static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
	}

	public class MeshRenderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public enum LightShadows { None, Soft }

	public class Light : Behaviour
	{
		public float range { get; set; } = 10;
		public LightShadows shadows { get; set; } = LightShadows.Soft;
		public float intensity { get; set; } = 1;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane { get; set; } = 1000;
		public float fieldOfView { get; set; } = 60;

		public static Camera main => EngineHost.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>A ray from the camera through a screen point, from its position, Euler angles and field of view.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			double half = Math.Tan(fieldOfView * Math.PI / 360);
			double x = (position.x / Screen.width * 2 - 1) * half * Screen.width / Screen.height, y = (position.y / Screen.height * 2 - 1) * half, z = 1;
			// Roll (eulerAngles.z) is ignored here, while Unity's ray turns with it.
			Vector3 e = transform.eulerAngles;
			double pitch = e.x * Math.PI / 180, yaw = e.y * Math.PI / 180;
			double y1 = y * Math.Cos(pitch) - z * Math.Sin(pitch), z1 = y * Math.Sin(pitch) + z * Math.Cos(pitch);
			double x2 = x * Math.Cos(yaw) + z1 * Math.Sin(yaw), z2 = -x * Math.Sin(yaw) + z1 * Math.Cos(yaw);
			return new Ray(transform.position, new Vector3((float)x2, (float)y1, (float)z2));
		}
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}

	public class Material : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		/// <summary>
		/// rect and pivot are ignored; the sprite takes only the texture's name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class Font : Object { }

	public enum TextAnchor { MiddleCenter }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public Color color { get; set; }
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
	}

	public class Image : MonoBehaviour
	{
		float fill = 1;
		public Sprite sprite { get; set; }
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class ScrollRect : MonoBehaviour { }
}
