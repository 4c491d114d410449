using UnityEngine;
using UnityEngine.UI;



public class SwitchToTruck : MonoBehaviour {

	bool startFilling;
	//This bool is using to move parking bus inside parking zone automaticlly
	public bool isParked;
	//Slider that will fill when bus overtakes this point
	public Image parkingfill;
	//this is real bus(actually its a truck remodle sprite)
	public GameObject Car;
	//This is fake bus on which we will play parking animation
	public GameObject FakeCar;
	//THis is again real truck with its parking animation at the end of parking animation
	public GameObject FakeCar2;
	//This is the actual parking area where player has to park his bus
	public GameObject FinalParking;
	//This is the dot on minimap showing player current position
	public GameObject playerDot;
	//This is ai traffic close gate,which will close after one ai job is done
	public GameObject closeGate;
	//This is ai traffic open gate,which will open after close one is done
	public GameObject openGate;
	//This is the camera following player in gameplay
	public GameObject MainCamera;
	//This is the camera which is only playing in parking area
	public GameObject ParkingCamera;

	//bool to check either bus is switched or not
	private bool isCarSwitched;
	void Start()
	{
		isCarSwitched = false;
		isParked = false;
		startFilling = false;
	}

	void Update()
	{
		// Filling needs the bus inside the trigger and a stored CarSpeed under 1, so the bar only
		// grows while the bus is nearly stopped.
		if(startFilling && !isParked && PlayerPrefs.GetFloat("CarSpeed")<1f)
		{
			if(parkingfill.fillAmount<1f)
				parkingfill.fillAmount = parkingfill.fillAmount+0.3f*Time.deltaTime;
			else
				MakeReadyAnimation();
			
		}
		else
		{
			// Leaving the zone or speeding up resets the bar to zero rather than pausing it.
			parkingfill.fillAmount = 0f;
		}

		if(FakeCar.activeInHierarchy)
		{
			// Switching waits for the animator to reach the state named End; isCarSwitched keeps
			// SwitchCar from running twice.
			if(FakeCar.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("End"))
			{
				if(!isCarSwitched)
					SwitchCar();
			}
		}

	}


	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Car"))
		{
			startFilling = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Car"))
		{
			startFilling = false;
		}
	}

	//This function will start playing parking animation of bus
	void MakeReadyAnimation()
	{
		//Hiding parking text
		GetComponent<MeshRenderer>().enabled = false;
		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		Car.SetActive(false);
		FakeCar.SetActive(true);
		//Playing animation after some time
		isParked = true;
		// isParked is set before the delay so Update stops calling this again while the animation
		// is pending.
		Invoke("PlayNow",0.5f);
	}

	void PlayNow()
	{
		//We startplaying parking animation here 
		FakeCar.GetComponent<Animator>().enabled = true;
	}

	//THis function will be called after parking animation is done and this will switch our fake bus with real one
	public void SwitchCar()
	{
		// Fake bus and parking camera are swapped back for the real truck and main camera before
		// the zone disables itself.
		FakeCar.SetActive(false);
		FakeCar2.SetActive(true);
		ParkingCamera.SetActive(false);
		MainCamera.SetActive(true);
		isCarSwitched = true;
		FinalParking.SetActive(true);
		playerDot.SetActive(true);
		openGate.SetActive(false);
		closeGate.SetActive(true);
		//getting mainmanu handler and sending ai traffic toggle message 
		GameObject.Find("MAIN").SendMessage("ChangeFinalTruck");
		//Making main camera following real truck
		MainCamera.SendMessage("ChangeTargetWithCar");
		//Finally deactivating this zone
		this.gameObject.SetActive(false);
		// This comes after the zone is deactivated; SetActive(false) does not stop the current
		// call, so the checkpoint is still saved.
		PlayerPrefs.SetInt("CheckPointStatus",1);
	}
}
