using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes through the same host, and drives them with its commands.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		EngineHost.Reset();
		AdsUtility.adsRemoved = false;
		PELDERIXInAppPurchases.answerPaidForTest = false;
		Scenes.Register();
	}

	/// <summary>No script threw while the test ran.</summary>
	public void Dispose() => Assert.DoesNotContain(EngineHost.Log, line => line.Contains("Exception"));

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run(command, TextWriter.Null);
	}

	/// <summary>Starts the game from the splash scene and runs until the menu has started.</summary>
	protected static void Menu()
	{
		EngineHost.Load(0);
		Play("wait 0.1");
	}

	/// <summary>From the menu: career mode, the level, the selected bus, then the gameplay scene.</summary>
	protected static GameplayScript Level(int level)
	{
		Menu();
		Play("click oneScene levelSelection", "click LevelSelection LevelButtonClicked " + level, "click BusSelection SelectButtonClicked", "wait 0.2");
		Assert.Equal("GamePlay", EngineHost.ActiveScene);
		return GameplayScript.gsh;
	}

	protected static GameObject Get(string name) => EngineHost.FindAny(name);

	protected static T Get<T>(string name) => Get(name).GetComponent<T>();

	protected static bool Active(string name) => Get(name).activeSelf;

	protected static bool Logged(string text) => EngineHost.Log.Any(line => line.Contains(text));

	protected static bool Playing(string name) => Get<AudioSource>(name).isPlaying;
}
