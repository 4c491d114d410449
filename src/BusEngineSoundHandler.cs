using UnityEngine;

/// <summary>
/// Plays the bus engine's sound while enabled; GameplayScript disables it when music is off.
/// </summary>
public class BusEngineSoundHandler : MonoBehaviour
{
	public AudioSource engineSound;

	void OnEnable ()
	{
		engineSound.Play ();
		engineSound.loop = true;
	}

	void OnDisable ()
	{
		engineSound.Stop ();
	}
}
