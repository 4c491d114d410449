/*
 * Starts UI entrance animations one element at a time: each method looks up a scene object by
 * name, or through the MainMenuScript instance, and sets the "start" bool on its Animator. The
 * methods are public so that buttons or animation events can chain one element's animation to the
 * next. PlayScrollSound plays an AudioSource instead of an Animator.
 */
using UnityEngine;

public class NextAnim : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void PlayAnim ()
	{
		// The play button is reached through the PlayButton field of the MainMenuScript found in
		// the scene, not by name.
		GameObject.FindObjectOfType<MainMenuScript> ().PlayButton.GetComponent<Animator> ().SetBool ("start", true);
	}

	public void CarSelectionAnim()
	{
		GameObject.Find("carselection").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void RateAnim()
	{
		GameObject.Find("rate").GetComponent<Animator> ().SetBool ("start", true);
	}

	public void MoreAnim(){}

	public void LogoAnim()
	{
		GameObject.Find("RateLogo").GetComponent<Animator>().SetBool("start",true);
	}

	public void LikeButtonAnim()
	{
		GameObject.Find("RateButton").GetComponent<Animator>().SetBool("start",true);
	}

	public void NotNowButtonAnim()
	{
		GameObject.Find("NotnowButton").GetComponent<Animator>().SetBool("start",true);
	}

	public void FeedbackButtonAnim()
	{
		GameObject.Find("FeedBackButton").GetComponent<Animator>().SetBool("start",true);
	}

	public void LevelSelectionSelectButton()
	{
		GameObject.Find("Selectbutton").GetComponent<Animator>().SetBool("start",true);
	}

	public void rightleftbuttonanim ()
	{
		// Either arrow may be missing from the scene, so each one is checked before its Animator
		// is set, and one can animate without the other.
		GameObject leftbtn = GameObject.Find("Left");
		GameObject rightbtn = GameObject.Find("Right");
		if(leftbtn !=  null) {
			leftbtn.GetComponent<Animator>().SetBool("start",true);
		}
		if(rightbtn != null) {
			rightbtn.GetComponent<Animator>().SetBool("start",true);
		}
	}

	public void LevelBackBtnanim ()
	{
		GameObject.Find("backButton").GetComponent<Animator>().SetBool("start",true);
	}

	public void PlayScrollSound()
	{
		// The object named ScrollSound is looked up again on every call, so each call starts the
		// clip from the beginning.
		GameObject.Find("ScrollSound").GetComponent<AudioSource>().Play();
	}
}
