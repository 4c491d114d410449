using System;
using UnityEngine;

public class RemoveWarning : MonoBehaviour
{
	public GameObject warning;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("Car"))
		{
			Remove();
		}
	}

	/// <summary>
	/// Removing this trigger means a second "Car" entry cannot run this again.
	/// </summary>
	void Remove()
	{
		warning.SetActive (false);
		Destroy(this.gameObject);
	}
}
