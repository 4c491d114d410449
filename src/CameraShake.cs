using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its camera for a moment, then puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float duration = 0.5f;
	public float magnitude = 0.3f;

	public void Shake ()
	{
		StartCoroutine (ShakeCamera ());
	}

	IEnumerator ShakeCamera ()
	{
		Vector3 originalPosition = transform.localPosition;
		for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
		{
			transform.localPosition = originalPosition + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * magnitude;
			yield return null;
		}
		transform.localPosition = originalPosition;
	}
}
