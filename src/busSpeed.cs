/*
 * Holds inspector references for a speed label, an RPM gauge image and an engine sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class busSpeed : MonoBehaviour
{
    public Text speed;
    public Image RPM;
    public AudioSource RPMSOund;

    void Update()
    {
    }
}
