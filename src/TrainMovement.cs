/*
 * A collider tagged snow entering this trigger shows the train; twelve seconds later the train is
 * hidden and both barriers animate.
 */
using UnityEngine;

public class TrainMovement : MonoBehaviour
{
	public GameObject Train;
	public GameObject Barrier1;
	public GameObject Barrier2;

	void Start ()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.GetComponent<Collider> ().tag == "snow") {
			Train.SetActive (true);
			// Invoke looks the method up by name, and each snow entry schedules another call.
			Invoke ("OpenBarrier", 12.0f);
		}
    }
	void OpenBarrier()
	{
		Train.SetActive (false);
		Barrier1.GetComponent<Animation> ().Play ();
		Barrier2.GetComponent<Animation> ().Play ();
	}
    void OnTriggerExit(Collider other)
    {
		if (other.gameObject.GetComponent<Collider> ().tag == "snow") {

		}
    }
    void OnTriggerStay(Collider other)
    {
    }
}
