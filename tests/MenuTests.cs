/*
 * Exercises the splash and main-menu scenes through a scripted engine host, one xUnit fact per
 * behaviour. Most facts reach the menu with Menu(), then pass Play script steps: "click Script
 * Method [arg]", "wait seconds", "key", "focus". Each fact then asserts on object activity,
 * playing audio, PlayerPrefs values and lines in EngineHost.Log. Saved state such as XP, owned
 * buses and flags is seeded through PlayerPrefs before Menu() runs, so the scenes read it when
 * they start. Facts that reload scene 1 first wait 0.1 seconds so its start-up code has run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLabelThenMenu()
	{
		// Scene 0 is the splash; it is still active before any frame runs, and one Frame both logs
		// the video start and moves on to MainMenu.
		EngineHost.Load(0);
		Assert.Equal("Splash", EngineHost.ActiveScene);
		EngineHost.Frame();
		Assert.True(Logged("SplashVideo--Start:Splash"));
		Assert.Equal("MainMenu", EngineHost.ActiveScene);
	}

	[Fact]
	public void MenuStartShowsIconsMusicAndTipAndHidesStoreAndRate()
	{
		Menu();
		Assert.True(Active("SoundOn") && !Active("SoundOff") && !Active("MusicOn"));
		Assert.True(Playing("MenuMusic") && Get<AudioSource>("MenuMusic").loop);
		Assert.True(!Active("RateUS") && !Active("moregames (1)") && !Active("UnlockAllLevels") && !Active("cash5000"));
		// This object is hidden by a zero x scale rather than by deactivation, so Active would not
		// detect it.
		Assert.Equal(0, Get("Unlock every thing").transform.localScale.x);
		Assert.True(Active("RemoveAds") && !Active("RateDialog") && Active("PlayButton"));
		Transform tip = Get("Bg").transform.Find("Text");
		Assert.Equal("客服QQ：10000000", tip.GetComponent<Text>().text);
		// The tip label must sit at (0, -160) in local space.
		Assert.Equal(-160, tip.localPosition.y);
		Assert.Equal(0, tip.localPosition.x);
	}

	[Fact]
	public void SavedSoundAndMusicOffStartSilent()
	{
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		Menu();
		Assert.True(Active("SoundOff") && !Active("SoundOn"));
		Assert.False(PlayerPrefTags.isSoundOn || PlayerPrefTags.isMusicOn);
		Assert.False(Playing("MenuMusic"));
	}

	[Fact]
	public void SoundToggleSilencesEverythingAndBack()
	{
		Menu();
		Play("click MainMenuScript SoundFunction");
		Assert.True(Active("SoundOff") && !Active("Sound") && !Playing("MenuMusic"));
		// One sound click turns off both the Sound and Music prefs and zeroes the listener volume,
		// and a second click restores all three to (1, 1, 1).
		Assert.Equal((0, 0, 0f), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), AudioListener.volume));
		Play("click MainMenuScript SoundFunction");
		Assert.True(Active("SoundOn") && Active("Sound") && Playing("MenuMusic"));
		Assert.Equal((1, 1, 1f), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), AudioListener.volume));
	}

	[Fact]
	public void MusicToggle()
	{
		Menu();
		Play("click MainMenuScript musicFunction");
		Assert.False(PlayerPrefTags.isMusicOn || Playing("MenuMusic"));
		// Turning music off also zeroes AudioListener.volume, not just the Music pref.
		Assert.Equal((0, 0f), (PlayerPrefs.GetInt("Music"), AudioListener.volume));
		Play("click MainMenuScript musicFunction");
		Assert.True(PlayerPrefTags.isMusicOn && Playing("MenuMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
	}

	[Fact]
	public void SettingsOpenAndClose()
	{
		Menu();
		Play("click MainMenuScript SettingButtonClicked");
		Assert.True(Active("SettingDialogue") && Playing("ButtonClickSound"));
		Play("click MainMenuScript HideDialogue SettingDialogue");
		Assert.False(Active("SettingDialogue"));
	}

	[Fact]
	public void RateNotNowNeverAndFeedback()
	{
		Menu();
		Play("click MainMenuScript NotNowButtonClicked");
		// "Not now" only closes the dialog and leaves AlreadyRated unset.
		Assert.False(Active("RateDialog") || PlayerPrefs.GetInt("AlreadyRated") == 1);
		Play("click MainMenuScript RatebuttonClicked");
		Assert.True(Logged("OpenURL: " + ConsoliAds.Instance.RateUsURL()) && PlayerPrefs.GetInt("AlreadyRated") == 1);
		Assert.True(Active("PlayButton") && !Active("RateDialog"));
		foreach (string button in new[] { "neverButtonClicked", "SendFeedbackClicked" })
		{
			// AlreadyRated is reset before each button so each one is shown to set it to 1 on its
			// own.
			PlayerPrefs.SetInt("AlreadyRated", 0);
			Play("click MainMenuScript " + button);
			Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		}
	}

	[Fact]
	public void MoreGamesAndPrivacyPages()
	{
		Menu();
		Play("click MainMenuScript MoreGameClicked", "click MainMenuScript PrivacyPolicyClicked");
		Assert.True(Logged("OpenURL: " + ConsoliAds.Instance.MoreFunURL()) && Logged("OpenURL: http://studio.example/privacy/"));
	}

	[Fact]
	public void FreeCoinsVideoAddsThousandXP()
	{
		// Worked case: a saved 250 XP plus the 1000 from the video gives 1250, in both the pref
		// and the label.
		PlayerPrefs.SetInt("XP", 250);
		Menu();
		Play("click MainMenuScript RemoveAdsButtonClicked");
		Assert.Equal(1250, PlayerPrefs.GetInt("XP"));
		Assert.Equal("1250", Get<Text>("XP").text);
		Assert.True(Logged("Toast: 成功领取1000金币"));
	}

	[Fact]
	public void RemovedAdsKeepTheButtonHiddenAndShowNoAds()
	{
		Menu();
		Assert.True(Active("RemoveAds"));
		// With this flag set, the purchase handler treats remove_ads as paid.
		PELDERIXInAppPurchases.answerPaidForTest = true;
		Play("click MainMenuScript handlerIAPItem remove_ads");
		Assert.True(PlayerPrefs.GetInt("removeAds") == 1 && !Get<Button>("RemoveAds").interactable);
		// The log is cleared after reloading so the interstitial check sees only what this new
		// menu start and the back navigation logged.
		EngineHost.Load(1);
		EngineHost.Log.Clear();
		Play("wait 0.1", "click oneScene FreeMode", "click BusSelection BackButtonClicked");
		Assert.False(Active("RemoveAds"));
		Assert.False(Logged("Ads: interstitial"));
	}

	[Fact]
	public void EveryStorePurchaseIsRefusedAndClosesTheSheet()
	{
		PlayerPrefs.SetInt("XP", 100);
		Menu();
		Play("click oneScene FreeMode");
		// Each pass reopens the sheet, because a refused purchase closes it again.
		foreach (string buy in new[] { "unlockAllBuses", "unlockCash_750", "unlockCash_1750", "unlockCash_5000", "unlockEveryThing" })
		{
			Play("click BusSelection RestorePurchase");
			Assert.True(Active("inAppSheet"));
			Play("click BusSelection " + buy);
			Assert.False(Active("inAppSheet"));
		}
		Play("click BusSelection PurchaseSuccessful unlock_everything");
		Play("click oneScene levelSelection", "click LevelSelection unlockAllLevels", "click MainMenuScript handlerIAPItem remove_ads");
		// Nothing was granted: XP stays 100, Bus2 stays 0, and TotalLevelsUnlocked falls back to
		// its default of 1.
		Assert.Equal((100, 0, 1), (PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("Bus2"), PlayerPrefs.GetInt("TotalLevelsUnlocked", 1)));
		// Seven refusals are expected across the steps above.
		Assert.Equal(7, EngineHost.Log.Count(line => line.EndsWith(" refused")));
	}

	[Fact]
	public void PaidPurchasesUnlockBusesLevelsCoinsAndEverything()
	{
		Menu();
		PELDERIXInAppPurchases.answerPaidForTest = true;
		Play("click oneScene FreeMode", "click BusSelection unlockAllBuses");
		Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + i)));
		Play("click BusSelection unlockCash_750", "click BusSelection unlockCash_1750", "click BusSelection unlockCash_5000");
		// Starting from 0 XP, the three packs add up to 750 + 1750 + 5000 = 7500.
		Assert.Equal(7500, PlayerPrefs.GetInt("XP"));
		Play("click oneScene levelSelection", "click LevelSelection unlockAllLevels");
		// All 25 levels become unlocked, so even the last lock icon is hidden.
		Assert.True(PlayerPrefs.GetInt("TotalLevelsUnlocked") == 25 && !Active("Lock25"));
		Play("click oneScene FreeMode", "click BusSelection unlockEveryThing");
		// unlockEveryThing adds another 7500, taking 7500 to 15000, and this XP label shows group
		// separators.
		Assert.Equal((15000, "15,000"), (PlayerPrefs.GetInt("XP"), Get<Text>("XP").text));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("unlockEveryThingDialogue"), PlayerPrefs.GetInt("removeAds"), PlayerPrefs.GetInt("unlockLevelsDialogue")));
		// Once everything is owned, the buses and ads buttons are disabled and the everything
		// offer stays closed.
		Assert.False(Get<Button>("UnlockAllBuses").interactable || Get<Button>("RemoveAds").interactable || Active("inappDialogue_everything"));
	}

	[Fact]
	public void FocusChangeClosesTheSheet()
	{
		Menu();
		Play("click oneScene FreeMode", "click BusSelection RestorePurchase", "focus false");
		Assert.False(Active("inAppSheet"));
	}

	[Fact]
	public void EscapeExits()
	{
		Menu();
		// The 0.04 second wait gives the quit time to happen after the Escape key.
		Play("key Escape", "wait 0.04");
		Assert.True(EngineHost.HasQuit);
	}

	[Fact]
	public void PanelsMainModeWeatherAndLevel()
	{
		Menu();
		Play("click oneScene ModeSelectionClicked");
		Assert.True(Active("ModeSelection") && !Active("MainMenu") && !Active("MainMenuCam"));
		string[] kinds = { "Sunny", "RainyDay", "Night", "RainyNight" };
		for (int weather = 0; weather < kinds.Length; weather++)
		{
			Play("click oneScene WeatherSelectionClicked");
			Assert.True(Active("WeatherSelection") && !Active("ModeSelection"));
			Play("click oneScene " + kinds[weather]);
			// The saved weather equals the button's index in kinds (Sunny 0, RainyDay 1, Night 2,
			// RainyNight 3), and choosing any weather sets FreeMode to 1.
			Assert.Equal((weather, 1), (PlayerPrefs.GetInt("Weather"), PlayerPrefs.GetInt("FreeMode")));
			Assert.True(Active("BusSelection") && !Active("WeatherSelection"));
		}
		Play("click oneScene levelSelection");
		// Going to level selection clears FreeMode back to 0.
		Assert.True(Active("LevelSelection") && !Active("BusSelection") && PlayerPrefs.GetInt("FreeMode") == 0);
		Play("click oneScene mainMenu");
		Assert.True(Active("MainMenu") && Active("MainMenuCam") && !Active("LevelSelection"));
	}

	[Fact]
	public void InAppOffersAlternateBetweenStartsAndClose()
	{
		Menu();
		Play("click oneScene levelSelection");
		// On the first start, level selection shows the levels offer; after a reload it shows the
		// buses offer instead.
		Assert.True(Active("inappDialogue_Levels"));
		Play("click oneScene CrossLevelsButton", "click oneScene FreeMode");
		Assert.False(Active("inappDialogue_Levels") || Active("inappDialogue_Buses"));
		EngineHost.Load(1);
		Play("wait 0.1", "click oneScene levelSelection");
		Assert.False(Active("inappDialogue_Levels"));
		Play("click oneScene FreeMode");
		Assert.True(Active("inappDialogue_Buses"));
		Play("click oneScene CrossBusButton");
		Assert.False(Active("inappDialogue_Buses"));
		// inappcount reaches 2 after the two menu starts in this fact.
		Assert.Equal(2, PlayerPrefs.GetInt("inappcount"));
	}

	[Fact]
	public void MenuOpensOnLevelSelectionOnceAfterNext()
	{
		// The flag makes the menu open on level selection, and it is consumed, so the next start
		// returns to the main menu.
		PlayerPrefs.SetInt("LevelSelection", 1);
		Menu();
		Assert.True(Active("LevelSelection") && !Active("MainMenu"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelSelection"));
	}

	[Fact]
	public void LevelSelectionLocksButtonAndBack()
	{
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 3);
		Menu();
		Play("click oneScene levelSelection");
		// With 3 levels unlocked, lock 3 is hidden and lock 4 is shown.
		Assert.True(!Active("Lock3") && Active("Lock4") && !Active("unlockAllLevels") && !Active("unlockLevelsDilaogue"));
		Play("click LevelSelection LevelButtonClicked 3");
		Assert.True(PlayerPrefs.GetInt("CurrentLevel") == 3 && Active("BusSelection") && !Active("LevelSelection"));
		Play("click oneScene levelSelection", "click LevelSelection BackButtonClicked");
		Assert.Equal("MainMenu", PlayerPrefs.GetString("NextScene"));
		Assert.True(Active("MainMenu") && !Active("LevelSelection"));
	}

	[Fact]
	public void BusPanelStartsOnTheSavedBusAndXP()
	{
		// Bus 3 is both selected and owned, so the panel should open on its stats with Select
		// rather than the lock.
		PlayerPrefs.SetInt("Selected Bus", 3);
		PlayerPrefs.SetInt("Bus3", 1);
		PlayerPrefs.SetInt("XP", 1234);
		Menu();
		// The 1.1 second wait lets the row finish sliding before its position is read.
		Play("click oneScene FreeMode", "wait 1.1");
		Assert.True(Active("Stats3") && !Active("Stats1") && Active("SelectButton") && !Active("Locked"));
		Assert.Equal("1,234", Get<Text>("XP").text);
		// The row sits at x = -25 × (bus − 1), so bus 3 gives -50.
		Assert.Equal(-50, Get("Buses").transform.localPosition.x, 3);
	}

	[Fact]
	public void BusArrowsMoveTheRowOneBusAtATime()
	{
		Menu();
		Play("click oneScene FreeMode", "wait 1.1");
		Assert.False(Get<Image>("Left").enabled);
		// Clicked twice without a wait, the row still stops at bus 2, so a click during the slide
		// is ignored.
		Play("click BusSelection RightNavButton_OnClick", "click BusSelection RightNavButton_OnClick");
		Assert.True(Active("Stats2") && Get<Image>("Left").enabled && Playing("SliderSound"));
		Play("wait 1.1");
		Assert.Equal(-25, Get("Buses").transform.localPosition.x, 3);
		// Four more steps take the row from bus 2 to bus 6, the last bus, where the right arrow is
		// disabled.
		for (int i = 0; i < 4; i++)
			Play("click BusSelection RightNavButton_OnClick", "wait 1.1");
		Assert.True(Active("Stats6") && !Get<Image>("Right").enabled);
		Play("click BusSelection LeftNavButton_OnClick", "wait 1.1");
		Assert.True(Active("Stats5") && Get<Image>("Right").enabled);
		// Stepping back to bus 5 gives -25 × 4 = -100.
		Assert.Equal(-100, Get("Buses").transform.localPosition.x, 3);
	}

	[Fact]
	public void LockedBusShowsCostAndBuysWithEnoughXP()
	{
		PlayerPrefs.SetInt("XP", 2000);
		Menu();
		Play("click oneScene FreeMode", "wait 1.1", "click BusSelection RightNavButton_OnClick");
		Assert.True(Active("Locked") && !Active("SelectButton"));
		// Bus 2 costs 1,500, and Selected Bus stays 1 until the purchase is made.
		Assert.Equal("1,500", Get<Text>("Cost").text);
		Assert.Equal(1, PlayerPrefs.GetInt("Selected Bus"));
		Play("click BusSelection BuyButtonClicked");
		Assert.True(!Active("Locked") && Active("SelectButton"));
		// Worked case: 2000 − 1500 leaves 500 XP, Bus2 is owned and it becomes the selected bus.
		Assert.Equal((500, 1, 2), (PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("Bus2"), PlayerPrefs.GetInt("Selected Bus")));
		Assert.Equal("500", Get<Text>("XP").text);
	}

	[Fact]
	public void NotEnoughXPShowsAToast()
	{
		// 1499 is one XP short of bus 2's price, so the purchase must fail with no change.
		PlayerPrefs.SetInt("XP", 1499);
		Menu();
		Play("click oneScene FreeMode", "wait 1.1", "click BusSelection RightNavButton_OnClick", "click BusSelection BuyButtonClicked");
		Assert.True(Logged("Toast: 金币不足") && Active("Locked"));
		Assert.Equal((1499, 0), (PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("Bus2")));
	}

	[Fact]
	public void SelectLoadsGamePlayAndBackReloadsTheMenu()
	{
		Menu();
		Play("click oneScene FreeMode", "click BusSelection SelectButtonClicked");
		Assert.Equal("GamePlay", PlayerPrefs.GetString("NextScene"));
		Assert.Equal("GamePlay", EngineHost.ActiveScene);
		// Scene 1 is reloaded so the back button can be checked from a fresh menu.
		EngineHost.Load(1);
		Play("wait 0.1", "click oneScene FreeMode", "click BusSelection BackButtonClicked");
		Assert.True(Active("MainMenu") && !Active("BusSelection"));
	}

	[Fact]
	public void BusPanelVideoAddsXPAndStoreOpensAndCloses()
	{
		Menu();
		Play("click oneScene FreeMode", "click BusSelection VideoButtonClicked");
		// The video adds 150 to the default 0 XP.
		Assert.Equal((150, "150"), (PlayerPrefs.GetInt("XP"), Get<Text>("XP").text));
		Play("click BusSelection StoreActive");
		Assert.True(Active("Store"));
		Play("click BusSelection StoreDeactive");
		Assert.False(Active("Store"));
	}

	[Fact]
	public void LoadingAnUnknownNextSceneStaysPut()
	{
		Menu();
		PlayerPrefs.SetString("NextScene", "Nowhere");
		// Activating the Loading object starts a load of NextScene; an unknown name only logs the
		// error and the menu stays active.
		Get("Loading").SetActive(true);
		Play("wait 0.1");
		Assert.True(Logged("Error: Scene 'Nowhere' couldn't be loaded") && EngineHost.ActiveScene == "MainMenu");
	}

	[Fact]
	public void AboutUsPagesAndDialog()
	{
		Menu();
		Play("click aboutUs aboutUsButtonClicked");
		Assert.True(Active("aboutUsDialogue"));
		foreach (string page in new[] { "facebook", "twitter", "gPlus", "youtube", "more" })
			Play("click aboutUs " + page + "ButtonClicked");
		for (int game = 1; game <= 4; game++)
			Play("click aboutUs game" + game + "Clicked");
		// Five page buttons plus four game buttons give 9 https URLs.
		Assert.Equal(9, EngineHost.Log.Count(line => line.StartsWith("OpenURL: https://")));
		Play("click aboutUs crossButtonClicked");
		Assert.False(Active("aboutUsDialogue"));
	}

	[Fact]
	public void NextAnimHooksStartTheirAnimators()
	{
		Menu();
		// The rate dialog is opened first so the rate animators are active when their hooks fire.
		Get("RateDialog").SetActive(true);
		foreach (string hook in new[] { "PlayAnim", "CarSelectionAnim", "RateAnim", "LogoAnim", "LikeButtonAnim", "NotNowButtonAnim", "FeedbackButtonAnim", "PlayScrollSound", "rightleftbuttonanim" })
			Play("click NextAnim " + hook);
		foreach (string name in new[] { "PlayButton", "carselection", "rate", "RateLogo", "RateButton", "NotnowButton", "FeedBackButton" })
			Assert.True(EngineHost.GetBool(EngineHost.All().First(g => g.name == name && g.activeInHierarchy).GetComponent<Animator>(), "start"), name);
		Assert.True(Playing("ScrollSound"));
		// These animators live on the level and bus panels, so each panel is opened before its
		// hook is fired.
		Play("click oneScene levelSelection", "click NextAnim LevelSelectionSelectButton", "click NextAnim LevelBackBtnanim", "click oneScene FreeMode", "click NextAnim rightleftbuttonanim");
		Assert.True(EngineHost.GetBool(Get<Animator>("Selectbutton"), "start") && EngineHost.GetBool(Get<Animator>("backButton"), "start"));
		Assert.True(EngineHost.GetBool(Get<Animator>("Left"), "start") && EngineHost.GetBool(Get<Animator>("Right"), "start"));
	}
}
