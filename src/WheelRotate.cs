using UnityEngine;

public class WheelRotate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the local x axis at 200 degrees per second, whatever the frame rate.
        transform.Rotate(new Vector3(Time.deltaTime * 200, 0, 0));
    }
}
