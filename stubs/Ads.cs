// Stand-in for the ad, analytics and in-app billing services, which are not rebuilt here.
// Ads and analytics events log a line; a rewarded video plays and finishes at once and hands its
// reward on as the services do. Purchases answer unpaid: PurchaseItem calls PurchaseFailed.
using System;
using UnityEngine;

public interface RewardedVideoListenrer
{
	void RewardedVideoComplete();
}

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseFailed(string id);
}

public enum BigBannerPosition { Right }

public class ConsoliAds
{
	public static event Action onRewardedVideoAdCompletedEvent;
	public static ConsoliAds Instance { get; } = new ConsoliAds();

	public string RateUsURL() => "https://store.example/app/bus-driving";
	public string MoreFunURL() => "https://store.example/developer/studio";

	internal static void RewardedVideoCompleted() => onRewardedVideoAdCompletedEvent?.Invoke();
}

public static class AdsUtility
{
	/// <summary>Set by removeAds(); a test resets it.</summary>
	public static bool adsRemoved;

	public static void showAd(bool skippable) => AdLog("interstitial ad");
	public static void showBigBanner(BigBannerPosition position) => AdLog("big banner " + position);
	public static void hideBigBanner() => AdLog("big banner hidden");

	public static void removeAds()
	{
		adsRemoved = true;
		Debug.Log("Ads: removed");
	}

	public static void showRewardedVideo(MonoBehaviour caller)
	{
		Debug.Log("Ads: rewarded video finished");
		ConsoliAds.RewardedVideoCompleted();
		(caller as RewardedVideoListenrer)?.RewardedVideoComplete();
	}

	static void AdLog(string what)
	{
		if (!adsRemoved)
			Debug.Log("Ads: " + what);
	}
}

public static class MyAdvertisementManager
{
	public static void OnShowInnerAds(int kind) => Debug.Log("Ads: inner ad " + kind);
	public static void OnShowBannerAds(bool show) => Debug.Log("Ads: banner " + show);

	/// <summary>Plays a video that finishes, then sends the callback the bridge was given.</summary>
	public static void OnShowVideoAds()
	{
		Debug.Log("Ads: video finished");
		if (AndroidJavaObject.videoCallback is var (target, method, rewardId))
			GameObject.Find(target)?.SendMessage(method, rewardId);
	}
}

public static class CustomAnalytics
{
	public static void logLevelStarted(string name, string value) => Debug.Log("Analytics: level started " + value);
	public static void logLevelFailed(string name, string value) => Debug.Log("Analytics: level failed " + value);
	public static void logLevelCompleted(string name, string value) => Debug.Log("Analytics: level completed " + value);
	public static void logDesignEvent(string name) => Debug.Log("Analytics: " + name);
}

public class PELDERIXInAppPurchases
{
	public class SKU
	{
		public string ID;
	}

	public static PELDERIXInAppPurchases instance { get; } = new PELDERIXInAppPurchases();

	/// <summary>0 remove ads, 1 all buses, 2 all levels, 3/4/5 coins, 6 everything.</summary>
	public SKU[] SKUS =
	{
		new SKU { ID = "remove_ads" }, new SKU { ID = "unlock_all_buses" }, new SKU { ID = "unlock_all_levels" },
		new SKU { ID = "coins_750" }, new SKU { ID = "coins_1750" }, new SKU { ID = "coins_5000" }, new SKU { ID = "unlock_everything" },
	};

	/// <summary>Only a test's own call sets this; nothing else answers paid.</summary>
	public static bool answerPaidForTest;

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log("Store: purchase " + id + (answerPaidForTest ? " paid" : " refused"));
		if (answerPaidForTest)
			listener.PurchaseSuccessful(id);
		else
			listener.PurchaseFailed(id);
	}
}

namespace Stores
{
	/// <summary>The store package's namespace, which TaxiSelectionScript names; nothing in it is called.</summary>
	class StoresNamespace { }
}
