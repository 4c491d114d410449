/*
 * Runs one gameplay scene of a bus-driving game. Start reads saved preferences to choose a
 * numbered level or free mode, places the bus at that mode's spawn point, sets weather, sky and
 * lighting, and shows the saved control layout. While IsGameStarted is true and isGameComplete is
 * false, Update counts down the level clock and drains the fuel gauge. Running out of time opens a
 * rewarded-video offer, and an empty gauge opens a fail dialog. Button handlers pause, resume,
 * restart, go home or advance by toggling Time.timeScale, dialogs and the loading object, and by
 * writing PlayerPrefs keys that other scenes read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayScript : MonoBehaviour
{

	/// <summary>
	/// Static handle set in Awake so other scripts can reach this scene's instance; each Awake
	/// overwrites it with the newest instance.
	/// </summary>
	public static GameplayScript gsh;
	public GameObject DashBoard;

	public GameObject WatchVideoButton;

	/// <summary>
	/// Extra HUD objects that ShowControls turns on together and HideControls turns off;
	/// HidePauseDialog turns element 1 off again straight after ShowControls has turned it on.
	/// </summary>
	public GameObject[] remainingControls;
	public GameObject ObjectiveDialog;
	public GameObject pauseDialog;
	public GameObject LevelFailDialog;
	public GameObject FreeModeBusDrop;
	public GameObject LevelFailFuelDialog;
	public GameObject LevelCompleteDialog;
	public GameObject loading;

	/// <summary>
	/// Control layouts indexed by the saved SelectedControls value minus one, so they must cover
	/// every layout number that can be saved.
	/// </summary>
	public GameObject[] controls;

	public GameObject MainCamera;
	public Text objectiveText;

	public GameObject Arrow;

	//Free mode Stuff
	public GameObject[] SpawnPointsFreeMode;

	/// <summary>
	/// Set when the level ends in any way (completed, failed, out of fuel, out of time); while
	/// true, Update skips both the countdown and the empty-fuel check.
	/// </summary>
	public bool isGameComplete;
	/// <summary>
	/// Holds 1 or 2; ControlSelectedButtonClicked cycles it 1, 2, 1, and it indexes controlsArr as
	/// value minus one.
	/// </summary>
	int selectedControls;

	public GameObject[] controlsArr;
	public GameObject ControlsButton;
	public Sprite control1;
	public Sprite control2;

	//Map
	public GameObject Map;
	public GameObject playerdot;

	// Enabling Night and Day in game
	public Material currentMat;
	public Material fakeCarMat;
	public Material SkyBox;
	public Material nightSkyBox;
	public Material DaySkyBox;
	public GameObject Rain;
	public GameObject SnowFall;
	public Camera main_cam;
	public Camera animatedCam;
	public GameObject directionalLight;
	//TimeBar Stuff
	public GameObject TimeBar;
	public GameObject WatchVideoDialogue;
	public Text TimeText;
	public GameObject GasBar;
	public Image GasFiller;
	public Text GameOverText;

	/// <summary>
	/// Remaining seconds on the level clock: taken from levelTime in level mode, set to 200000 in
	/// free mode, and reset to 60 after a rewarded video.
	/// </summary>
	public float totalTime;
	public GameObject[] ArmyTroops;

	public GameObject[] logsToCarry;
	/// <summary>
	/// Per-level limits in seconds, indexed by level number minus one, like levels and SpownPoint;
	/// all three arrays must cover every playable level.
	/// </summary>
	public float[] levelTime;
	public GameObject[] levels;
	public GameObject[] SpownPoint;
	public GameObject BUS;

	/// <summary>
	/// Stays false until the objective is acknowledged or free mode starts, and ShowEvadeUI clears
	/// it again; the countdown runs only while it is true.
	/// </summary>
	public bool IsGameStarted;
	public GameObject PauseButton;

	public bool isTrailerAttached;

	public Image GearButton;
	public Sprite gearF;
	public Sprite gearR;

	int countToGameFail;

	public GameObject ReverseSound;
	public GameObject buttonClickSound;
	public GameObject GP;
	public GameObject Sound;
	public GameObject Music;

	//end screen sound
	public GameObject LevelCompelete;
	public GameObject LevelFail;

	//thunder storm object
	public GameObject ThunderStorm;

	public GameObject brakeSound;

    public int loadLevelNumber = 1;
	/// <summary>
	/// Subscribes to the rewarded-video completion event while enabled; OnDisable removes the same
	/// handler, so no handler is left attached to a disabled component.
	/// </summary>
	void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += HasWatchedVideo;
	}

	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= HasWatchedVideo;
		AdsUtility.hideBigBanner();
	}

	void Awake()
	{
		gsh = this;
	}

	// Use this for initialization
	void Start()
	{
		// Both preference reads default to 1, so with nothing saved the Sound object is switched
		// on.
		Debug.Log("into jm add GameplayScript Start Sound = " + PlayerPrefs.GetInt("Sound", 1));
		MainMenuScript.MMadbool = true;
		if (PlayerPrefs.GetInt("Sound", 1) == 0)         //如果音效为0（关闭）
		{
			Sound.SetActive(false); 
		}                
		else
		{
			Sound.SetActive(true);  //如果音效为1（开启）
		}

		countToGameFail = 0;

		zAxis = 0;
		isForward = true;

		Debug.Log("[@!] here is stub 切换界面 开始游戏");
		MyAdvertisementManager.OnShowInnerAds(5);

		Debug.Log("[@!] here is stub 开始游戏banner");
		// The banner call is wrapped so that a throwing ad call only logs an error and the rest of
		// Start still runs.
		try
        {
			MyAdvertisementManager.OnShowBannerAds(true);
		}
        catch (System.Exception)
        {
			Debug.LogError("[@!] ad stub not added");
        }
		Debug.Log("into jm add GameplayScript Start isMusicOn = " + PlayerPrefTags.isMusicOn);
		// With music off, the bus engine sound handler is disabled rather than muted; if the bus
		// has no such component, this only logs.
		if (!PlayerPrefTags.isMusicOn)
		{
			if (BUS.GetComponent<BusEngineSoundHandler>() != null)
			{
				BUS.GetComponent<BusEngineSoundHandler>().enabled = false;
			}
			else
				Debug.Log("GameplayScript is null");
		}

		if (!PlayerPrefTags.isSoundOn)
		{
			// With sounds off, the brake sound is silenced by volume alone; its AudioSource stays
			// enabled.
			brakeSound.GetComponent<AudioSource>().volume = 0;
		}


		isTrailerAttached = false;

		ThunderStorm.SetActive(false);
		IsGameStarted = false;
		// Defaults to layout 1 when nothing is saved; SetControls writes the value straight back.
		selectedControls = PlayerPrefs.GetInt("SelectedControls", 1);            //GetInt("SelectedControls", 1):1对应TouchPad(触屏按钮)
		SetControls();
		isGameComplete = false;

		Debug.Log("into jm add GameplayScript Start FreeMode = " + PlayerPrefs.GetInt("FreeMode", 0));
		if (PlayerPrefs.GetInt("FreeMode", 0) == 0)       //FreeMode默认为0(非自由模式)
		{

			// The level number is 1-based and picks index levelNumber - 1 in levels, levelTime and
			// SpownPoint; level 3, for example, uses element 2 of each. A saved value past the
			// array ends throws an index exception here.
			levelNumber = PlayerPrefs.GetInt("CurrentLevel", 1);            //GetInt("CurrentLevel",1)返回当前已保存的关卡数，初始化为1(即第一关)
			CustomAnalytics.logLevelStarted("Level Number", levelNumber.ToString());
			
			// Only the current level's object is activated; the others are left in whatever state
			// the scene holds them.
			for (int i = 0; i < levels.Length; i++)
			{
				if (i == (levelNumber - 1))
				{
					levels[i].SetActive(true);                              //激活当前关卡对应的levels物体
				}
			}

			totalTime = levelTime[levelNumber - 1];             //设置当前关卡限制时间
			BUS.transform.position = SpownPoint[levelNumber - 1].transform.position;    //设置当前关卡对应的公共汽车的出生位置
			BUS.transform.eulerAngles = SpownPoint[levelNumber - 1].transform.eulerAngles;//设置当前关卡对应的公共汽车的出生角度
			// Matches isForward = true set above; GearButtonClicked keeps this key in step with
			// the gear.
			PlayerPrefs.SetInt("IsForward", 1);

			// Weather comes from fixed lists of level numbers, checked by independent ifs in
			// order, so a level on two lists gets both. Level 7 first gets day sky with snow, then
			// the rain block switches Rain on. A level on no list keeps the scene's default sky
			// and lighting.
			if (levelNumber == 1 || levelNumber == 2 || levelNumber == 11 || levelNumber == 17 || levelNumber == 21)
			{
				PlayerPrefTags.isNightScene = false;
				Rain.SetActive(false);
				main_cam.GetComponent<Skybox>().material = DaySkyBox;
				animatedCam.GetComponent<Skybox>().material = DaySkyBox;
			}
			if (levelNumber == 4 || levelNumber == 7 || levelNumber == 12 || levelNumber == 19)
			{
				PlayerPrefTags.isNightScene = false;
				Rain.SetActive(false);
				main_cam.GetComponent<Skybox>().material = DaySkyBox;
				animatedCam.GetComponent<Skybox>().material = DaySkyBox;
				SnowFall.SetActive(true);
			}

			// Night levels switch off the directional light and use a fixed ambient colour
			// instead.
			if (levelNumber == 3 || levelNumber == 6 || levelNumber == 8 || levelNumber == 14 || levelNumber == 22)
			{
				main_cam.GetComponent<Skybox>().material = nightSkyBox;
				animatedCam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags.isNightScene = true;
				Rain.SetActive(false);
				directionalLight.SetActive(false);
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
			}
			if (levelNumber == 7 || levelNumber == 9 || levelNumber == 13 || levelNumber == 16)
			{
				Rain.SetActive(true);
				main_cam.GetComponent<Skybox>().material = DaySkyBox;
				animatedCam.GetComponent<Skybox>().material = DaySkyBox;
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
			}
			if (levelNumber == 10 || levelNumber == 15 || levelNumber == 18 || levelNumber == 20)
			{
				Rain.SetActive(true);
				main_cam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags.isNightScene = true;
				animatedCam.GetComponent<Skybox>().material = nightSkyBox;
				directionalLight.SetActive(false);
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
				ThunderStorm.SetActive(true);
			}

			// Level mode starts the clock at once by running the objective dialog's OK handler,
			// which also shows the controls.
			okButtonClicked();
			

		}
		else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)//如果开启自由模式则自动执行FreeMode()
		{
			// Weather codes match the buttons below: 0 Sunny, 1 RainyDay, 2 Night, 3 RainyNight;
			// rainy night also starts the thunderstorm.
			if (PlayerPrefs.GetInt("Weather", 0) == 0)//weather sunny
			{
				PlayerPrefTags.isNightScene = false;

				Rain.SetActive(false);
				main_cam.GetComponent<Skybox>().material = DaySkyBox;
				animatedCam.GetComponent<Skybox>().material = DaySkyBox;
			}
			if (PlayerPrefs.GetInt("Weather", 0) == 2)
			{
				main_cam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags.isNightScene = true;
				Rain.SetActive(false);
				animatedCam.GetComponent<Skybox>().material = nightSkyBox;
				directionalLight.SetActive(false);
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
			}
			if (PlayerPrefs.GetInt("Weather", 0) == 1)
			{
				Rain.SetActive(true);
				main_cam.GetComponent<Skybox>().material = DaySkyBox;
				animatedCam.GetComponent<Skybox>().material = DaySkyBox;
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
			}
			if (PlayerPrefs.GetInt("Weather", 0) == 3)
			{
				Rain.SetActive(true);
				main_cam.GetComponent<Skybox>().material = nightSkyBox;
				PlayerPrefTags.isNightScene = true;
				animatedCam.GetComponent<Skybox>().material = nightSkyBox;
				directionalLight.SetActive(false);
				RenderSettings.ambientLight = new Color(0.36862746f, 0.42745098f, 0.654902f);
				ThunderStorm.SetActive(true);
			}

			FreeMode();

		}
	}

	/// <summary>
	/// Sets a 200000-second clock (over 55 hours), so the countdown in practice never ends in free
	/// mode. The spawn point is random; the int overload of Random.Range excludes its upper bound,
	/// so any index from 0 to Length - 1 can be chosen.
	/// </summary>
	public void FreeMode()
	{
		totalTime = 200000f;
		IsGameStarted = true;

	

		PlayerPrefs.SetInt("IsForward", 1);
		int spawnIndex = Random.Range(0, SpawnPointsFreeMode.Length);
		BUS.transform.position = SpawnPointsFreeMode[spawnIndex].transform.position;
		BUS.transform.eulerAngles = SpawnPointsFreeMode[spawnIndex].transform.eulerAngles;
		ShowControls();
		Arrow.SetActive(false);
	}



	/// <summary>
	/// Saves and applies the layout. Layout 1 gives the toggle button the control2 sprite and turns
	/// steering off; layout 2 does the reverse. Any other value activates its controlsArr entry but
	/// leaves the sprite and steering alone.
	/// </summary>
	private void SetControls()       
	{
		PlayerPrefs.SetInt("SelectedControls", selectedControls);                                   //保存用户设置好的操作界面(control)

		controlsArr[selectedControls - 1].SetActive(true);
		if (selectedControls == 1)
		{
			ControlsButton.GetComponent<Image>().sprite = control2;
			BUS.GetComponent<EVP.VehicleStandardInput>().steering = false;	//此处保存界面1对应steering为false(后续相关代码见EVP.VehicleStandardInput和EVP.VehicleParent)
		}               
		else if (selectedControls == 2)
		{
			ControlsButton.GetComponent<Image>().sprite = control1;
			BUS.GetComponent<EVP.VehicleStandardInput>().steering = true;	//此处保存界面2对应steering为true(后续相关代码见EVP.VehicleStandardInput和EVP.VehicleParent)
		}
	}

    
	/// <summary>
	/// Does nothing while the loading object is visible. Setting timeScale to 0 freezes deltaTime
	/// but Update still runs, so this is reached every frame while the clock stays below zero.
	/// </summary>
	void WatchvideoOnTimeOver()
	{
		if (loading.activeSelf) return;
		WatchVideoDialogue.SetActive(true);
		Time.timeScale = 0f;
	}


	public void watchvideoClicked()
	{
        WatchVideoDialogue.SetActive(false);

        // If no completion event arrives, the next Update finds the clock still below zero and
        // shows the offer again.
        AdsUtility.showRewardedVideo(this);
	}

	void HasWatchedVideo()
	{
		// The reward makes the clock positive again, so Update returns to counting down instead of
		// showing the offer.
		totalTime = 60f;
		Time.timeScale = 1f;
		WatchVideoDialogue.SetActive(false);

	}

	public void NoWatchVideoClicked()
	{
        Debug.Log("GameplayScript NoWatchVideoClicked");
		Time.timeScale = 1f;
		WatchVideoDialogue.SetActive(false);
		// Time must run again before TimeOver, which also sets timeScale to 1 and hides the same
		// dialog.
		TimeOver();
	}

	float zAxis;

	int levelNumber;
    bool isForward;

	void Update()
	{

		if (!isGameComplete && IsGameStarted)
		{
			if (totalTime >= 0)
			{
				totalTime = totalTime - Time.deltaTime;
				TimeText.text = ToMinuteSeconds(totalTime);
				// The fuel drains by 0.002 per second of game time, so a full gauge (1.0) empties
				// after 500 seconds unless it is refilled. Free mode hides the gauge and does not drain it.
				if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
					GasFiller.fillAmount = GasFiller.fillAmount - (0.002f * Time.deltaTime);
			}
			else
			{
				// Once the countdown goes below zero this offers the rewarded video with time
				// stopped, until the player watches it or says no.
				WatchvideoOnTimeOver();
			}
		}

		// Reacts only when the gauge is exactly 0. Unity's Image clamps fillAmount to 0..1, so
		// draining past empty lands on 0. ShowRanOutFuelDialog sets isGameComplete, so this fires
		// once per level.
		if (!isGameComplete && GasFiller.fillAmount == 0)
		{
			Debug.Log("fuel khatam");
			ShowRanOutFuelDialog();
		}





		// The local z angle is read in the 0..360 range. Values between 50 and 290 mean the bus is
		// rolled more than 50 degrees one way or more than 70 (360 - 290) the other.
		zAxis = BUS.transform.localEulerAngles.z;

		if (zAxis > 50 && zAxis < 290)
		{
			countToGameFail++;

			// The counter counts frames spent tilted and wraps back to 0 on the 150th.
			if (countToGameFail == 150)
			{
				countToGameFail = 0;
			}
		}
	}

	public void okButtonClicked()
	{
        Debug.Log("into jm add GameplayScript okButtonClicked");
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		HideObjectiveDialog();
		IsGameStarted = true;
	}

	/// <summary>
	/// Freezes the bus rigidbody and sets timeScale close to zero rather than to zero;
	/// resumeButtonClicked undoes both.
	/// </summary>
	public void pauseButtonClicked()
	{
		Debug.Log("jm 点击暂停pauseButtonClicked");
        MyAdvertisementManager.OnShowInnerAds(10);
		BUS.GetComponent<EVP.RigidbodyPause>().pause = true;
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
        CustomAnalytics.logDesignEvent("Pause Button Clicked");
        AdsUtility.showAd(false);
		Time.timeScale = 0.00001f;
		ShowPauseDialog();
		
		Debug.Log("[@!] here is stub 页面banner广告");
	
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	/// <summary>
	/// Resets timeScale before leaving so the menu does not inherit a paused clock, then loads
	/// MainMenu at once instead of going through the loading object.
	/// </summary>
	public void NextButtonClicked()
	{
		Debug.Log("into jm add GameplayScript NextButtonClicked");
		Debug.Log("[@!] here is stub 切换界面 游戏成功下一关");
		MyAdvertisementManager.OnShowInnerAds(5);

		isGameComplete = false;
		Time.timeScale = 1;
		PlayerPrefs.SetInt("LevelSelection", 1);//跳回关卡界面
		MainMenuScript.MMadbool = false;
		Application.LoadLevel("MainMenu");

        
		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	/// <summary>
	/// Reloads the current scene through the NextScene key and the loading object rather than a
	/// direct load call. It resets timeScale because it can be reached from a paused or failed
	/// state.
	/// </summary>
	public void restartButtonClicked()
	{
		Debug.Log("into jm add GameplayScript restartButtonClicked重试");
		Debug.Log("[@!] here is stub 切换界面 游戏失败界面重试按钮");
		MyAdvertisementManager.OnShowInnerAds(5);
		DropPassenger.startRunning = false;
		isGameComplete = false;
		Time.timeScale = 1;
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		CustomAnalytics.logDesignEvent("Restart Button clicked");
		PlayerPrefs.SetString("NextScene", SceneManager.GetActiveScene().name);
		loading.SetActive(true);

		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	void StartFromCheckPoint()
	{
	}

	/// <summary>
	/// Each weather button stores the code that Start reads in free mode, then restarts the scene
	/// so the new weather takes effect.
	/// </summary>
	public void Sunny()
	{
		CustomAnalytics.logDesignEvent("Sunny Weather");
		PlayerPrefs.SetInt("Weather", 0);
		restartButtonClicked();
	}

	public void RainyDay()
	{
		CustomAnalytics.logDesignEvent("Rainy Day ");
		PlayerPrefs.SetInt("Weather", 1);
		restartButtonClicked();
	}

	public void Night()
	{
		CustomAnalytics.logDesignEvent("Night Scene");
		PlayerPrefs.SetInt("Weather", 2);
		restartButtonClicked();
	}

	public void RainyNight()
	{
		CustomAnalytics.logDesignEvent("Rainy Night ");
		PlayerPrefs.SetInt("Weather", 3);
		restartButtonClicked();
	}

	/// <summary>
	/// Remembers that rain was on so SnowFallStop can restore it. isRaining is never cleared here,
	/// so once set, every later stop turns rain back on.
	/// </summary>
	public void SnowFallStart()
	{
		SnowFall.SetActive(true);
		if (Rain.activeSelf == true)
		{
			isRaining = true;
			Rain.SetActive(false);
		}

	}
	public void SnowFallStop()
	{
		SnowFall.SetActive(false);
		if (isRaining == true)
		{
			Rain.SetActive(true);
		}
	}

	bool isRaining;

	public void resumeButtonClicked()
	{
		Debug.Log("into jm add GameplayScript resumeButtonClicked继续");

        Debug.Log("[@!] here is stub 切换界面 游戏成功继续按钮");
		MyAdvertisementManager.OnShowInnerAds(5);

		BUS.GetComponent<EVP.RigidbodyPause>().pause = false;
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		Time.timeScale = 1;
		HidePauseDialog();
		
		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	/// <summary>
	/// Clears CheckPointStatus and sends the loading object to MainMenu through the NextScene key,
	/// with timeScale restored first.
	/// </summary>
	public void homeButtonClicked()
	{
		Debug.Log("jm GameplayScript homeButtonClicked 返回");

		Debug.Log("[@!] here is stub 切换界面 游戏结束返回按钮");
		MyAdvertisementManager.OnShowInnerAds(5);
		PlayerPrefs.SetInt("CheckPointStatus", 0);

		DropPassenger.startRunning = false;
		isGameComplete = false;
		Time.timeScale = 1;
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		CustomAnalytics.logDesignEvent("Back to main  menu");
		PlayerPrefs.SetString("NextScene", "MainMenu");
		loading.SetActive(true);

		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	public void ShowObjectiveDialog()
	{
		HideControls();
		ObjectiveDialog.SetActive(true);
	}

	public void HideObjectiveDialog()
	{
		ShowControls();
		ObjectiveDialog.SetActive(false);
	}

	/// <summary>
	/// Shows the controls alongside the pause dialog, so the HUD stays visible behind it.
	/// </summary>
	public void ShowPauseDialog()
	{
		Debug.Log("jm ShowPauseDialog");
		ShowControls();
		pauseDialog.SetActive(true);

	}

	public void HidePauseDialog()
	{
		ShowControls();
		pauseDialog.SetActive(false);

		remainingControls[1].SetActive(false);//Going in map UI .
	}

	/// <summary>
	/// Marks the level as ended so Update stops, then silences engine sounds if an AllEngineSounds
	/// exists. Fail music plays, and setVolume mutes it one second later. In free mode the bus-drop
	/// object appears instead of the fail dialog, and the dashboard stays on.
	/// </summary>
	public void ShowGameOverDialog()
	{
		Debug.Log("into jm add GameplayScript ShowGameOverDialog");
		Debug.Log("[@!] here is stub 5. 游戏失败弹出原生广告vivo");
		MyAdvertisementManager.OnShowInnerAds(10);




		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);

		isGameComplete = true;
		if (FindObjectOfType<AllEngineSounds>() != null)
		{
			FindObjectOfType<AllEngineSounds>().DisableAllSounds();
		}
		else
			Debug.Log("jm GameplayScript ShowGameOverDialog is null ");
		
		//end screen sound
		if (PlayerPrefTags.isMusicOn)
		{
			LevelFail.GetComponent<AudioSource>().Play();
			Invoke("setVolume", 1);
		}
        
		Debug.Log("Showing  Fail AD");
		HideControls();                                     //撞车后加载HideControls()方法
		CustomAnalytics.logLevelFailed("Level Number", levelNumber.ToString());
        AdsUtility.showAd(false);
        AdsUtility.showBigBanner(BigBannerPosition.Right);
		if (PlayerPrefs.GetInt("FreeMode", 0) == 0)         //普通模式的游戏失败
		{
			LevelFailDialog.SetActive(true);            
			DashBoard.SetActive(false);

		}
		else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)    //自由模式的游戏失败
		{
			FreeModeBusDrop.SetActive(true);
		}
	}

	/// <summary>
	/// Same ending as ShowGameOverDialog but with the fuel dialog, which appears in both modes;
	/// only level mode also hides the dashboard.
	/// </summary>
	public void ShowRanOutFuelDialog()
	{
		Debug.Log("into jm add GameplayScript ShowRanOutFuelDialog");
		isGameComplete = true;
		FindObjectOfType<AllEngineSounds>().DisableAllSounds();
		//end screen sound
		if (PlayerPrefTags.isMusicOn)
		{
			LevelFail.GetComponent<AudioSource>().Play();
			Invoke("setVolume", 1);
		}
		
		Debug.Log("Showing  Fail AD");
		HideControls();
		CustomAnalytics.logDesignEvent("ran out of fuel");
		CustomAnalytics.logLevelFailed("Level Number", levelNumber.ToString());
		AdsUtility.showAd(false);
		if (PlayerPrefs.GetInt("FreeMode", 0) == 0)
		{
			LevelFailFuelDialog.SetActive(true);
			DashBoard.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("FreeMode", 0) == 1)
		{
			LevelFailFuelDialog.SetActive(true);
		}
	}

	/// <summary>
	/// Only lowers the volume; the clip keeps playing, silently.
	/// </summary>
	void setVolume()
	{
		LevelFail.GetComponent<AudioSource>().volume = 0;
	}

	public void ShowLevelCompleteDialog()
	{
		HideControls();
		LevelCompleteDialog.SetActive(true);

		Debug.Log("[@!] here is stub 4. 游戏结束成功通关后弹出原生广告vivo");
		MyAdvertisementManager.OnShowInnerAds(10);

		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);
	}

	/// <summary>
	/// Shows the saved layout from the controls array, plus timer and gas bars in level mode only.
	/// </summary>
	public void ShowControls()
	{
		if(PlayerPrefs.GetInt("FreeMode",0) == 0)                           //未开启自由模式时
        {
			TimeBar.SetActive(true);
			GasBar.SetActive(true);
        }
		else if(PlayerPrefs.GetInt("FreeMode",0) == 1)                  //开启自由模式，隐藏倒数和油量
        {
			TimeBar.SetActive(false);
			GasBar.SetActive(false);
		}
		int sel = PlayerPrefs.GetInt("SelectedControls", 1);
		controls[sel - 1].SetActive(true);

		foreach (GameObject o in remainingControls)
		{
			o.SetActive(true);                                              //control界面的所有物体均被激活           
		}
	}

	/// <summary>
	/// Also hides the gear button, which ShowControls does not turn back on.
	/// </summary>
	public void HideControls()
	{
		GearButton.gameObject.SetActive(false);

		TimeBar.SetActive(false);
		GasBar.SetActive(false);

		foreach (GameObject o in controls)
		{
			o.SetActive(false);
		}

		foreach (GameObject o in remainingControls)
		{
			o.SetActive(false);
		}
	}
	/// <summary>
	/// Stops the countdown by clearing IsGameStarted and hides the timer, gas bar and pause button.
	/// </summary>
	public void ShowEvadeUI()
	{
		TimeBar.SetActive(false);
		GasBar.SetActive(false);
		IsGameStarted = false;
		PauseButton.SetActive(false);
	}

	public void HideEvadeUI()
	{
	}

	void StartEvading()
	{
		isGameComplete = true;
		HideControls();
	}

	/// <summary>
	/// Awards xpEachLevel[currentLvl - 1] and unlocks the next level only if the finished level is
	/// the highest unlocked. Finishing level 5 with TotalLevelsUnlocked at 5 stores 6; replaying
	/// level 3 leaves it at 5. The bus is made kinematic so physics forces no longer move it behind
	/// the dialog.
	/// </summary>
	public void GameComplete()
	{
		isGameComplete = true;
		int currentLvl = PlayerPrefs.GetInt("CurrentLevel", 1);
		levelCopmText.text = "恭喜你，获得了  " + xpEachLevel[currentLvl - 1] + " 奖励";
		int xp = PlayerPrefs.GetInt("XP", 0);
		xp = xp + xpEachLevel[currentLvl - 1];
		PlayerPrefs.SetInt("XP", xp);                                               //每次通关后保存玩家经验值

		int totalLvlCompleted = PlayerPrefs.GetInt("TotalLevelsUnlocked", 1);
		if (currentLvl == totalLvlCompleted)
		{
			totalLvlCompleted = totalLvlCompleted + 1;
			PlayerPrefs.SetInt("TotalLevelsUnlocked", totalLvlCompleted);
		}

		CustomAnalytics.logLevelCompleted("Level Number", PlayerPrefs.GetInt("CurrentLevel", 1).ToString());
		BUS.GetComponent<Rigidbody>().isKinematic = true;
		//end screen sound
		if (PlayerPrefTags.isMusicOn)
		{
			LevelCompelete.GetComponent<AudioSource>().Play();
		}
		ShowLevelCompleteDialog();
	}

	public void ShowGameCompleteAd()
	{
		AdsUtility.showAd(false);
	}

	public void ShowGameGameOverAd()
	{
        AdsUtility.showAd(false);
	}

	/// <summary>
	/// Coroutine that waits the given seconds of scaled time, then shows an ad and the big banner.
	/// </summary>
	IEnumerator showAd_delay(float sec)
	{
		yield return new WaitForSeconds(sec);

		AdsUtility.showAd(false);
        AdsUtility.showBigBanner(BigBannerPosition.Right);
    }

	public void GameOver()
	{

		isGameComplete = true;
		ShowGameOverDialog();

	}

	/// <summary>
	/// Restores normal time, because the video offer froze it, then ends through GameOver. The fail
	/// text is written after the dialog is shown.
	/// </summary>
	public void TimeOver()
	{
		Debug.Log("into jm GameplayScript TimeOver");
		
		Time.timeScale = 1;
		WatchVideoDialogue.SetActive(false);

		//end screen sound
		if (PlayerPrefTags.isMusicOn)
		{
			LevelFail.GetComponent<AudioSource>().Play();
		}

		isGameComplete = true;
		GameOver();
		GameOverText.text = "你没有再指定时间完成任务，时间结束!";
	}

	/// <summary>
	/// Deactivates the old layout before switching, so only one controlsArr entry stays active; 2
	/// wraps back to 1.
	/// </summary>
	public void ControlSelectedButtonClicked()
	{
		if (PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		controlsArr[selectedControls - 1].SetActive(false);
		selectedControls = selectedControls + 1;
		if (selectedControls == 3)
		{
			selectedControls = 1;
		}
		SetControls();                                  //此处改变界面时也保存PlayerPrefs.SetInt("SelectedControls", selectedControls);                    
	}

    public int[] xpEachLevel;
    public Text levelCopmText;

	public void HideTimeBar()
	{
		TimeBar.SetActive(false);
		GasBar.SetActive(false);
	}

	/// <summary>
	/// Splits seconds into whole minutes and remaining seconds, padding single-digit seconds: 125.7
	/// gives "2 : 05". The casts truncate toward zero, so -0.5 gives min 0 and sec 0, shown as "0 :
	/// 00".
	/// </summary>
	string ToMinuteSeconds(float time)
	{

		int min = (int)(time / 60);
		int sec = (int)(time % 60);

		if (sec >= 10)
		{
			return "" + min + " : " + sec;
		}
		else
		{
			return "" + min + " : 0" + sec;
		}
	}

	/// <summary>
	/// Toggles the gear by setting the input factor to -1 or 1, keeping isForward and the IsForward
	/// key in step. The reverse sound plays only with sounds on, but is stopped whenever the gear
	/// returns to forward.
	/// </summary>
	public void GearButtonClicked()
	{
		if (isForward == true)
		{
			if (PlayerPrefTags.isSoundOn)
			{
				ReverseSound.GetComponent<AudioSource>().Play();
			}
			BUS.GetComponent<EVP.VehicleStandardInput>()._factor = -1;
			isForward = false;
			GearButton.sprite = gearR;
			PlayerPrefs.SetInt("IsForward", 0);
		}
		else
		{
			BUS.GetComponent<EVP.VehicleStandardInput>()._factor = 1;
			ReverseSound.GetComponent<AudioSource>().Stop();
			isForward = true;
			GearButton.sprite = gearF;
			PlayerPrefs.SetInt("IsForward", 1);
		}
	}

	/// <summary>
	/// Logs every descendant depth-first by recursing into each child before moving on to the next.
	/// </summary>
	void OnShowChild(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Debug.Log("GameplayScript父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}

	/// <summary>
	/// Scales the fail dialog's parent to zero and deactivates it, which hides everything under
	/// that parent.
	/// </summary>
	void OnHideAllBtn()
    {
		Debug.Log("去掉车辆选择页面，解锁所有按钮");
		LevelFailDialog.transform.parent.localScale = Vector3.zero;
		LevelFailDialog.transform.parent.gameObject.SetActive(false);
	}
	/// <summary>
	/// Waits 30 real-time seconds, which timeScale does not affect, so the wait also runs out while
	/// paused; then shows the banner.
	/// </summary>
	IEnumerator bannerCallback(string str)
	{
		yield return new WaitForSecondsRealtime(30);
		MyAdvertisementManager.OnShowBannerAds(true);
	}
}
