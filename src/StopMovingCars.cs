using UnityEngine;

//This script is attached to ai cars theat will stop ai cars if they are too close to bus
public class StopMovingCars : MonoBehaviour {

	public Transform bus;
	private float distance;

	// Update is called once per frame
	void Update () 
	{
		distance = Vector3.Distance(bus.position,gameObject.transform.position); //getting the distance between bus and ai car
		// Checked every frame, so a car keeps pausing and resuming as the bus crosses the 50 unit
		// radius.
		if(distance < 50f)
		{
			gameObject.GetComponent<SWS.splineMove>().Pause(); //if distance is less than 50f than car will stop move
		}
		else
		{
			gameObject.GetComponent<SWS.splineMove>().Resume(); //if distance is greater than 50f than car will resume its movement
		}
	}
}
