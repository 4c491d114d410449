using UnityEngine;

public class RotateWheelUsingWheelCollider : MonoBehaviour
{
	public GameObject wheel;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// rpm/60*360 converts revolutions per minute to degrees per second, for example 60 rpm
		// gives 360; times the frame's time, it is the turn for this frame.
		wheel.transform.Rotate(new Vector3(GetComponent<WheelCollider>().rpm/60*360*Time.deltaTime,0,0));
	}
}
