using UnityEngine;
using UnityEngine.UI;

public class DropPassenger : MonoBehaviour
{

	private bool startFilling;
    /// <summary>
    /// Once true, Update stops filling, so the pickup runs only once; only Start clears it.
    /// </summary>
    public bool isParked;
	public Image parkingfill;
	public GameObject PlayerTaxi;
	public GameObject FakeCar;
	public GameObject MainCamera;
	public GameObject PassengerPickingCamera;
	public GameObject PoliceCamera, Passenger, PoliceCar;
	public GameObject Arrow;
    /// <summary>
    /// Static, so every instance shares one value; it is reset in Start.
    /// </summary>
    public static bool startRunning;

    // Use this for initialization
    void Start()
	{
        Debug.Log("kd DropPassenger Start");
        startRunning = false;

        isParked = false;
		startFilling = false;
		parkingfill.gameObject.SetActive(false);
		parkingfill.transform.localScale = Vector3.zero;
	}
	void Update()
	{
		if (startFilling && !isParked && PlayerPrefs.GetFloat("CarSpeed") < 1f)
        {  
			if (parkingfill.fillAmount < 1)
			{
				// At 0.3 per second, an empty fill takes about 3.3 seconds to reach 1.
				parkingfill.fillAmount += .3f * Time.deltaTime;
			}
			else
			{
				PickPassenger();
			}
		}
		else
		{
			// Leaving or speeding up resets progress to zero rather than pausing it.
			parkingfill.fillAmount = 0;
		}
	}
	void PickPassenger()
	{
        Debug.Log("kd DropPassenger PickPassenger");
        FindObjectOfType<GameplayScript>().IsGameStarted = false;
        FindObjectOfType<GameplayScript>().HideControls();

        Arrow.SetActive (false);
		isParked = true;
        // The parent body is made kinematic so physics leaves it still while the taxi is hidden.
        PlayerTaxi.transform.parent.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        PlayerTaxi.SetActive (false);
		FakeCar.SetActive (true);
		parkingfill.fillAmount = 0;
		MainCamera.SetActive (false);
		PassengerPickingCamera.SetActive (true);
		GetComponent<MeshRenderer> ().enabled = false;
		FakeCar.GetComponent<Animation> ().Play ("Take 001");
		// Negative speed with time set to the clip length plays the passenger clip backwards from
		// its end.
		Passenger.GetComponent<Animation> ()["Take 001"].speed = -1;
		Passenger.GetComponent<Animation> ()["Take 001"].time = Passenger.GetComponent<Animation> ()["Take 001"].length;
		Passenger.GetComponent<Animation> ().Play ("Take 001");
		// The handover waits exactly as long as the fake car's clip.
		Invoke ("PassengerPickingComplete", FakeCar.GetComponent<Animation> () ["Take 001"].length);
	}


    void PassengerPickingComplete()
    {
        FindObjectOfType<GameplayScript>().IsGameStarted = true;
                
        Passenger.SetActive(false);
        PlayerTaxi.SetActive(true);
        PlayerTaxi.transform.parent.gameObject.GetComponent<Rigidbody>().isKinematic = false;

        FakeCar.SetActive(false);
        PoliceCar.SetActive(true);
        PoliceCamera.SetActive(true);
        PassengerPickingCamera.SetActive(false);
        Invoke("StartRunning", 3);
    }

    void StartRunning()
    {
        FindObjectOfType<GameplayScript>().ShowObjectiveDialog();

        // The integer overload excludes the upper bound, so number is 1 to 4 and each value has a
        // matching text.
        int number = Random.Range(1, 5);
        string text = "Escape from the Police Sight";
        if (number == 1)
        {
            text = "Escape from the Police Sight";
        }
        else if (number == 2)
        {
            text = "Evade the Airport Safely without being Caught by Police";
        }
        else if (number == 3)
        {
            text = "Deceive the Police Car and Escape from Airport";
        }
        else if (number == 4)
        {
            text = "Drive fast and Escape from the Police Sight";
        }
        FindObjectOfType<GameplayScript>().objectiveText.text = text;
        PoliceCamera.SetActive(false);
        MainCamera.SetActive(true);
        startRunning = true;
    }
    void OnTriggerEnter(Collider other)
	{
        Debug.Log("kd DropPassenger OnTriggerEnter");
        if (other.GetComponent<Collider>().tag.Equals("Car"))
        {
            
			startFilling = true;
		
        }
	}
	void OnTriggerExit(Collider other)
	{
        Debug.Log("kd DropPassenger OnTriggerExit");
        if (other.GetComponent<Collider>().tag.Equals("Car"))
        {
			startFilling = false;
			// Clears progress at once, so re-entering starts from zero.
			parkingfill.fillAmount = 0;
		}
	}
}
