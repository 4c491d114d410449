using UnityEngine;

//This script will stop car immidiate after game starts and after that car will move autometically 
public class StopAndStartCar : MonoBehaviour {

	public GameObject car;
	private bool gameStarted;

	// Use this for initialization
	void Start ()
	{	
		gameStarted = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag makes StartCar run once; the GameplayScript lookup still happens every frame.
		if(FindObjectOfType<GameplayScript>().IsGameStarted && gameStarted == false)
		{
			StartCar(); //Calling function to make car moving Forward
		}
	}

	public void StartCar()
	{
		gameStarted = true;
		// Turning kinematic off hands the car to physics, which is what lets it start moving.
		car.GetComponent<Rigidbody>().isKinematic = false;
	}
}
