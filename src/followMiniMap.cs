/*
 * Each frame, after all Update calls, places this object 350 units above the target.
 */
using UnityEngine;

public class followMiniMap : MonoBehaviour 
{
    public Transform target;
	
	void LateUpdate () 
    {
        gameObject.transform.position = new Vector3(target.position.x, target.position.y + 350.0f, target.position.z);
	}
}
