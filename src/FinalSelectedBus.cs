/*
 * Shows only the bus chosen in the "Selected Bus" pref and hides the rest; bus 3 also hides the
 * driver and the indicators.
 */
using UnityEngine;

public class FinalSelectedBus : MonoBehaviour {

	public GameObject[] buses;
    public GameObject Driver, Indicators;

    public int busNumber = 1;

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		SetSelectedBus ();
    }
	 
	void SetSelectedBus()
	{
		// The stored value is 1-based, so 2 activates buses[1], and a value outside the array
		// leaves every bus hidden.
		int selectedBusNum = PlayerPrefs.GetInt ("Selected Bus",1);

        for (int i = 0; i < buses.Length; i++)
        {
            if (i == selectedBusNum - 1)
            {
                buses[i].SetActive(true);
            }
            else  
            {
                buses[i].SetActive(false);
            }
        }

        if (selectedBusNum == 3)
        {
            Driver.SetActive(false);
            Indicators.SetActive(false);
        }
		else
        {
            Driver.SetActive(true);
            Indicators.SetActive(true);
        }
	}
}
