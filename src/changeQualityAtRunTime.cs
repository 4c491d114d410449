/*
 * At start, on devices reporting under 1024 MB of system memory, shows that figure, lowers
 * lighting and camera cost in the GamePlay scene, and switches to quality level 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class changeQualityAtRunTime : MonoBehaviour
{
    public Text memorySize;
    public Text CPU;
    public GameObject DirectionalLight;
    public GameObject mainCamera;
    // Use this for initialization
    void Start()
    {
        AutoQualitySettings();
    }

    void AutoQualitySettings()
    {
        int systemMemory = SystemInfo.systemMemorySize;
        int cpuNumber = SystemInfo.processorCount;

        // systemMemorySize is in megabytes, and a value of 1024 or more leaves every setting
        // unchanged.
        if (systemMemory < 1024)
        {
            memorySize.text = "memory size in the device is    :  " + SystemInfo.systemMemorySize.ToString();
            //quality level == low
            if (Application.loadedLevelName.Equals("GamePlay"))
            {
                DirectionalLight.GetComponent<Light>().shadows = LightShadows.None;
                DirectionalLight.GetComponent<Light>().intensity = 1.0f;
                mainCamera.GetComponent<Camera>().farClipPlane = 70.0f;
                mainCamera.GetComponent<Camera>().fieldOfView = 40;
            }
            // The true argument also applies costly changes such as anti-aliasing immediately.
            QualitySettings.SetQualityLevel(1, true);
        }

    }
}
