/*
 * Runs the level selection screen. On Start it plays looping music if enabled, logs an analytics
 * event, hides lock overlays for the unlocked count in PlayerPrefs, and removes the unlock-all
 * button and dialogue. A level button saves its number as CurrentLevel, moves to bus selection and
 * shows ads. The unlock-all button passes SKU index 2 to PELDERIXInAppPurchases with this object
 * as the listener. A matching PurchaseSuccessful unlocks 25 levels and saves that count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour, IGSSInAppPurchases
{
	public GameObject[] Locks; //locks
	public GameObject buttonClickSound;
	public GameObject MM;
	public GameObject loading;
	public oneScene changeScene;
	private int currentLevel;
	private int totalLevelsUnlocked;
	private int selectedlevel;
	public GameObject unlockbutton;
	public GameObject Button_unlockelevels;
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("into kd add LevelSelectionScript Start");
		if (PlayerPrefTags.isMusicOn == true) {
						MM.GetComponent<AudioSource> ().Play ();
						MM.GetComponent<AudioSource> ().loop = true;
				}

		CustomAnalytics.logDesignEvent("Level Selection");

		RemoveLevelLocked ();
		OnHideAllBtn();
	}
	public void RemoveLevelLocked ()
	{
		
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		totalLevelsUnlocked = PlayerPrefs.GetInt ("TotalLevelsUnlocked", 1);
		// Defaults to the highest unlocked index, for example 3 unlocked gives 2;
		// LevelButtonClicked overwrites it.
		selectedlevel = totalLevelsUnlocked - 1;
		// With TotalLevelsUnlocked at 3, Locks 0 to 2 are hidden; Locks needs at least that many
		// entries.
		for (int i = 0; i < totalLevelsUnlocked; i++) {
			Locks [i].SetActive (false);
		}
	}

	public void BackButtonClicked ()
	{
		if (PlayerPrefTags.isMusicOn == true) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		// LoadingScript reads NextScene on Start to choose what to load.
		PlayerPrefs.SetString("NextScene","MainMenu");
		Application.LoadLevel ("MainMenu");
	}

	public void LevelButtonClicked (int levelno)
	{
		AdsUtility.showAd(false);
		if (PlayerPrefTags.isMusicOn == true) {
						buttonClickSound.GetComponent<AudioSource> ().Play ();
				}
		/*console strarts playing music, meanwhile ios prepares to update value in playerprefs
		 * to prevent this lag, change values outside*/
		selectedlevel=levelno;
		Debug.Log("等级选择跳转到车辆选择页面Level no: " + selectedlevel);
		PlayerPrefs.SetInt ("CurrentLevel", selectedlevel);
		changeScene.BusSelectionScene();
		Debug.Log("[@!] here is stub 切换界面 等级选择跳转到车辆选择页面");
		MyAdvertisementManager.OnShowInnerAds(5);
		Debug.Log("[@!] here is stub 页面banner广告");
		MyAdvertisementManager.OnShowBannerAds(true);

	}
	
	
	public void PurchaseSuccessful (string Id)
	{
		// Only the all-levels SKU is handled; any other id does nothing here.
		if (Id.Equals (PELDERIXInAppPurchases.instance.SKUS [2].ID)) {
			
			LevelUnlocking ();
			PlayerPrefs.SetInt ("unlockLevelsDialogue", 1);
			changeScene.inappDialogue_Levels.SetActive (false);
			CustomAnalytics.logDesignEvent("Unlocked All Levels");
		}
		
	}

	public void LevelUnlocking(){
		totalLevelsUnlocked = 25;
		for (int i = 0; i < totalLevelsUnlocked; i++) {
			Locks [i].SetActive (false);
		}
		// Saved so RemoveLevelLocked hides the same 25 locks on later visits.
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", totalLevelsUnlocked);
		unlockbutton.SetActive (false);
		Button_unlockelevels.GetComponent<Button> ().interactable = false;
		
	}
	public void unlockAllLevels ()
	{
		if (PlayerPrefTags.isSoundOn == true) {
			buttonClickSound.GetComponent<AudioSource> ().Play ();
		}
		handlerIAPItem (PELDERIXInAppPurchases.instance.SKUS [2].ID);
		
	}
	
	public void handlerIAPItem (string id)
	{
		PELDERIXInAppPurchases.PurchaseItem (id, this);
	}

	public void PurchaseFailed(string id){
	}

	/*
	 * 去掉等级选择页面，所有解锁的地方
	 * */
	private void OnHideAllBtn(){
		Debug.Log("去掉等级选择页面，解锁所有按钮");
		// Both objects are found by path under the parent of buttonClickSound, so that hierarchy
		// must contain these paths.
		GameObject unlockAllLevels=buttonClickSound.transform.parent.Find(
			"Canvas/bg/bg/unlockAllLevels").gameObject;
		//移动看不见的地方
		unlockAllLevels.transform.localScale = Vector3.zero;
		//让按钮不可见
		unlockAllLevels.SetActive(false);
		
		
		GameObject unlockLevelsDilaogue=buttonClickSound.transform.parent.Find(
			"Canvas/bg/bg/unlockLevelsDilaogue").gameObject;
		//移动看不见的地方
		unlockLevelsDilaogue.transform.localScale = Vector3.zero;
		//让按钮不可见
		unlockLevelsDilaogue.SetActive(false);
	}	
}
