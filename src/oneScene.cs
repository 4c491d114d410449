/*
 * Drives the menu flow in one scene by switching between five panels: main menu (with its camera),
 * mode, weather, level and bus selection. Each navigation method turns on exactly one panel,
 * optionally plays a click sound, and may request ads and log analytics. PlayerPrefs carry state
 * across loads: LevelSelection picks the starting panel, FreeMode is 1 only after a weather
 * choice, Weather stores that choice, and inappcount counts Start calls so the levels and bus
 * unlock dialogues take turns.
 */
using UnityEngine;

public class oneScene : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject ModeSelection;
    public GameObject WeatherSelection;
    public GameObject LevelSelection;
    public GameObject BusSelection;
    public GameObject buttonClickSound;
    public GameObject MainMenucam;
    public GameObject inappDialogue_Levels;
    public GameObject inappDialogue_Buses;
    /// <summary>
    /// Copy of the persisted inappcount after this Start has incremented it.
    /// </summary>
    public int inappDialogue_count;

    // Use this for initialization
    void Start()
    {
        Debug.Log("into kd add oneScene Start");
        // Runs first, so the bus panel's unlock and video buttons are gone before any panel is
        // shown.
        OnHideAllBtn();
        PlayerPrefs.SetInt("FreeMode", 0);
        // A stored 1 opens straight on level selection, and any value other than 0 or 1 leaves
        // every panel as the scene saved it.
        if (PlayerPrefs.GetInt("LevelSelection", 0) == 0)
        {
            MainMenucam.SetActive(true);
            MainMenu.SetActive(true);
            LevelSelection.SetActive(false);
            BusSelection.SetActive(false);
            ModeSelection.SetActive(false);
            WeatherSelection.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LevelSelection", 0) == 1)
        {
            MainMenu.SetActive(false);
            MainMenucam.SetActive(false);
            LevelSelection.SetActive(true);
            BusSelection.SetActive(false);
            ModeSelection.SetActive(false);
            WeatherSelection.SetActive(false);
            // Consumed here, so the next load starts on the main menu again.
            PlayerPrefs.SetInt("LevelSelection", 0);
        }
        // GetInt returns 0 when the key is absent, so the first Start stores 1.
        inappDialogue_count = PlayerPrefs.GetInt("inappcount");
        inappDialogue_count++;
        PlayerPrefs.SetInt("inappcount", inappDialogue_count);
        Debug.Log("PlayerPrefTags.inappDialogue_count" + PlayerPrefs.GetInt("inappcount"));
    }
    public void mainMenu()
    {
        // Every handler gates the click sound on this flag in the same way.
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        MainMenu.SetActive(true);
        MainMenucam.SetActive(true);
        ModeSelection.SetActive(false);
        LevelSelection.SetActive(false);
        BusSelection.SetActive(false);
        WeatherSelection.SetActive(false);
	}
    public void levelSelection()
    {
        Debug.Log("into kd add oneScene levelSelection等级选择页面");
        Debug.Log("[@!] here is stub 切换界面2：模式是职业到选择等级页面");
        // The number passed to OnShowInnerAds differs per screen: 5 here, 2 for weather.
        MyAdvertisementManager.OnShowInnerAds(5);
        Debug.Log("[@!] here is stub 页面banner广告");
        MyAdvertisementManager.OnShowBannerAds(true);
        PlayerPrefs.SetInt("FreeMode", 0);
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        MainMenu.SetActive(false);
        MainMenucam.SetActive(false);
        ModeSelection.SetActive(false);
        LevelSelection.SetActive(true);
        BusSelection.SetActive(false);
        WeatherSelection.SetActive(false);
        // Odd counts offer the levels dialogue, unless unlockLevelsDialogue is 1. For example,
        // after a fifth Start (count 5) it opens, and after a sixth (count 6) it stays hidden.
        if (PlayerPrefs.GetInt("inappcount") % 2 != 0 && PlayerPrefs.GetInt("unlockLevelsDialogue") != 1)
        {
            inappDialogue_Levels.SetActive(true);
        }
        CustomAnalytics.logDesignEvent("Career Mode Select");
    }
	public void ModeSelectionClicked()
    {
        Debug.Log("into kd add oneScene ModeSelectionClicked");
        Debug.Log("[@!] here is stub 切换界面1：开始到游戏模式选择页面");
        MyAdvertisementManager.OnShowInnerAds(5);
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        MainMenu.SetActive(false);
        MainMenucam.SetActive(false);
        ModeSelection.SetActive(true);
        LevelSelection.SetActive(false);
        BusSelection.SetActive(false);
        WeatherSelection.SetActive(false);
        Debug.Log("[@!] here is stub banner广告");
        MyAdvertisementManager.OnShowBannerAds(true);
    }
	public void WeatherSelectionClicked()
    {
        Debug.Log("kd WeatherSelectionClicked");
        Debug.Log("[@!] here is stub 切换界面  游戏模式到天气选择页面");
        MyAdvertisementManager.OnShowInnerAds(2);
        Debug.Log("[@!] here is stub 页面banner广告");
        MyAdvertisementManager.OnShowBannerAds(true);
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        MainMenu.SetActive(false);
        MainMenucam.SetActive(false);
        ModeSelection.SetActive(false);
        LevelSelection.SetActive(false);
        BusSelection.SetActive(false);
        WeatherSelection.SetActive(true);       
    }
    /// <summary>
    /// Weather codes are Sunny 0, RainyDay 1, Night 2 and RainyNight 3, and each one then enters
    /// free mode.
    /// </summary>
    public void Sunny()
    {
        PlayerPrefs.SetInt("Weather",0);
        FreeMode();
    }
    public void RainyDay()
    {
        PlayerPrefs.SetInt("Weather", 1);        
        FreeMode();
    }
    public void Night()
    {
        PlayerPrefs.SetInt("Weather", 2);        
        FreeMode();
    }
    public void RainyNight()
    {
        PlayerPrefs.SetInt("Weather", 3);        
        FreeMode();
    }
    /// <summary>
    /// Sets FreeMode to 1 before showing bus selection; levelSelection and Start set it back to 0.
    /// </summary>
    public void FreeMode()
    {
        Debug.Log("kd oneScene FreeMode 天气选择之后跳转到车辆选择页面");
        PlayerPrefs.SetInt("FreeMode", 1);
        BusSelectionScene();
        CustomAnalytics.logDesignEvent("Free Mode Select");
        Debug.Log("[@!] here is stub 切换界面3：天气到选择车辆页面");
        MyAdvertisementManager.OnShowInnerAds(5);
        Debug.Log("[@!] here is stub 页面banner广告");
        MyAdvertisementManager.OnShowBannerAds(true);
    }
	public void BusSelectionScene()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        MainMenu.SetActive(false);
        MainMenucam.SetActive(false);
        ModeSelection.SetActive(false);
        LevelSelection.SetActive(false);
        BusSelection.SetActive(true);
        WeatherSelection.SetActive(false);
        // Even counts offer the bus dialogue, and the count only changes in Start, so within one
        // load only one of the two unlock dialogues can open by itself.
        if (PlayerPrefs.GetInt("inappcount") % 2 == 0 && PlayerPrefs.GetInt("unlockBusDialogue") != 1)
        {
            inappDialogue_Buses.SetActive(true);
        }
    }
    public void CrossLevelsButton()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        // Only hides the dialogue and leaves unlockLevelsDialogue unchanged, so it can open again
        // on a later odd count.
        inappDialogue_Levels.SetActive(false);
    }
    public void CrossBusButton()
    {
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }
        inappDialogue_Buses.SetActive(false);
    }
    /// <summary>
    /// Looks up three children by path, then zeroes their scale and deactivates them.
    /// Transform.Find returns null for a path that does not exist, which would throw here.
    /// </summary>
    void OnHideAllBtn()
    {
        Debug.Log("去掉车辆选择页面，解锁所有按钮");
        BusSelection.transform.Find("Canvas/GameObject/WatchVideo").localScale = Vector3.zero;
        BusSelection.transform.Find("Canvas/GameObject/WatchVideo").gameObject.SetActive(false);
        BusSelection.transform.Find("Canvas/GameObject/Unlockall").localScale = Vector3.zero;
        BusSelection.transform.Find("Canvas/GameObject/Unlockall").gameObject.SetActive(false);
        BusSelection.transform.Find("Canvas/GameObject/unlockBusDilaogue").localScale = Vector3.zero;
        BusSelection.transform.Find("Canvas/GameObject/unlockBusDilaogue").gameObject.SetActive(false);
    }
}
