/*
 * Runs the bus selection screen. The player slides a row of buses left and right, sees each bus's
 * stats and lock state, and buys locked buses with coins stored under the "XP" preference. Coin
 * packs and unlocks are bought through in-app purchases. Unlock state lives in PlayerPrefs as
 * "Bus"+number flags, and the current choice is kept in "Selected Bus". The selected bus number
 * drives the tween offset, the Stats and cost indices and the arrow visibility, so these must
 * change together. Purchase results arrive in PurchaseSuccessful, which grants coins or unlocks
 * depending on which SKU index matched.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures.TransformGestures;
using Stores;

public class TaxiSelectionScript : MonoBehaviour,IGSSInAppPurchases,RewardedVideoListenrer 
{
	/// <summary>
	/// Parent of the bus models, which sit 25 units apart on x; its child count is taken as the
	/// number of buses when everything is unlocked.
	/// </summary>
	public GameObject buses;

	public GameObject rightButton;// Arrow
	public GameObject leftButton;// Arrow

	public GameObject loading;

	int currentLevel;
	int totalLevelsUnlocked;
	int selectedlevel;

	public GameObject unlockAllButton;
	public GameObject lockedImg;//Locked

	public GameObject notEnoughcashDialogue;
	public Text XPText;
	public Text costText;

	/// <summary>
	/// Coin price per bus, indexed by bus number minus one; it needs an entry for every bus the
	/// arrows can reach.
	/// </summary>
	public int[] cost;

	public GameObject VideoButton;

	public GameObject buttonClickSound;

	public GameObject MM;// MainMenuScript

	public AudioSource slidersound;

	/// <summary>
	/// True while a slide tween runs; arrow clicks are ignored until the tween's oncomplete calls
	/// updateBusMovingFlag.
	/// </summary>
	bool isMovingBus = false;

	/// <summary>
	/// 1-based bus number; the arrows are hidden at 1 and 6.
	/// </summary>
	int selectedBusNum=1;

	/// <summary>
	/// One stats panel per bus, indexed by bus number minus one; only the selected one is shown.
	/// </summary>
	public GameObject[] Stats;

	public GameObject SelectButton;

	public GameObject inAppSheet;

	public GameObject store;//Store Blocker

	public LevelSelectionScript LSS;
	public MainMenuScript MMS;
	public oneScene oneSceneHandler;

	//store
	public GameObject Button_750;
	public GameObject Button_1750;
	public GameObject Button_5000;
	public GameObject Button_unlockeverything;
	public GameObject Button_unlockebusses;
	public GameObject Button_removeAds;
	public GameObject Button_unlockelevels;


	public Transform camera;

	void Awake(){

		// Bus 1 is written as unlocked every time, so a fresh install has a bus to select.
		PlayerPrefs.SetInt("Bus1",1);

		selectedBusNum = PlayerPrefs.GetInt("Selected Bus",1);

		HideStats();


		Stats[selectedBusNum-1].SetActive(true);

		// 刚开始，隐藏已到尽头一侧的箭头按钮
		if(selectedBusNum==6)
		{
			rightButton.GetComponent<Image>().enabled=false;
		}
		else if(selectedBusNum==1){
			leftButton.GetComponent<Image>().enabled=false;
		}
			

		// The unlock-all offer and lock image are hidden only when buses 2 and 3 are both
		// unlocked; other buses are not checked here.
		if ( PlayerPrefs.GetInt("Bus3",0)==1 && PlayerPrefs.GetInt("Bus2",0)==1 )//Unlock all watcher
		{
			unlockAllButton.SetActive(false);
			lockedImg.SetActive(false);
		}

		if(PlayerPrefTags.isMusicOn)
		{
			MM.GetComponent<AudioSource>().Play();
			MM.GetComponent<AudioSource>().loop=true;
		}

	}

	public void HideStats(){
		for(int i=0;i<Stats.Length;i++)
		{
			Stats[i].SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {

		CustomAnalytics.logDesignEvent("Taxi Selection");

		currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		totalLevelsUnlocked = PlayerPrefs.GetInt("TotalLevelsUnlocked",1);
		selectedlevel=totalLevelsUnlocked-1;
	
		int xp = PlayerPrefs.GetInt("XP",0);
		// "n0" adds group separators, e.g. 12500 shows as 12,500 in an English culture.
		XPText.text=xp.ToString("n0");

		Debug.Log("kd TaxiSelectionScript Start xpText = " + XPText.text);

		ShowSelectedBus();
	}

	void PurchaseFail()
	{
		inAppSheet.SetActive(false);
	}

	
	// Update is called once per frame
	void Update () {
		
	}

	public void RewardedVideoComplete(){
		EarnReward ();
	}

	/// <summary>
	/// Adds 150 coins per completed rewarded video, e.g. 1000 becomes 1150, then refreshes the
	/// label from the stored value.
	/// </summary>
	void EarnReward(){

		PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+150);
		XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");
	}

	public void VideoButtonClicked(){
	 
		AdsUtility.showRewardedVideo(this);
	}

	public void incentivizeUsers(){

	}

	public void SelectButtonClicked(){

		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		// Only when the check passes is the loading object shown and "GamePlay" stored as the next
		// scene.
		if(selectedlevel+1<= totalLevelsUnlocked)
		{
			loading.SetActive(true);
			PlayerPrefs.SetString("NextScene","GamePlay");
		}
	}

	public void BackButtonClicked(){

		AdsUtility.showAd(false);

		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		Application.LoadLevel("MainMenu");	
	}

	void ShowSelectedBus()
	{
		// Slides from the starting position to the saved bus, e.g. bus 3 moves the row by -50 on
		// x.
		iTween.MoveBy(buses,iTween.Hash("x",-25*(selectedBusNum-1),"time",1f,"oncomplete","updateBusMovingFlag","oncompletetarget",gameObject));			
		CheckForUnlock();
	}

	public void LeftNavButton_OnClick()
	{
		Debug.Log("kd LeftNavButton_OnClick");
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		// The click sound above plays even when the click is then dropped because a tween is still
		// running.
		if(isMovingBus)
		{
			return;
		}
		isMovingBus=true;

		// Moving the row right by 25 brings the previous bus into view, and the number drops to
		// match, e.g. 4 becomes 3.
		iTween.MoveBy(buses,iTween.Hash("x",+25,"time",1f,"oncomplete","updateBusMovingFlag","oncompletetarget",gameObject));			
		selectedBusNum--;

		if(selectedBusNum==1)
		{
			leftButton.GetComponent<Image>().enabled=false;
		}
		// Reaching 5 means the player has left bus 6, so the right arrow is shown again.
		if(selectedBusNum ==5)
		{
			rightButton.GetComponent<Image>().enabled=true;
		}

		if (PlayerPrefTags.isSoundOn) {
			slidersound.Play ();
		}
		CheckForUnlock();

	}

	public void RightNavButton_OnClick()
	{
		Debug.Log("kd RightNavButton_OnClick");
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		if(isMovingBus)
		{
			return;
		}
		isMovingBus=true;

		// Moving the row left by 25 brings the next bus into view.
		iTween.MoveBy(buses,iTween.Hash("x",-25,"time",1f,"oncomplete","updateBusMovingFlag","oncompletetarget",gameObject));			
		selectedBusNum++;

		if(selectedBusNum==6)
		{
			rightButton.GetComponent<Image>().enabled=false;
		}
		// Reaching 2 means the player has left bus 1, so the left arrow returns.
		if(selectedBusNum ==2)
		{
			leftButton.GetComponent<Image>().enabled=true;
		}
		if (PlayerPrefTags.isSoundOn) {
			slidersound.Play ();
		}
		CheckForUnlock();
	}
	/// <summary>
	/// Called by iTween when a slide finishes, through the oncomplete settings that target this
	/// object.
	/// </summary>
	void updateBusMovingFlag(){
		isMovingBus = false;
	}

	/// <summary>
	/// Refreshes the stats, lock image, Select button and price for the current bus. Browsing saves
	/// only an unlocked bus as the choice, so a locked bus never becomes "Selected Bus" here.
	/// </summary>
	void CheckForUnlock(){
		HideStats();

		Stats[selectedBusNum-1].SetActive(true);

		if(PlayerPrefs.GetInt("Bus"+selectedBusNum,0)==0)
		{
			lockedImg.SetActive(true);
			SelectButton.SetActive(false);

			costText.text = cost[selectedBusNum-1].ToString("n0");
		}
		else
		{
			lockedImg.SetActive(false);
			SelectButton.SetActive(true);
			costText.text=string.Empty;

			PlayerPrefs.SetInt("Selected Bus",selectedBusNum);
		}
	}

	public void BuyButtonClicked()
	{
		int xpNum = PlayerPrefs.GetInt("XP",0);

		// Example: with 3000 coins and a cost of 2500, 500 coins remain and the bus is unlocked
		// and saved as the selection; with 2000 coins nothing changes and the toast shows.
		if(xpNum>=cost[selectedBusNum-1])
		{
			xpNum-=cost[selectedBusNum-1];

			PlayerPrefs.SetInt("XP",xpNum);
			XPText.text = xpNum.ToString();

			lockedImg.SetActive(false);

			SelectButton.SetActive(true);
		
			PlayerPrefs.SetInt("Bus"+selectedBusNum,1);
		
			PlayerPrefs.SetInt("Selected Bus",selectedBusNum);

			CustomAnalytics.logDesignEvent("Bus purchased"+selectedBusNum);
		}
		else
		{
			// NotEnoughCash ends with yield break, so it runs to completion within this call.
			StartCoroutine(NotEnoughCash());
		}
	}


	IEnumerator NotEnoughCash()
	{
		lockedImg.SetActive(true);
		notEnoughcashDialogue.SetActive(false);
		toastText("金币不足");
		yield break;
	}

	public void PurchaseSuccessful(string Id){

		Debug.Log("kd  TaxiSelectionScript PurchaseSuccessful id = " + Id);
		// Each SKU check is separate, and the sheet is hidden after all of them, so an Id that
		// matches none only closes the sheet.
		if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[1].ID))//unlock all buses
		{
			// Bus numbers run from 1 to the child count of buses, matching the "Bus"+number keys.
			for(int i=1;i<=buses.transform.childCount;i++)
			{
				PlayerPrefs.SetInt("Bus"+i,1);
			}	
			unlockAllButton.GetComponent<Button>().interactable=false;
			lockedImg.SetActive(false);
			Button_unlockebusses.GetComponent<Button>().interactable=false;
			SelectButton.SetActive(true);
		
			PlayerPrefs.SetInt("Selected Bus",selectedBusNum);

			// Records that the bus offer has been used, and the bus offer dialogue is hidden right
			// away.
			PlayerPrefs.SetInt("unlockBusDialogue",1);
			oneSceneHandler.inappDialogue_Buses.SetActive(false);

			CustomAnalytics.logDesignEvent("All Buses unlocked");
		}

		if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))//Add coins 750
		{
			PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+750);
			XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");
			// Each coin pack button is disabled after one purchase on this screen.
			Button_750.GetComponent<Button>().interactable=false;

			CustomAnalytics.logDesignEvent("750 coins purchased");
		}
		if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[4].ID))//Add coins 1750
		{
			PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+1750);
			XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");
			Button_1750.GetComponent<Button>().interactable=false;
			CustomAnalytics.logDesignEvent("1750 coins purchased");
		}
		if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[5].ID))//Add coins 5000
		{
			PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+5000);
			XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");
			Button_5000.GetComponent<Button>().interactable=false;
			CustomAnalytics.logDesignEvent("5000 coins purchased");
		}
		if(Id.Equals(PELDERIXInAppPurchases.instance.SKUS[6].ID))//unlock everything
		{
			for(int i=1;i<=buses.transform.childCount;i++)
			{
				PlayerPrefs.SetInt("Bus"+i,1);
			}	
			unlockAllButton.GetComponent<Button>().interactable=false;
			lockedImg.SetActive(false);
			SelectButton.SetActive(true);
		
			PlayerPrefs.SetInt("Selected Bus",selectedBusNum);

			// Unlocking everything also adds 7500 coins to the existing balance.
			PlayerPrefs.SetInt("XP",PlayerPrefs.GetInt("XP")+7500);
			XPText.text = PlayerPrefs.GetInt("XP",0).ToString("n0");

			Button_5000.GetComponent<Button>().interactable=false;
			Button_1750.GetComponent<Button>().interactable=false;
			Button_750.GetComponent<Button>().interactable=false;

			Button_unlockeverything.GetComponent<Button>().interactable=false;
			Button_unlockebusses.GetComponent<Button>().interactable=false;
			Button_removeAds.GetComponent<Button>().interactable=false;
			Button_unlockelevels.GetComponent<Button>().interactable=false;


			PlayerPrefs.SetInt("unlockBusDialogue",1);
			PlayerPrefs.SetInt("unlockLevelsDialogue",1);
			PlayerPrefs.SetInt("unlockEveryThingDialogue",1);


			// Level unlocking and ad removal are handed to the level selection and main menu
			// scripts.
			LSS.LevelUnlocking();
			MMS.RemoveAdsMech();

			MMS.inappDialogue_everything.SetActive(false);

			CustomAnalytics.logDesignEvent("Unlocked everything");
		}
		inAppSheet.SetActive(false);
	}

	public void unlockAllBuses(){
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		// Plays the click sound, then starts the purchase for the SKU at index 1, the one
		// PurchaseSuccessful treats as unlocking all buses.
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS[1].ID);
	}

	public void unlockCash_750(){
		Debug.Log("into kd add TaxiSelectionScript unlockCash_750");
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS[3].ID);
	}

	public void unlockCash_1750(){
		
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS[4].ID);
	}

	public void unlockCash_5000(){
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS[5].ID);
	}

	public void unlockEveryThing(){
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS[6].ID);
	}

	public void handlerIAPItem(string id) {
		// Passes this object, which implements IGSSInAppPurchases, as the listener for the
		// purchase.
		PELDERIXInAppPurchases.PurchaseItem(id, this);
	}


	public void RestorePurchase(){
		// Only shows the in-app sheet; PurchaseSuccessful, PurchaseFail and PurchaseFailed hide it
		// again.
		inAppSheet.SetActive(true);
	}

	public void PurchaseFailed(string id){
		inAppSheet.SetActive(false);
	}

	public void StoreActive(){

		Debug.Log ("kd StoreActive");
		Debug.Log("[@!] here is stub 切换界面 打开商店页面");
		// Shows inner ad type 2 before opening the store, then a banner while it is open.
		MyAdvertisementManager.OnShowInnerAds (2);

		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}
		store.SetActive(true);

		Debug.Log("[@!] here is stub 商店页面banner");
		MyAdvertisementManager.OnShowBannerAds (true);
	}

	public void StoreDeactive(){
		if(PlayerPrefTags.isSoundOn)
		{
			buttonClickSound.GetComponent<AudioSource>().Play();
		}

		store.SetActive(false);
	}

	void toastText(object str){

		// Uses Android's Java classes through JNI, so it works only in an Android player; the
		// activity comes from UnityPlayer's static currentActivity field.
		AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		// An Android toast has to be created on a thread with a looper, so it is built and shown
		// on the UI thread.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			AndroidJavaObject strJava = new AndroidJavaObject("java.lang.String", str.ToString());
			Toast.CallStatic<AndroidJavaObject>("makeText",context,strJava,Toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
		}));
	
	}


}
