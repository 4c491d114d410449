/*
 * Hands a walking soldier over to a truck. When an object tagged ArmyPerson enters this trigger,
 * and the trigger itself is tagged SetAnim, the soldier's spline movement and walk animation stop
 * and the soldier is hidden. A randomly chosen seated figure is then shown in the truck that
 * matches the selected bus, and the truck script for the current level is told to start. Start
 * reads the selected bus and level from PlayerPrefs, so trigger handling depends on Start having
 * run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
public class ChangeAnimation : MonoBehaviour {

    GameObject ArmyPerson;
    public PathManager[] paths;
    public ArmySettingInTruck[] armyScript;
    int currentLevel;
    int currentBus;
    public  GameObject[] armyPersonsTruck1;
    public  GameObject[] armyPersonsTruck2;
    int[] indexes;
    /// <summary>
    /// Static, so the last picked index is shared by every instance and readable from other
    /// classes. Start resets it to 0.
    /// </summary>
    public static int armyPersonNumber;
    void Start()
    {
        currentBus = PlayerPrefs.GetInt("Selected Bus", 1);
        indexes = new int[armyPersonsTruck1.Length];
        for (int i = 0; i < armyPersonsTruck1.Length; i++){
            indexes[i] = i;
        }
        armyPersonNumber = 0;
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
    }
    void OnTriggerEnter(Collider other)
    {
        
        if (gameObject.tag.Equals("SetAnim") && other.gameObject.tag.Equals("ArmyPerson"))
        {
            ArmyPerson = other.gameObject;
            ArmyPerson.GetComponent<splineMove>().enabled = false;
           
            // Bus 3 draws from the first truck's figures and every other bus value from the
            // second. The int form of Random.Range excludes its upper bound, so with 4 figures the
            // index is 0 to 3.
            if (currentBus==3)
            {
               
                armyPersonNumber = Random.Range(0, armyPersonsTruck1.Length);
                armyPersonsTruck1[armyPersonNumber].SetActive(true);
            }
            else
            {
              
                armyPersonNumber = Random.Range(0, armyPersonsTruck2.Length);
                armyPersonsTruck2[armyPersonNumber].SetActive(true);
            }
          
            other.gameObject.GetComponent<Animation>().Stop("walk");
            other.gameObject.SetActive(false);
            // Levels are 1-based: level 1 uses armyScript[0].
            armyScript[currentLevel - 1].startTruck();
        }

        if (gameObject.tag.Equals("SetAnim") && other.gameObject.tag.Equals("ArmyPerson"))
        {
            
        }
    }

    IEnumerator HideAfterDelay(GameObject person, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        person.SetActive(false);
    }

    void changePath(){
        
        // With int bounds this picks from 1 up to indexes.Length - 2; for 6 indexes, 1 to 4. That
        // value selects the path the soldier walks again at 0.1 speed.
        armyPersonNumber = Random.Range(1, indexes.Length-1);
        ArmyPerson.GetComponent<splineMove>().SetPath(paths[armyPersonNumber]);
        ArmyPerson.GetComponent<splineMove>().enabled = true;
        ArmyPerson.GetComponent<splineMove>().speed = .10f;
        ArmyPerson.GetComponent<Animation>().Play("walk");
    }
}
