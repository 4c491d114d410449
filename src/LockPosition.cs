using UnityEngine;

/// <summary>
/// This component does nothing, because Start and Update are empty.
/// </summary>
public class LockPosition : MonoBehaviour {
	
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

}
