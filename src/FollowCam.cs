/*
 * Each frame, keeps this object 50 units above the "Main Camera" object, at the same x and z.
 */
using UnityEngine;

public class FollowCam : MonoBehaviour {

	GameObject MainCamera;
  


    void Start ()
    {
        MainCamera = GameObject.Find("Main Camera");
    }

    void Update ()
    {
        transform.position = new Vector3(MainCamera.transform.position.x, MainCamera.transform.position.y + 50, MainCamera.transform.position.z);
    }
   
}
