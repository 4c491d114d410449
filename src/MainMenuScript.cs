/*
 * Drives the main menu scene. Awake restores the sound and music settings from PlayerPrefs into
 * the shared PlayerPrefTags flags and the on/off icons, and Start shows a pending ad, hides many
 * menu, settings and store buttons, and shows a banner. Button handlers play a click sound when
 * sound is on, then load scenes, open pages, toggle audio or open the settings dialog. The reward
 * button registers this GameObject's name and addCash with a native Android bridge before showing
 * a video, so the bridge can call addCash back later. Purchase callbacks and focus changes close
 * inAppSheet.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour, IGSSInAppPurchases
{
	/// <summary>
	/// Scene objects assigned in the inspector; buttonClickSound must carry an AudioSource, and the
	/// store items that OnHideAllBtn looks up by name are siblings of RemoveAds.
	/// </summary>
	public GameObject PlayButton, SettingButton, RateButton, RemoveAds, aboutUsButton, RateDialog, Loading, buttonClickSound;
	/// <summary>
	/// MM must carry the background music AudioSource; SettingDialogue must have a child "Bg"
	/// holding the named buttons that OnHideAllBtn hides.
	/// </summary>
	public GameObject MM, Sound, Music, SettingDialogue, inappDialogue_everything;

	/// <summary>
	/// Icon pairs in which one member is shown for the on state and the other for the off state.
	/// </summary>
	public GameObject soundOn, soundOff, musicOn, musicOff;

	/// <summary>
	/// Static, so it keeps its value across scene loads; when it is true as this scene starts,
	/// Start shows one ad and clears it.
	/// </summary>
	public static bool MMadbool;
	public bool ClearPrefs;

	public GameObject inAppSheet;
	/// <summary>
	/// Used only by addCash to refresh the displayed XP after a reward.
	/// </summary>
	public TaxiSelectionScript TSS;

	void Awake ()
	{
		// The default of 1 makes a first run treat music as on; a stored value other than 0 or 1
		// leaves PlayerPrefTags.isMusicOn as it already was.
		int musicFlag = PlayerPrefs.GetInt("Music", 1);
		Debug.Log("kd MainMenuScript Awake Music = " + musicFlag);
		if (musicFlag == 0)
		{
			PlayerPrefTags.isMusicOn = false;
			musicOn.SetActive(false);
			musicOff.SetActive(true);
		}
		else if (musicFlag == 1)
		{
			PlayerPrefTags.isMusicOn = true;
			musicOn.SetActive(true);
			musicOff.SetActive(false);
		}

		// Any stored value other than 0 counts as sound on.
		if (PlayerPrefs.GetInt("Sound", 1) == 0)
		{
			PlayerPrefTags.isSoundOn = false;
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}
		else
		{
			soundOn.SetActive (true);
			soundOff.SetActive (false);
            PlayerPrefTags.isSoundOn = true;
		}

		if(PlayerPrefTags.isSoundOn)
        {
			soundOn.SetActive(true);
			soundOff.SetActive(false);
		}
		else
		{
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}

        if (PlayerPrefTags.isMusicOn)
        {
			MM.GetComponent<AudioSource>().Play();
			MM.GetComponent<AudioSource>().loop = true;
			musicOn.SetActive (true);
			musicOff. SetActive (false);
        }
        else
        {
			musicOn.SetActive (false);
			musicOff. SetActive (true);
        }

		// HideRateDialog also calls ShowAll, so the main buttons become visible here, and
		// RemoveAds as well unless the removeAds pref is 1.
		HideRateDialog ();


	}

    void Start()
    {
        Debug.Log("into kd add MainMenuScript Start");
        if (MMadbool)
        {
            AdsUtility.showAd(false);
            MMadbool = false;
        }

        // GetInt returns 0 when the key was never set, so the dialog stays visible until the key
        // is set to 1.
        if(PlayerPrefs.GetInt("unlockEveryThingDialogue") == 1)
        {
            inappDialogue_everything.SetActive(false);
        }

        // Transform.Find returns null for a missing child, so every named child used in
        // OnHideAllBtn must exist or Start throws at that lookup.
        OnHideAllBtn();
        Debug.Log("[@!] here is stub 设置banner");
        MyAdvertisementManager.OnShowBannerAds(true);

    }

    private void PurchaseFail()
    {
        inAppSheet.SetActive(false); 
    }

    /// <summary>
    /// Toggles sound. It also stops or starts the menu music, writes the Music key, and sets the
    /// global AudioListener.volume, which mutes or unmutes every AudioSource in the scene.
    /// </summary>
    public void SoundFunction()
	{
		if (PlayerPrefTags.isSoundOn) {
			soundOn.SetActive (false);
			soundOff.SetActive (true);

			Sound.SetActive (false);
			PlayerPrefTags.isSoundOn = false;
			PlayerPrefs.SetInt ("Sound", 0);
			MM.GetComponent<AudioSource> ().Stop ();
			PlayerPrefs.SetInt ("Music", 0);
			AudioListener.volume = 0;
		} else if (!PlayerPrefTags.isSoundOn) {
			soundOn.SetActive (true);
			soundOff.SetActive (false);

			Sound.SetActive (true);
			PlayerPrefTags.isSoundOn = true;
			PlayerPrefs.SetInt ("Sound", 1);
			MM.GetComponent<AudioSource> ().Play ();
			MM.GetComponent<AudioSource> ().loop = true;
			PlayerPrefs.SetInt ("Music", 1);
			AudioListener.volume = 1;
		}
	}

	/// <summary>
	/// AudioListener.volume is global, so turning music off here also silences click sounds, even
	/// while isSoundOn stays true.
	/// </summary>
	public void musicFunction()
	{

		if (PlayerPrefTags.isMusicOn) {
			PlayerPrefTags.isMusicOn = false;
			musicOn.SetActive (false);
			musicOff.SetActive (true);
			MM.GetComponent<AudioSource> ().Stop ();
			PlayerPrefs.SetInt ("Music", 0);
			AudioListener.volume = 0;
		} else if (!PlayerPrefTags.isMusicOn) {
			musicOn.SetActive (true);
			musicOff.SetActive (false);
			MM.GetComponent<AudioSource> ().Play ();
			MM.GetComponent<AudioSource> ().loop = true;
			PlayerPrefTags.isMusicOn = true;
			PlayerPrefs.SetInt ("Music", 1);
			AudioListener.volume = 1;
		}
	}

    public void SettingButtonClicked()
    {
        Debug.Log("into kd add MainMenuScript SettingButtonClicked");
        // 切换界面，设置页面
        Debug.Log("[@!] here is stub 切换界面 设置页面");
        MyAdvertisementManager.OnShowInnerAds(5);

        if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		SettingDialogue.SetActive (true);

        Debug.Log("[@!] here is stub 设置页面banner");
        MyAdvertisementManager.OnShowBannerAds(true);
    }

	public void PlayButtonClicked()
	{
		Debug.Log("into kd add MainMenuScript PlayButtonClicked");
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		// Scenes are loaded by name, so "LevelSelection" and "TaxiSelection" must be in the
		// build's scene list.
		Application.LoadLevel("LevelSelection");
	}

	public void CarSelectionButtonClicked()
	{
		Debug.Log("into kd add MainMenuScript CarSelectionButtonClicked");
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		Application.LoadLevel("TaxiSelection");
	}

	public void RatebuttonClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

        // Setting AlreadyRated is what records that the player has already handled the rating
        // prompt; neverButtonClicked and SendFeedbackClicked set the same key.
        PlayerPrefs.SetInt("AlreadyRated", 1);

        Application.OpenURL(ConsoliAds.Instance.RateUsURL());

		CustomAnalytics.logDesignEvent ("Rate us button clicked");
		HideRateDialog ();
	}

	public void SendFeedbackClicked()
	{
        if (PlayerPrefTags.isSoundOn)
        {
            buttonClickSound.GetComponent<AudioSource>().Play();
        }

        PlayerPrefs.SetInt("AlreadyRated", 1);
    }

	public void NotNowButtonClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		HideRateDialog ();
	}

	public void neverButtonClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		HideRateDialog ();
		PlayerPrefs.SetInt ("AlreadyRated", 1);
	}

	public void RemoveAdsButtonClicked()
    {
		Debug.Log ("kd MainMenuScript 免费金币");

		#region 设置回调函数, 统一gameObject name, setVideoCompleteCallback, rewardId
		// Unity delivers the native callback by GameObject name and method name, so renaming this
		// object or addCash stops rewards from arriving. The callback is registered before
		// OnShowVideoAds so it is in place when the video completes. AndroidJavaClass only works
		// in an Android player.
		AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");
		string gameObjName = this.gameObject.name;
		string funcName = "addCash";
		string rewardId = "rewardId";
		jc.CallStatic("setVideoCompleteCallback", gameObjName, funcName, rewardId);
		#endregion
        
        MyAdvertisementManager.OnShowVideoAds();
    }
	/// <summary>
	/// Persists removeAds = 1, which ShowAll checks, and disables the button so it cannot be
	/// pressed again this session.
	/// </summary>
	public void RemoveAdsMech()
	{
		PlayerPrefs.SetInt("removeAds", 1);
		RemoveAds.GetComponent<Button>().interactable=false;
		AdsUtility.removeAds();
	}

	public void PurchaseSuccessful(string Id)
	{
        Debug.Log("into kd add MainMenuScript PurchaseSuccessful id = " + Id);
        // Only the first SKU removes ads; any other id just closes the sheet. A null Id throws on
        // Equals before the sheet is closed.
        if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [0].ID))
            RemoveAdsMech ();
        inAppSheet.SetActive(false);
    }

	public void handlerIAPItem(string id){
		// Passes this object as the IGSSInAppPurchases receiver, so the success, failure and
		// cancel results come back to the methods in this class.
		PELDERIXInAppPurchases.PurchaseItem (id, this);
	}

	public void RestorePurchase()
    {
        // Only logs; nothing is restored.
        Debug.Log("kd RestorePurchase");
	}

	private void ShowRateDialog()
	{
		HideAll ();
		RateDialog.SetActive (true);
	}

	private void HideRateDialog()
	{
		ShowAll ();
		RateDialog.SetActive (false);
	}

	public void HideDialogue(GameObject obj)
	{
		if (PlayerPrefTags.isSoundOn)
			buttonClickSound.GetComponent<AudioSource>().Play();
		// Generic close handler that UI buttons can point at any panel.
		obj.SetActive (false);
	}

	private void HideAll()
	{
		PlayButton.SetActive (false);
		SettingButton.SetActive (false);
		aboutUsButton.SetActive (false);
	}

	private void ShowAll()
	{
		PlayButton.SetActive (true);
		SettingButton.SetActive (true);
        aboutUsButton.SetActive (true);

        // GetInt defaults to 0, so RemoveAds is shown unless a purchase stored 1.
        if (PlayerPrefs.GetInt ("removeAds") != 1)
        {
			RemoveAds.SetActive (true);
		}
	}

	private void LateUpdate()
	{
		// On Android the back key is reported as KeyCode.Escape; the current activity is passed to
		// the bridge's exit method.
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			Debug.Log("MainMenuScript 退出");
            
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"))
			{
				jc.CallStatic("exit", activity );	
			}
		}
	}

	public void PurchaseFailed (string id)
	{
		inAppSheet.SetActive(false);
	}

	public void OnApplicationFocus(bool hasFocus)
	{
		// Runs on both focus gain and focus loss, so returning from an external store or page
		// always closes the purchase sheet.
		inAppSheet.SetActive (false);
	}

	public void PurchaseCanceled (string id)
	{
		inAppSheet.SetActive(false);
	}

	public void MoreGameClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
		CustomAnalytics.logDesignEvent ("More Games Button clicked");
	}

	public void PrivacyPolicyClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		Application.OpenURL("http://studio.example/privacy/");
		CustomAnalytics.logDesignEvent ("Privacy Policy Button clicked");
	}





    // 去掉主界面多余按钮
    private void OnHideAllBtn() {

        Debug.Log("去掉主页面的版本，解锁所有按钮");
        // Each item is both deactivated and scaled to zero, so it stays invisible even if other
        // code reactivates it.
        inappDialogue_everything.transform.parent.Find("privacy").gameObject.SetActive(false);
        inappDialogue_everything.transform.parent.Find("privacy").localScale = Vector3.zero;

        inappDialogue_everything.transform.parent.Find("Unlockeverything").gameObject.SetActive(false);
        inappDialogue_everything.transform.parent.Find("Unlockeverything").localScale = Vector3.zero;

        Debug.Log("去掉设置页面rate，moregame按钮");
        SettingDialogue.transform.Find("Bg/RateUS").gameObject.SetActive(false);
        SettingDialogue.transform.Find("Bg/RateUS").localScale = Vector3.zero;

        SettingDialogue.transform.Find("Bg/moregames (1)").gameObject.SetActive(false);
        SettingDialogue.transform.Find("Bg/moregames (1)").localScale = Vector3.zero;

        //Music
        SettingDialogue.transform.Find("Bg/MusicOff").localScale = Vector3.zero;
        // MusicOff stays active but has zero scale, and MusicOn is deactivated, so neither music
        // icon shows in settings, even though Awake and musicFunction still switch their active
        // state.
        SettingDialogue.transform.Find("Bg/MusicOn").gameObject.SetActive(false);

        // The hidden button's own zero scale does not change its localPosition, so the new text
        // takes over that button's vertical slot in Bg.
        createQQTip(SettingDialogue.transform.Find("Bg"), SettingDialogue.transform.Find("Bg/moregames (1)").transform.localPosition);

        Debug.Log("去掉商店页面的多余按钮");
        RemoveAds.transform.parent.Find("UnlockAllLevels").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("UnlockAllLevels").localScale = Vector3.zero;

        RemoveAds.transform.parent.Find("UnlockAllBuses").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("UnlockAllBuses").localScale = Vector3.zero;

        RemoveAds.transform.parent.Find("cash750").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("cash750").localScale = Vector3.zero;

        RemoveAds.transform.parent.Find("cash1750").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("cash1750").localScale = Vector3.zero;

        RemoveAds.transform.parent.Find("cash5000").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("cash5000").localScale = Vector3.zero;

        RemoveAds.transform.parent.Find("Unlock every thing").gameObject.SetActive(false);
        RemoveAds.transform.parent.Find("Unlock every thing").localScale = Vector3.zero;

        // Three levels above RemoveAds is the store scroll view; disabling its ScrollRect stops
        // the reduced list from scrolling. The null check skips the step when that object has no
        // ScrollRect.
        if (RemoveAds.transform.parent.parent.parent.GetComponent<ScrollRect> () != null) {
            RemoveAds.transform.parent.parent.parent.GetComponent<ScrollRect>().enabled = false;
        }
        
    }

    // 气泡
    private void toastText(object str) {
        // Android toasts must be created on the UI thread, so the work is posted through
        // runOnUiThread; str is converted with ToString, so a null argument throws inside the
        // runnable.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", str.ToString());
            Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }

    // 遍历所有对象
    void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            ForeachAllComponent(parent.GetChild(i));
            OnShowChild(parent.GetChild(i));
        }
    }

    //领取金币
    private void addCash(string str) {

        // The str argument from the native callback is ignored. XP defaults to 0 and is increased
        // by 1000 each call, so for example 250 becomes 1250; the value is read back from
        // PlayerPrefs before it is displayed.
        int value = PlayerPrefs.GetInt("XP", 0);
        Debug.Log("没有加金币之前的值 = " + value);
        PlayerPrefs.SetInt("XP", value + 1000);
        int newValue = PlayerPrefs.GetInt("XP", 0);
        Debug.Log("加金币之后的值 = " + newValue);

        // TSS must be assigned, or the reward is saved but the label update throws before the
        // toast is shown.
        TSS.XPText.text = newValue.ToString();
        toastText("成功领取1000金币");
    }


    private IEnumerator bannerCallback(string str) {
        // Realtime waiting ignores Time.timeScale, so the banner returns after 30 seconds even
        // while the game is paused.
        yield return new WaitForSecondsRealtime(30);
        MyAdvertisementManager.OnShowBannerAds(true);
    }


    void OnFindParent(Transform child)
    {
        // Walks upward one parent at a time, logging each ancestor's components until it reaches
        // the root.
        if (child.transform.parent != null)
        {
            Debug.Log("find父对象是：" + child.transform.parent.name);
            ForeachAllComponent(child.transform.parent);
            OnFindParent(child.transform.parent);
        }
    }

    // 遍历对象身上挂的所有组件
    public void ForeachAllComponent(Transform obj)
    {
        // GetComponents(typeof(Component)) returns every component on the object, including its
        // Transform.
        Component[] components = obj.GetComponents(typeof(Component));
        for (int i = 0; i < components.Length; i++)
        {
            print(obj.name + "对象的组件是：" + components[i].GetType());
        }
    }

    // 遍历字体
    void OnShowText(Transform parent)
    {
        // The default GetComponentsInChildren overload skips inactive objects, so Text under
        // hidden panels is not logged.
        Text[] texts = parent.transform.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            Debug.Log("字体父对象的名字是：" + texts[i].transform.parent.name + "字体的名字是：" + texts[i].transform.name + "字体是" + texts[i].text);
        }
    }

    // 增加“客服QQ号”字体
    private void createQQTip(Transform parent, Vector3 pos)
    {
        GameObject obj = new GameObject();
        // Text requires a RectTransform, so adding it swaps in a RectTransform, which the
        // sizeDelta line below relies on.
        Text tex = obj.AddComponent<Text>();
        tex.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        // Setting parent keeps the world position, so local position, scale and rotation are reset
        // afterwards to place the text in Bg's space.
        obj.transform.parent = parent.transform;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 100);
        obj.transform.name = "Text"; //设置显示文本名称
        obj.GetComponent<Text>().text = "客服QQ：10000000"; //设置显示文本内容
        obj.GetComponent<Text>().color = Color.red; //设置文本颜色
        obj.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;//设置文本的对齐方式
        obj.GetComponent<Text>().fontSize = 30; //设置文本字号的大小
        // An x of 0 centres the text horizontally in the parent; only the y value of pos is used.
        obj.transform.localPosition = new Vector3(0, pos.y, 0); //设置文本的位置
        obj.transform.localScale = Vector3.one; //设置文本的局部缩放大小
        obj.transform.localRotation = Quaternion.identity; //设置文本的局部旋转
    }

}
