// Stand-in for the Unity engine's bridge to the phone's Java side. The phone is not rebuilt: the
// activity runs UI-thread work at once, toasts log "Toast: <text>", and the ad bridge keeps the
// video callback (sent by MyAdvertisementManager when a video finishes) and quits the player on exit.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		internal static (string gameObject, string method, string rewardId)? videoCallback;

		readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

		public T Call<T>(string methodName, params object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.app.Activity.runOnUiThread":
					((AndroidJavaRunnable)args[0])();
					return default;
				case "android.app.Activity.getApplicationContext":
					return (T)(object)new AndroidJavaObject("android.content.Context");
				case "android.widget.Toast.show":
					Debug.Log("Toast: " + this.args[0]);
					return default;
			}
			throw new NotSupportedException(className + "." + methodName);
		}

		public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

		public T CallStatic<T>(string methodName, params object[] args)
		{
			switch (className + "." + methodName)
			{
				case "android.widget.Toast.makeText":
					return (T)(object)new AndroidJavaObject("android.widget.Toast", ((AndroidJavaObject)args[1]).args[0]);
				case "org.roid.sharp.ILBridge.setVideoCompleteCallback":
					videoCallback = ((string)args[0], (string)args[1], (string)args[2]);
					return default;
				case "org.roid.sharp.ILBridge.exit":
					Debug.Log("Application quit");
					EngineHost.HasQuit = true;
					return default;
			}
			throw new NotSupportedException(className + "." + methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			switch (className + "." + fieldName)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity":
					return (T)(object)new AndroidJavaObject("android.app.Activity");
				case "android.widget.Toast.LENGTH_SHORT":
					return (T)(object)0;
			}
			throw new NotSupportedException(className + "." + fieldName);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
