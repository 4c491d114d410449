/*
 * Fills a UI image while a collider tagged "Bus" stays inside this trigger and the shared
 * "CarSpeed" value in PlayerPrefs is below 1. A full fill on an object tagged "Destination"
 * completes the level. Leaving the trigger or moving too fast resets the fill to zero on the next
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ParkingScript : MonoBehaviour
{
	bool startFilling;
	public bool isParked;
	public Image parkingfill;
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("kd ParkingScript Start");
		Debug.Log("ParkingScript " + parkingfill.sprite.name);
		isParked = false;
		startFilling = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(startFilling && !isParked && PlayerPrefs.GetFloat("CarSpeed")<1)
		{
			if(parkingfill.fillAmount<1)
			{
				// At 0.3 per second a fill from 0 to 1 takes about 3.3 seconds; at 60 fps each
				// frame adds 0.005.
				parkingfill.fillAmount+=0.3f*Time.deltaTime;
			}
			else
			{
				if(this.gameObject.tag.Equals("Destination") && !GameObject.FindObjectOfType<GameplayScript>().isGameComplete)
				{
					// Destroying this object in LevelComplete stops Update, so GameComplete is
					// reached only once.
					LevelComplete();
				}
				if(this.gameObject.tag.Equals("point")){
					print("working");
				}
			}
		}
		else
		{
			parkingfill.fillAmount = 0;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Bus"))
		{
			startFilling = true;
			Debug.Log("ParkingScript OnTriggerEnter");
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Bus"))
		{
			startFilling = false;
			Debug.Log("ParkingScript OnTriggerExit");
		}
	}

	void LevelComplete()
	{
		Debug.Log("kd ParkingScript LevelComplete");
		GameObject.FindObjectOfType<GameplayScript>().GameComplete();
		Destroy(gameObject);
	}

	void hideStop()
	{
		// The image is both deactivated and scaled to zero to hide it.
		this.parkingfill.gameObject.SetActive (false);
		this.parkingfill.transform.localScale = Vector3.zero;
	}

}
