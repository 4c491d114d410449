/*
 * A Bus-tagged collider entering this trigger stores hitWithMan as 1 and shows the game over
 * dialog.
 */
using System;
using UnityEngine;

public class collideWithHumen : MonoBehaviour
{
    public GameplayScript GPScript;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Bus"))
        {
            print("in this tag is :   " + other.tag);
            PlayerPrefs.SetInt("hitWithMan", 1);
            GPScript.ShowGameOverDialog();
        }
    }
}
