/*
 * Drives the vehicle dashboard. Start picks which indicator, headlight and back-light objects to
 * use from the "Selected Bus" PlayerPrefs value, hides the race objects, and 0.1 s later makes the
 * bus kinematic so it cannot move. StartEngine releases the bus again and brings up the driving
 * UI. Each button handler swaps a pair of on/off UI objects together with the light or sound it
 * controls, and sounds play only while PlayerPrefTags.isSoundOn is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DashBoardControls : MonoBehaviour
{
    public GameObject Speedometer;
    /// <summary>
    /// Switched off together by HideAll and on together by ShowAll.
    /// </summary>
    public GameObject[] hidenItemsBeforeStart;
    public GameObject LeftIndicator;
    public GameObject leftOn;
    public GameObject leftOff;
    public GameObject rightIndicator;
    public GameObject rightOn;
    public GameObject rightOff;
    public GameObject frontLight;
    public GameObject directionalLight;
    public GameObject indicatorSound;
    public GameObject SeatBeltSound;
    public GameObject engineStart;
    public GameObject engineStarUi;
    public GameObject SeatBeltUI;
    public GameObject neutralOn;
    public GameObject neutralOff;
    public GameObject race;
    public GameObject race1;
    public GameObject frontLIghtUI;
    public GameObject lowBeemUI;
    public GameObject highBeemUI;
    public GameObject frontLIghtOn;
    public GameObject frontLIghtOff;
    public GameObject BackLight;
    public GameObject bus;

    // indicator lights 
    public GameObject IndicatorFOr2And4;
    /// <summary>
    /// The 1And3 objects serve buses 1 and 3, and the 2And4 objects serve every other bus value
    /// (see Start).
    /// </summary>
    public GameObject IndicatorFOr1And3;
    public GameObject IndicatorFOr2And4Left;
    public GameObject IndicatorFOr2And4Right;
    public GameObject IndicatorFOr1And3Left;
    public GameObject IndicatorFOr1And3Right;

    // headlight 
    public GameObject frontLightFOr1And3;
    public GameObject frontLightFOr2And4;

    // siren 
    public GameObject SirenOnUi;
    public GameObject SirenOffUi;
    public GameObject SirenSound;
    public GameObject SirenLights;

    // lights 
    public GameObject BackLights1and3;
    public GameObject BackLights2and4;
    public GameObject hornSound;

    // panel 
    public GameObject panel;
    public GameObject panel_on;
    public GameObject panel_off;
    public GameObject gear_button;

    public Text warningText;

    /// <summary>
    /// Read from "Selected Bus", defaulting to 1 when the key is missing.
    /// </summary>
    int currentBus;
    void Start()
    {
        // Plays panelClose and shows the panel_on button, so the panel starts closed.
        panelClose();
        currentBus = PlayerPrefs.GetInt("Selected Bus", 1);
        // Buses 1 and 3 share one light set; 2, 4 or any other value get the other set.
        if (currentBus == 3 || currentBus == 1)
        {
            IndicatorFOr1And3.SetActive(true);
            IndicatorFOr2And4.SetActive(false);
            IndicatorFOr2And4Left.SetActive(false);
            IndicatorFOr2And4Right.SetActive(false);
            IndicatorFOr1And3Left.SetActive(true);
            IndicatorFOr1And3Right.SetActive(true);

            frontLightFOr1And3.SetActive(true);
            frontLightFOr2And4.SetActive(false);
            BackLights1and3.SetActive(true);
            BackLights2and4.SetActive(false);
            
        }
        else
        {
            IndicatorFOr1And3.SetActive(false);
            IndicatorFOr2And4.SetActive(true);
            IndicatorFOr2And4Left.SetActive(true);
            IndicatorFOr2And4Right.SetActive(true);
            IndicatorFOr1And3Left.SetActive(false);
            IndicatorFOr1And3Right.SetActive(false);
           
            frontLightFOr1And3.SetActive(false);
            frontLightFOr2And4.SetActive(true);
            BackLights1and3.SetActive(false);
            BackLights2and4.SetActive(true);
        }
        race.SetActive(false);
        race1.SetActive(false);
        // Delayed by 0.1 s before freezing the bus; StartEngine undoes the freeze.
        Invoke("StopBus", 0.1f);
       
    }
    void HideAll()
    {
        for (int i = 0; i < hidenItemsBeforeStart.Length; i++)
        {
            hidenItemsBeforeStart[i].SetActive(false);
        }
    }
    void ShowAll()
    {
        for (int i = 0; i < hidenItemsBeforeStart.Length; i++)
        {
            hidenItemsBeforeStart[i].SetActive(true);
        }
    }

    public void HornButtonClicked()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            hornSound.GetComponent<AudioSource>().Play();
        }
    }

    void StopBus()
    {
        // A kinematic rigidbody is not moved by physics, which keeps the bus still until
        // StartEngine clears this flag.
        bus.GetComponent<Rigidbody>().isKinematic = true;
    }




    /// <summary>
    /// Waits 3 seconds, then shows the engine start button; it only runs when started as a
    /// coroutine.
    /// </summary>
    IEnumerator delayShowEngineUI()
    {
        yield return new WaitForSeconds(3);
        engineStarUi.SetActive(true);
    }

    /// <summary>
    /// Switches the left blinker on and the right one off. It shows the left off-button and resets
    /// the right and hazard buttons to their on-state, so choosing one direction cancels the other.
    /// </summary>
    public void LeftIndicatorClicked()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            indicatorSound.GetComponent<AudioSource>().Play();
        }
        LeftIndicator.SetActive(true);
        rightIndicator.SetActive(false);

        leftOn.SetActive(false);
        leftOff.SetActive(true);
        rightOn.SetActive(true);
        rightOff.SetActive(false);
        neutralOn.SetActive(true);
        neutralOff.SetActive(false);
    }
    /// <summary>
    /// Stops the tick sound whether or not sound is enabled, then restores the left on-button.
    /// </summary>
    public void LeftIndicatorStop()
    {
        indicatorSound.GetComponent<AudioSource>().Stop();
        LeftIndicator.SetActive(false);

        leftOn.SetActive(true);
        leftOff.SetActive(false);

    }
    public void rightIndicatorClicked()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            indicatorSound.GetComponent<AudioSource>().Play();
        }
        rightIndicator.SetActive(true);
        LeftIndicator.SetActive(false);

        leftOn.SetActive(true);
        leftOff.SetActive(false);
        rightOn.SetActive(false);
        rightOff.SetActive(true);
        neutralOn.SetActive(true);
        neutralOff.SetActive(false);
    }

    public void rightIndicatorClickedStop()
    {
        indicatorSound.GetComponent<AudioSource>().Stop();
        rightIndicator.SetActive(false);

        rightOn.SetActive(true);
        rightOff.SetActive(false);

    }
    /// <summary>
    /// Hazard mode: both blinkers run, the neutral off-button shows, and both direction buttons
    /// reset to their on-state.
    /// </summary>
    public void neutralStart()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            indicatorSound.GetComponent<AudioSource>().Play();
        }
        LeftIndicator.SetActive(false);
        rightIndicator.SetActive(false);


        LeftIndicator.SetActive(true);
        rightIndicator.SetActive(true);
        neutralOn.SetActive(false);
        neutralOff.SetActive(true);
        rightOn.SetActive(true);
        rightOff.SetActive(false);
        leftOn.SetActive(true);
        leftOff.SetActive(false);






    }
    public void neutralStop()
    {
        indicatorSound.GetComponent<AudioSource>().Stop();
        LeftIndicator.SetActive(false);
        rightIndicator.SetActive(false);
        neutralOn.SetActive(true);
        neutralOff.SetActive(false);
    }

    /// <summary>
    /// First press in the headlight cycle. It lights the front lights at range 50 and shows the
    /// high-beam button, and the back light turns on only in night scenes. Range goes to the Light
    /// on the first child of whichever of children 0 or 1 is active, with child 0 checked first.
    /// </summary>
    public void frontLightClicked()
    {
        frontLight.SetActive(true);

        if (PlayerPrefTags.isNightScene)
        {
            BackLight.SetActive(true);
        }
        else
        {
            BackLight.SetActive(false);
        }

        print("front light on");
        highBeemUI.SetActive(true);
        frontLIghtOn.SetActive(false);
        lowBeemUI.SetActive(false);

        if (frontLight.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            frontLight.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Light>().range = 50f;
        }
        else if (frontLight.transform.GetChild(1).gameObject.activeInHierarchy)
        {
            frontLight.transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Light>().range = 50f;
        }
    }
    /// <summary>
    /// Ends the headlight cycle: the lights go off, both beam buttons hide and the on-button
    /// returns.
    /// </summary>
    public void frontLightoff()
    {
        print("front light off");
        BackLight.SetActive(false);
        frontLight.SetActive(false);
        frontLIghtOff.SetActive(false);
        frontLIghtOn.SetActive(true);
        lowBeemUI.SetActive(false);
        highBeemUI.SetActive(false);

    }
    /// <summary>
    /// Changes only the UI: the high-beam button shows and the other headlight buttons hide. Light
    /// range stays as it was.
    /// </summary>
    public void lowBeem()
    {
        highBeemUI.SetActive(true);
        lowBeemUI.SetActive(false);
        frontLIghtOff.SetActive(false);
        frontLIghtOn.SetActive(false);

    }

    public void SirenOn()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            SirenSound.GetComponent<AudioSource>().Play();
        }
        SirenLights.SetActive(true);
        SirenOffUi.SetActive(true);
        SirenOnUi.SetActive(false);
    }
    public void SirenOff()
    {
        SirenLights.SetActive(false);
        SirenSound.GetComponent<AudioSource>().Stop();
        SirenOffUi.SetActive(false);
        SirenOnUi.SetActive(true);
    }
    /// <summary>
    /// Second step of the cycle: range goes from 50 to 60 on the same active child, and only the
    /// off-button is left visible. The full cycle is on (50) → high (60) → off.
    /// </summary>
    public void highBeem()
    {


        if (frontLight.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            frontLight.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<Light>().range = 60f;
        }
        else if (frontLight.transform.GetChild(1).gameObject.activeInHierarchy)
        {
            frontLight.transform.GetChild(1).gameObject.transform.GetChild(0).GetComponent<Light>().range = 60f;
        }

        print("front light high");
        if (PlayerPrefTags.isNightScene)
        {
            BackLight.SetActive(true);
        }
        else
        {
            BackLight.SetActive(false);
        }
        highBeemUI.SetActive(false);
        lowBeemUI.SetActive(false);
        frontLIghtOff.SetActive(true);
        frontLIghtOn.SetActive(false);
    }

    /// <summary>
    /// Fastening the belt stops the reminder sound and hides its UI.
    /// </summary>
    public void SeatBelt()
    {
        SeatBeltSound.GetComponent<AudioSource>().Stop();
        SeatBeltUI.SetActive(false);
    }

    void hideText()
    {
        warningText.text = string.Empty;
        warningText.gameObject.SetActive(false);

        
    }

    /// <summary>
    /// Plays the reminder only while the seat-belt UI is still visible, and stops it after 20 s
    /// through TurnSeatBeltOff.
    /// </summary>
    void playSeatBeltSound()
    {
        
        if (SeatBeltUI.activeInHierarchy && PlayerPrefTags.isSoundOn==true)
        {
            SeatBeltSound.GetComponent<AudioSource>().Play();
            Invoke("TurnSeatBeltOff", 20f);
        }
    }

    void TurnSeatBeltOff()
    {
        SeatBeltSound.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Unfreezes the bus, then opens the panel and shows the gear button, speedometer and race
    /// objects. The engine-start button's Animator is disabled before the button is hidden.
    /// </summary>
    public void StartEngine()
    {
       
        bus.GetComponent<Rigidbody>().isKinematic = false;
        if (PlayerPrefTags.isSoundOn)
        {
            engineStart.GetComponent<AudioSource>().Play();
        }

        panel.SetActive(true);
        panelOpen();
        // panelOpen has just hidden panel_on; enabling its Image here lets it show when panelClose
        // reactivates it.
        panel_on.GetComponent<Image>().enabled = true;
        gear_button.SetActive(true);
        race.SetActive(true);
        Speedometer.SetActive(true);
        race1.SetActive(true);
        engineStarUi.gameObject.GetComponent<Animator>().enabled = false;
       
        if (PlayerPrefTags.isSoundOn)
        {
            playSeatBeltSound();
        }

        engineStarUi.SetActive(false);

    }


    /// <summary>
    /// panelOpen and panelClose play opposite animations, and each shows the toggle button that
    /// reverses it.
    /// </summary>
    public void panelOpen()
    {
        panel.GetComponent<Animation>().Play("panelOpen");
        panel_on.SetActive(false);
        panel_off.SetActive(true);


    }
    public void panelClose()
    {
        panel.GetComponent<Animation>().Play("panelClose");
        panel_on.SetActive(true);
        panel_off.SetActive(false);

    }


}
