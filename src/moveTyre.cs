using UnityEngine;

public class moveTyre : MonoBehaviour
{
    void Update()
    {
        // Adds 250 degrees per second to the x Euler angle; y and z are kept as they are.
        gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x + Time.deltaTime * 250, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
    }
}
