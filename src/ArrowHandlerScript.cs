using UnityEngine;

/// <summary>
/// The navigation arrow. It keeps pointing at its current target: first the next of its targets,
/// then the drop point that PassengerPicking sends with ChangeToEndTarget.
/// </summary>
public class ArrowHandlerScript : MonoBehaviour
{
	public Transform[] targets;
	Transform target;
	int targetIndex = -1;

	void Start ()
	{
		if (target == null)
		{
			ChangeTargetTransform ();
		}
	}

	void Update ()
	{
		if (target != null)
		{
			transform.LookAt (target);
		}
	}

	public void ChangeTargetTransform ()
	{
		if (targetIndex < targets.Length - 1)
		{
			targetIndex++;
			target = targets [targetIndex];
		}
	}

	void ChangeToEndTarget (Transform endTarget)
	{
		target = endTarget;
	}
}
