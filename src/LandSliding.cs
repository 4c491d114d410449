/*
 * When a Car-tagged collider enters, it vibrates the device, shows the warning, shakes the camera,
 * releases every child rigidbody of RockParnet to physics, and destroys itself so it fires once.
 */
using UnityEngine;

public class LandSliding : MonoBehaviour
{
	public GameObject RockParnet;
	public GameObject Warning;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent <Collider> ().tag.Equals ("Car")) {

			StartLandSliding ();
		}
	}

	void StartLandSliding ()
	{ 

		Handheld.Vibrate ();
		Warning.SetActive (true);
		FindObjectOfType <CameraShake> ().Shake ();
		Rigidbody[] rocks = RockParnet.GetComponentsInChildren<Rigidbody> ();

		foreach (Rigidbody rock in rocks) {
			rock.isKinematic = false;
		}
		Destroy (this.gameObject);
	}
}
