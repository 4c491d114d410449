using UnityEngine;

public class moveTyre : MonoBehaviour
{
    void Update()
    {
        // Turns 250 degrees per second about the tyre's own x axis.
        gameObject.transform.Rotate(new Vector3(Time.deltaTime * 250, 0, 0));
    }
}
