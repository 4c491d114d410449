/*
 * Refuels the bus in exchange for 100 XP. A Bus-tagged collider entering the trigger starts a
 * coroutine that checks the XP loaded from PlayerPrefs and waits 2 seconds. It then freezes the
 * bus's physics, swaps to the animation camera and shows the gas bar, which OnTriggerStay fills
 * while `once` is set. After 5 seconds it tops up GameplayScript.gsh.GasFiller, adds 50 to
 * totalTime and hides and disables this station. A second later it deducts 100 XP and saves it.
 * With under 100 XP, a not-enough-cash panel shows for 4 seconds instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GasFillingHandler : MonoBehaviour
{
	public Image gasfilling;
	public GameObject gasBar, animCamera, BusCamera, bus;
	public Text xpText;
	public int xp;
	public GameObject NotEnoughCash;
	/// <summary>
	/// True only during a paid refuel sequence; OnTriggerStay fills the bar only while it is set.
	/// </summary>
	bool once = false;

	// Use this for initialization
	void Start ()
	{
		xp = PlayerPrefs.GetInt ("XP", 0);
		xpText.text = xp.ToString ();
		gasfilling.fillAmount = 0;


	}

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent <Collider> ().tag.Equals ("Bus")) {
			StartCoroutine (GasFilling ());
		}
	}

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.tag.Equals ("Bus") && gasfilling.fillAmount < 1 && once) {
			if (xp >= 100) {
				// At 0.3 per second the bar goes from 0 to 1 in about 3.3 seconds, within the
				// 5-second wait.
				gasfilling.fillAmount += .3f * Time.deltaTime;
			}
		}
	}

	IEnumerator GasFilling ()
	{
		if (xp >= 100) {
			yield return new WaitForSeconds (2);
			// A second entry during the wait finds once set by the first and charges nothing.
			if (once)
				yield break;
			once = true;
			gasBar.SetActive (true);
			bus.GetComponent <Rigidbody> ().isKinematic = true;
			animCamera.SetActive (true);
			BusCamera.SetActive (false);
			yield return new WaitForSeconds (5);
			gasfilling.fillAmount = 0;
			GameplayScript.gsh.GasFiller.fillAmount = 1;
			GameplayScript.gsh.totalTime += 50;
			animCamera.SetActive (false);
			bus.GetComponent <Rigidbody> ().isKinematic = false;
			// With the collider and renderer off, the station cannot trigger again.
			gameObject.GetComponent <BoxCollider> ().enabled = false;
			gameObject.GetComponent <MeshRenderer> ().enabled = false;
			BusCamera.SetActive (true);
			yield return new WaitForSeconds (1);
			once = false;
			// The stored XP is reread before subtracting, so 250 saved becomes 150.
			xp = PlayerPrefs.GetInt ("XP", 0);
			xp -= 100;
			xpText.text = xp.ToString ();
			PlayerPrefs.SetInt ("XP", xp);
			gasBar.SetActive (false);
		} else {
			StartCoroutine (NotEnoughCashDialogue ());
		}
	}

	IEnumerator NotEnoughCashDialogue ()
	{
		NotEnoughCash.SetActive (true);
		yield return new WaitForSeconds (4);
		NotEnoughCash.SetActive (false);
	}
}
