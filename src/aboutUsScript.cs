/*
 * Backs an about-us panel. One handler shows the dialogue and another hides it, while the rest
 * each open a fixed external page through Application.OpenURL, such as social profiles, a
 * developer store listing or single game listings.
 */
using UnityEngine;

public class aboutUsScript : MonoBehaviour
{
    public GameObject[] otherDilogues;
    public GameObject aboutUsDialogue;
    // Use this for initialization
    void Start()
    {  
    }
    /// <summary>
    /// Handlers are public and take no arguments so they can be bound to UI button click events.
    /// </summary>
    public void facebookButtonClicked()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio/");
    }
    public void twitterButtonClicked()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }
    public void gPlusButtonClicked()
    {
        Application.OpenURL("https://plus.google.com/+ExampleStudioChannel/posts");
    }
    public void youtubeButtonClicked()
    {
        Application.OpenURL("https://www.youtube.com/user/examplestudio");
    }
    public void moreButtonClicked()
    {
        Application.OpenURL("https://itunes.apple.com/us/developer/example-studio/id000000000");
    }
    /// <summary>
    /// Only deactivates the dialogue, which aboutUsButtonClicked reverses; the link handlers above
    /// leave it as it was.
    /// </summary>
    public void crossButtonClicked()
    {
        aboutUsDialogue.SetActive(false);
    }
    public void game1Clicked()
    {
		Application.OpenURL("https://itunes.apple.com/us/app/example-game-one/id000000001?mt=8");
    }
    public void game2Clicked()
    {
		Application.OpenURL("https://itunes.apple.com/us/app/example-game-two/id000000002?mt=8");
    }
    public void game3Clicked()
    {
		Application.OpenURL("https://itunes.apple.com/us/app/example-game-three/id000000003?mt=8");
    }
    public void game4Clicked()
    {
		Application.OpenURL("https://itunes.apple.com/us/app/example-game-four/id000000004?mt=8");
    }
    public void aboutUsButtonClicked()
    {
        aboutUsDialogue.SetActive(true);
    }
}
