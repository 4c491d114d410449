using UnityEngine;

public class Colliding : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.tag.Equals("hurdle"))
        {
            // Finds the "Colliding" object by name on every hit. It must exist and carry an
            // AudioSource.
            GameObject.Find("Colliding").GetComponent<AudioSource>().Play();
        }
    }
}
