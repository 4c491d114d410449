/*
 * Runs a guarded gate. Entering the trigger plays the guard's gate_pass animation, and two seconds
 * later the gate opens and both door animators are enabled, with a random voice line one second
 * after that. Leaving the trigger drops whatever is still pending and closes everything. Two
 * seconds after closing, the door flags are cleared and their animators disabled, so the next
 * opening starts from a reset state.
 */
using UnityEngine;

public class CheckPointAtEntrance : MonoBehaviour
{
    public GameObject ArmyPerson;
    public GameObject gate;
    public GameObject DoorA;
    public GameObject DoorB;
    public AudioSource [] GateOpeneingVoiceOver;
    bool isPlayedVoiceOver;
    bool once;
    private void OnTriggerEnter(Collider other)
    {
        // once stops the guard animation from restarting on repeated entries until closingGate
        // clears it.
        if (!once)
        {
            once = true;
            ArmyPerson.GetComponent<Animation>().Play("gate_pass");
        }

          // This is queued on every entry, not only the first, and it reacts to any collider.
          Invoke("OpenGate", 2f);

    }
    private void OnTriggerExit(Collider other)
    {
        // A pass shorter than the open delay cancels the queued OpenGate and voice line.
        CancelInvoke();
        closingGate();
    }
    private void OnTriggerStay(Collider other)
    {
        
    }
    void OpenGate()
    {
        gate.GetComponent<Animator>().SetBool("GateOpen", true);
        DoorA.GetComponent<Animator>().enabled = true;
        DoorB.GetComponent<Animator>().enabled = true;
        Invoke("GateVoiceOvers", 1f);
    }

    void GateVoiceOvers()
    {
        // Only one voice line plays per opening; closeDoors clears the flag.
        if (!isPlayedVoiceOver)
        {
            GateOpeneingVoiceOver[Random.Range(0, GateOpeneingVoiceOver.Length)].Play();
            isPlayedVoiceOver = true;
        }
    }
    void closingGate()
    {
        gate.GetComponent<Animator>().SetBool("GateOpen", false);
        ArmyPerson.GetComponent<Animation>().Play("Take 001");
        DoorA.GetComponent<Animator>().SetBool("Close", true);
        DoorB.GetComponent<Animator>().SetBool("DoorBClose", true);
        Invoke("closeDoors", 2);
        once = false;
    }
    void closeDoors()
    {
        isPlayedVoiceOver = false;
        DoorB.GetComponent<Animator>().SetBool("DoorBClose", false);
        DoorA.GetComponent<Animator>().SetBool("Close", false);
        DoorA.GetComponent<Animator>().enabled = false;
        DoorB.GetComponent<Animator>().enabled = false;
    }

}
