using UnityEngine;

/// <summary>
/// Utils class Defines the functions that are helpful to
/// get the appropriate position of the UI objects.
/// </summary>
namespace general
{
	/// <summary>
	/// Converts sizes and positions laid out for a 960 by 640 reference screen to the current
	/// screen.
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Gets the X.(note that the valX range is 960)
		/// </summary>
		/// <returns>The x.</returns>
		/// <param name="valX">Value x.</param>
		public static float getX (float valX)
		{
			// The percent step cancels out. On a 1280-wide screen, valX 480 gives 640.
			float percent = (valX / 960f) * 100f;
			return (percent / 100f) * Screen.width;
		}

		public static float getMultiResX (float valX)
		{
			// Scales by the current aspect ratio over the 1.5 reference ratio. On a 1920 by 1080
			// screen, 90 becomes about 107.
			return (((valX * 640f) / 960f) * Screen.width / Screen.height);
		}

		public static float getMultiResY (float valY)
		{
			// Inverse of getMultiResX: scales by the 1.5 reference ratio over the current aspect
			// ratio. On a 1920 by 1080 screen, 90 becomes about 76.
			return (((valY * 960f) / 640f) * Screen.height / Screen.width);
		}

		/// <summary>
		/// Gets the Y.(note that the valY should be less than 640)
		/// </summary>
		/// <returns>The y.</returns>
		/// <param name="valY">Value y.</param>
		public static float getY (float valY)
		{
			float percent = (valY / 640f) * 100f;
			return (percent / 100f) * Screen.height;
		}

		/// <summary>
		/// Determines whether the back button of the phone is pressed.
		/// </summary>
		/// <returns><c>true</c> if this instance is back key pressed; otherwise, <c>false</c>.</returns>
		public bool isBackKeyPressed ()
		{
			return Input.GetKeyDown (KeyCode.Escape);
		}
		 
		public static float percX (float valX)
		{
			float percent = (valX / 960f) * 100f;
			return (percent / 100f) * Screen.width;
		}
		public static float percY (float valY)
		{
			float percent = (valY / 640f) * 100f;
			return (percent / 100f) * Screen.height;
		}
		public static Vector3 getVector3(Vector3 vect)
		{
			// Only x is rescaled; y and z are returned unchanged.
			vect.x = (((vect.x * 640f) / 960f) * Screen.width / Screen.height);
			return vect;
		}
		public static void makeMultiresObject(Transform obj)
		{
			float xTo = (((obj.localScale.x * 640f) / 960f) * Screen.width / Screen.height);

			// Only the x of scale and position is adjusted; y and z keep their current values.
			obj.localScale = new Vector3(xTo, obj.localScale.y, obj.localScale.z);
			obj.localPosition = new Vector3((((obj.localPosition.x * 640f) / 960f) * Screen.width / Screen.height), obj.localPosition.y, obj.localPosition.z);
		}

		public static float getMultiObjectX(Transform obj)
		{
			return (((obj.localScale.x * 640f) / 960f) * Screen.width / Screen.height);
		}

		public static float getMultiObjectY(Transform obj)
		{
			return (((obj.localScale.y * 960f) / 640f) * Screen.width / Screen.height);
		}

		public static float getMultiObjPosX(float x)
		{
			return ((x * 640f) / 960f) * Screen.width / Screen.height;
		}


		/// <summary>
		/// Internet Connectivity is Checked
		/// </summary>
		/// <returns><c>true</c>, if internet connected was ised, <c>false</c> otherwise.</returns>
		public static bool isInternetConnected ()
		{
			// True only for LAN/Wi-Fi or mobile data. This reports reachability, not that a
			// request will succeed.
			return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
			Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork);
		}
	}
}
