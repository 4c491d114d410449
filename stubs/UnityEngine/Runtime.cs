// Stand-in for the Unity engine: time, saved preferences, logging, random numbers, input, screen,
// device, application and scene loading, yield instructions and the immediate-mode GUI calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Saved preferences, kept in memory.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Log.Add(message?.ToString());
			Console.WriteLine(message);
		}

		public static void LogError(object message) => Log("Error: " + message);
	}

	public static class Random
	{
		public static int Range(int min, int max) => max <= min ? min : EngineHost.random.Next(min, max);
		public static float Range(float min, float max) => min + EngineHost.random.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
		/// <summary>
		/// Only button 0 is reported here; Unity reports whichever mouse button went down this
		/// frame.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
		public static Vector3 mousePosition => EngineHost.mousePosition;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720 here, whatever the display; Unity returns the real
		/// window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class SystemInfo
	{
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		public static int processorCount => Environment.ProcessorCount;
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
	}

	public static class Handheld
	{
		/// <summary>
		/// Only writes "Vibrate" to the log here; Unity vibrates the device.
		/// </summary>
		public static void Vibrate() => Debug.Log("Vibrate");
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static void LoadLevel(string name) => EngineHost.LoadScene(name);
		public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadSceneAsync(name);
		public static string loadedLevelName => EngineHost.ActiveScene;
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		/// <summary>
		/// Always NotReachable here; Unity reports the device's actual network state.
		/// </summary>
		public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
	}

	public static class Resources
	{
		public static Object GetBuiltinResource(Type type, string path)
		{
			var resource = (Object)Activator.CreateInstance(type, true);
			resource.name = path;
			return resource;
		}
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone => progress >= 1;
	}

	/// <summary>Reads a local file; this machine has no network.</summary>
	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (!File.Exists(path))
				error = "Couldn't open file " + path;
		}

		/// <summary>
		/// Finishes at once and gives an empty 0 by 0 texture here; Unity's WWW downloads and
		/// decodes the image.
		/// </summary>
		public bool isDone => true;
		public string error { get; }
		public Texture2D texture => new Texture2D(0, 0);
		public void Dispose() { }
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum EventType { Layout, Repaint }

	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type { get; internal set; }
	}

	/// <summary>Draws nothing: the renderer is not rebuilt.</summary>
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => EngineHost.LoadScene(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene };
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
