/*
 * Attaches the trailer when this object enters a Joint-tagged trigger, guarded by isJoint so it
 * happens once. It resets values on the object named MAIN, snaps Front to FrontPos, and replaces
 * the separate Front and Back objects with FinalTruck. It then updates GameplayScript's objective
 * and destroys the object named Chekpoint. GoOn separately saves checkpoint status, retargets the
 * camera and truck, and shows the parking position.
 */
using UnityEngine;

public class JointScript : MonoBehaviour
{
	bool isJoint;
	public GameObject Front, Back, cameraView, FrontPos, FinalTruck, ParkingPosition;

	// Use this for initialization
	void Start ()
	{
		isJoint = false;
		cameraView.SetActive (false);
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent <Collider> ().tag.Equals ("Joint") && !isJoint) {
			JointFixing ();
		}
	}

	void JointFixing ()
	{
		// Set first so any overlapping trigger entry in the same step is ignored.
		isJoint = true;
		GameObject.Find ("MAIN").SendMessage ("ResetVals");
		Front.GetComponent <Rigidbody> ().isKinematic = true;
		Front.transform.position = FrontPos.transform.position;
		Front.transform.rotation = FrontPos.transform.rotation;
		Front.SetActive (false);
		Back.SetActive (false);
		FinalTruck.SetActive (true);
		FindObjectOfType <GameplayScript> ().ShowObjectiveDialog ();
		FindObjectOfType <GameplayScript> ().objectiveText.text = "Transport the millitary supplies to the destination";
		FindObjectOfType <GameplayScript> ().isTrailerAttached = true;
		Destroy (GameObject.Find ("Chekpoint").gameObject);
		FindObjectOfType <GameplayScript> ().GearButtonClicked ();
	}

	public void GoOn ()
	{
		PlayerPrefs.SetInt ("CheckPointStatus", 1);
		print ("changing target  go on ");
		GameObject.Find ("Main Camera").SendMessage ("ChangeTarget");
		GameObject.Find ("MAIN").SendMessage ("ChangeFinalTruck");
		cameraView.SetActive (true);
		ParkingPosition.SetActive (true);
	}
}
