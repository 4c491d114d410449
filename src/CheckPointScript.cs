/*
 * Resumes from the checkpoint when PlayerPrefs CheckPointStatus is 1; a missing key reads as 0.
 * Resuming swaps the start truck for the end truck, updates the objective, shows the final
 * position and tells Main Camera to change target.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour
{
    public GameObject StartTruck;
    public GameObject EndTruck;
    public GameObject FinalPostion;
    void Start()
    {
        int checkStatus = PlayerPrefs.GetInt("CheckPointStatus");
        if (checkStatus==1)
        {
            StartFromCheckPoint();
        }
    }
    public void StartFromCheckPoint()
    {
        StartTruck.SetActive(false);
        EndTruck.SetActive(true);
     FindObjectOfType<GameplayScript>().objectiveText.text = "Transport the millitary supplies to the destination";
        FinalPostion.SetActive(true);
        print("changing target in check point ");
        GameObject.Find("Main Camera").SendMessage("ChangeTarget");
    }
    
}
