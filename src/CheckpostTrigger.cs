/*
 * Plays the checkpost's open and close animations on another object as a Bus-tagged collider
 * enters and leaves this trigger. The Animation component is cached in Start.
 */
using UnityEngine;

public class CheckpostTrigger : MonoBehaviour
{
    public GameObject CheckpostTriger;
    Animation Anim;
    void Start()
    {
        Anim = CheckpostTriger.GetComponent<Animation>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            Anim.Play("CheckpostAnim");
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Bus")
        {
            Anim.Play("ChekpostCloseAnim");
        }
    }
}
