/*
 * Enabling this object turns on every check-in box collider and, if the truck meshes were hidden,
 * shows them and hides the inner view. Disabling undoes only those changes and then turns the
 * colliders off.
 */
using UnityEngine;

public class enableSelectedTruck : MonoBehaviour
{
    public GameObject TruckMeshes;
    public GameObject InnerView;
    public GameObject[] checkInColliders;
    public ArrowHandlerScript ArrowTarget;
    int currentTruck;
    /// <summary>
    /// Records whether the meshes were already visible, so OnDisable leaves alone any state it did
    /// not set.
    /// </summary>
    bool alreadyActive;

    void OnEnable()
    {
        for (int i = 0; i < checkInColliders.Length; i++)
        {
            checkInColliders[i].GetComponent<BoxCollider>().enabled = true;
        }
        currentTruck = PlayerPrefs.GetInt("Selected Bus", 1);
        if (!TruckMeshes.activeInHierarchy)
        {
            TruckMeshes.SetActive(true);
            InnerView.SetActive(false);
            alreadyActive = false;
        }
        else
            alreadyActive = true;

        ArrowTarget.ChangeTargetTransform();
    }
    void OnDisable()
    {
        if (!alreadyActive)
        {
            TruckMeshes.SetActive(false);
            InnerView.SetActive(true);
        }
        for (int i = 0; i < checkInColliders.Length; i++)
        {
            checkInColliders[i].GetComponent<BoxCollider>().enabled = false;
        }
    }
}
