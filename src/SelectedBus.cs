/*
 * Activates one of three bus models from the saved "Selected Bus" value, which defaults to 1. It
 * hides whichever collider set and wheels do not fit that model. Buses 1 and 3 keep ColliderType1,
 * and bus 2 keeps ColliderType2 with its extra wheels invisible. Any other value activates no bus.
 */
using UnityEngine;

public class SelectedBus : MonoBehaviour
{
	public GameObject Bus1, Bus2, Bus3;
	public GameObject[] ExtraWheels; 
	public GameObject[] ColliderType1;
	public GameObject[] ColliderType2;
	// Use this for initialization
	void Start ()
	{
		print("into kd add SelectedBus Start");
		SetSelectedBus();
	}

	void HideExtraWheels()
	{
		// Only the mesh renderers are turned off; the wheel objects stay active.
		foreach(GameObject g in ExtraWheels)
			g.GetComponent<MeshRenderer>().enabled = false;
	}

	void hideColliderType1()
	{
		foreach(GameObject g in ColliderType1)
			g.SetActive (false);
	}

	void hideColliderType2()
	{
		foreach(GameObject g in ColliderType2)
			g.SetActive (false);
	}

	void SetSelectedBus()
	{
		int n = PlayerPrefs.GetInt("Selected Bus", 1);
		if(n == 1)
		{
			Bus1.SetActive(true);
			hideColliderType2();
		}
		else if(n == 2)
		{
			Bus2.SetActive(true);
			HideExtraWheels();
			hideColliderType1();
		}
		else if(n == 3)
		{
			Bus3.SetActive(true);
			hideColliderType2();
		}
	}
}
