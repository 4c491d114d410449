/*
 * Runs a passenger pickup when a collider tagged "Car" waits in this trigger until the fill image
 * is full, using the same fill rule as parking. PickPassenger hides the controls, swaps the real
 * taxi for FakeCar, switches to the pickup camera and plays the passenger animation. After the
 * length of FakeCar's clip, PassengerPickingComplete reverses the swap. It then shows the drop
 * point, points arrowP at it, sets a random objective text and destroys this trigger, so a pickup
 * happens only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PassengerPicking : MonoBehaviour
{
	bool startFilling;
	public bool isParked;
	public Image parkingfill;
	public GameObject PlayerTaxi;
	public GameObject FakeCar;
	public GameObject MainCamera;
	public GameObject PassengerPickingCamera;
	public GameObject Passenger;
	public GameObject DropPosition;
	public GameObject arrow;
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("kd PassengerPicking Start");
		isParked = false;
		startFilling = false;
		// The fill image starts hidden: it is inactive and has zero scale, though Update still
		// changes its fillAmount.
		this.parkingfill.gameObject.SetActive (false);
		this.parkingfill.transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// CarSpeed is read from PlayerPrefs, so the taxi must be nearly stopped (below 1) for the
		// fill to grow.
		if(startFilling && !isParked && PlayerPrefs.GetFloat("CarSpeed")<1)
		{
			if(parkingfill.fillAmount<1)
			{
				parkingfill.fillAmount+=0.3f*Time.deltaTime;
			}
			else
			{
				PickPassenger();
			}
		}
		else
		{
			parkingfill.fillAmount = 0;
		}
	}

	void PickPassenger()
	{
		FindObjectOfType<GameplayScript>().HideControls();
		arrow.SetActive(false);
		// Setting isParked sends Update to its reset branch, which keeps PickPassenger from
		// running again during the animation.
		isParked = true;
		// The Rigidbody sits on the taxi's parent; making it kinematic freezes physics while the
		// taxi is hidden.
		PlayerTaxi.transform.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		PlayerTaxi.SetActive (false);
		FakeCar.SetActive (true);
		parkingfill.fillAmount = 0;
		MainCamera.SetActive (false);
		PassengerPickingCamera.SetActive (true);
		// This trigger's own mesh is hidden during the cutscene.
		GetComponent<MeshRenderer>().enabled = false;
		Passenger.GetComponent<Animation> ().Play ("Take 001");
		
		// The delay is the length of FakeCar's "Take 001" clip, not the passenger's, so FakeCar
		// must have that clip.
		Invoke ("PassengerPickingComplete", FakeCar.GetComponent<Animation> () ["Take 001"].length);
	}
	void PassengerPickingComplete()
	{
		arrow.SetActive(true);
		Passenger.SetActive (false);
		PlayerTaxi.SetActive (true);
		// Physics is given back to the parent Rigidbody after the taxi is active again.
		PlayerTaxi.transform.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		FakeCar.SetActive (false);
		MainCamera.SetActive (true);
		PassengerPickingCamera.SetActive (false);
		DropPosition.SetActive (true);
		// SendMessage calls ChangeToEndTarget on every component of arrowP that has it, so the
		// arrow now leads to the drop point.
		GameObject.Find("arrowP").SendMessage ("ChangeToEndTarget", DropPosition.transform);
		// The upper bound of the int Range is exclusive, so index is 1 to 4 and every branch below
		// can be chosen.
		int index = UnityEngine.Random.Range (1, 5);
		string text = "She needs to catch her flight so Hurry Up!!!";
		if (index == 1) {
						text = "She needs to catch her flight so Hurry Up!!!";
		} else if (index == 2) {
						text = "Hurry Up!!! Drive her to the Airport";
		} else if (index == 3) {
						text = "Drive the lady to the Airport so she can Catch her flight on time.";
		} else if (index == 4) {
						text = "Let's Drive to the Airport and Drop the Lady on time";
		}
		FindObjectOfType<GameplayScript> ().objectiveText.text = text;
		FindObjectOfType<GameplayScript> ().ShowObjectiveDialog ();
		// Destroying the trigger after the pickup keeps the same passenger from being picked
		// again.
		Destroy (gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("kd PassengerPicking OnTriggerEnter");
		if(other.GetComponent<Collider>().tag.Equals("Car"))
		{
			startFilling = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log("kd PassengerPicking OnTriggerExit");
		if(other.GetComponent<Collider>().tag.Equals("Car"))
		{
			startFilling = false;
			// The fill is cleared at once on exit instead of waiting for the next Update.
			parkingfill.fillAmount = 0;
		}
	}
}
