/*
 * Each frame, fades this object's AudioSource by the distance between two targets: full volume at
 * 0 units, 0.5 at 75, and silent from 150 on.
 */
using UnityEngine;

public class DistanceOfObjects : MonoBehaviour
{

    public GameObject target1;
    public GameObject target2;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       float dist= Vector3.Distance(target1.transform.position, target2.transform.position);
        if (dist> 150f)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GetComponent<AudioSource>().volume = (1f - (dist / 150f));
        }

    }
}
