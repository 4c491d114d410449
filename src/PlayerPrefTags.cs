/*
 * Static flags shared by all scenes; they return to these defaults on each launch.
 */
using UnityEngine;

public class PlayerPrefTags
{
		public static bool isMusicOn = true;
		public static bool isSoundOn = true;
		public static bool isNightScene = false;

}
