using UnityEngine;

/// <summary>
/// Sits above the vehicles' sound sources; a failed level stops them all.
/// </summary>
public class AllEngineSounds : MonoBehaviour
{
	public void DisableAllSounds ()
	{
		foreach (AudioSource sound in GetComponentsInChildren<AudioSource> ())
		{
			sound.Stop ();
		}
	}
}
