/*
 * Drives the gameplay scene through the shared test base. Each test loads the game from the splash
 * scene, picks a career level or a free-mode weather and a bus, then feeds click, enter, exit,
 * hit, mouse and wait commands and checks scene objects, preferences, sounds and the log. Timer,
 * fuel and parking checks come in pairs just before and just after a threshold, so each pins down
 * when something happens. The base constructor resets the host and the ad and purchase flags,
 * tests run one at a time, and the base fails any test whose log mentions an exception.
 */
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	[Fact]
	public void LevelStartShowsItsLevelTimerSpawnAndControls()
	{
		GameplayScript game = Level(3);
		Assert.True(Active("Level3") && !Active("Level1") && Active("Controls1") && Active("TimeBar") && Active("GasBar"));
		// The timer starts between 159.5 and 160 seconds; its 159 whole seconds give the label 2 :
		// 39 checked next.
		Assert.InRange(game.totalTime, 159.5f, 160);
		Assert.Equal("2 : 39", Get<Text>("TimeText").text);
		Assert.Equal(200, Get("BUS").transform.position.x);
		// Controls1 is the starting scheme and leaves steering off; ControlsSchemeToggles checks
		// that scheme 2 turns it on.
		Assert.True(game.IsGameStarted && !Active("ObjectiveDialog") && !Get<VehicleStandardInput>("BUS").steering);
	}

	[Fact]
	public void EachLevelSetsItsWeather()
	{
		// Each row is one level's expected weather; comparing the whole tuple, level included,
		// makes a failing assertion name the level whose weather differs.
		var expected = new (int level, bool night, bool rain, bool snow, bool storm)[]
		{
			(3, true, false, false, false), (1, false, false, false, false), (9, false, true, false, false),
			(4, false, false, true, false), (10, true, true, false, true), (7, false, true, true, false),
		};
		foreach (var weather in expected)
		{
			PlayerPrefs.SetInt("TotalLevelsUnlocked", 25);
			GameplayScript game = Level(weather.level);
			Assert.Equal(weather, (weather.level, PlayerPrefTags.isNightScene, Active("Rain"), Active("SnowFall"), Active("ThunderStorm")));
			// Night levels must put the night skybox on the main camera and switch the directional
			// light off, day levels the reverse.
			Assert.Equal(weather.night ? game.nightSkyBox : game.DaySkyBox, Get<Skybox>("Main Camera").material);
			Assert.Equal(!weather.night, Active("Directional Light"));
		}
	}

	[Fact]
	public void FreeModeTakesWeatherFromPrefsAndHasNoTimer()
	{
		Menu();
		// RainyNight on the menu's scene object starts free mode with that weather; no level
		// button is clicked, so Level is not used.
		Play("click oneScene RainyNight", "click BusSelection SelectButtonClicked", "wait 0.2");
		GameplayScript game = GameplayScript.gsh;
		Assert.True(Active("Rain") && Active("ThunderStorm") && PlayerPrefTags.isNightScene);
		// Free mode hides the timer, fuel bar and arrow, and its clock starts above 199000
		// seconds, far beyond any wait here.
		Assert.True(!Active("TimeBar") && !Active("GasBar") && !Active("arrowP") && game.totalTime > 199000);
		// The bus must stand on one of the free-mode spawn points.
		Assert.Contains(Get("BUS").transform.position, game.SpawnPointsFreeMode.Select(s => s.transform.position));
		// 501 seconds passes the 500 seconds in which a full tank empties in career mode, yet free
		// mode must neither fail nor complete.
		Play("wait 501");
		Assert.False(Active("LevelFailFuelDialog") || game.isGameComplete);
	}

	[Fact]
	public void CountdownAndFuelDrain()
	{
		GameplayScript game = Level(1);
		// Both values are read right after the start, so the checks below measure only the ten
		// seconds of waiting.
		float time = game.totalTime, fuel = game.GasFiller.fillAmount;
		Play("wait 10");
		// The last argument of these float asserts is the number of decimal places both sides are
		// rounded to.
		Assert.Equal(time - 10, game.totalTime, 1);
		// Fuel falls by 0.02 in ten seconds, 0.002 per second, so a full fill of 1 lasts 500
		// seconds.
		Assert.Equal(fuel - 0.02f, game.GasFiller.fillAmount, 3);
		// 109 whole seconds remain after the wait, so level 1 started with 119 to 120 seconds.
		Assert.Equal("1 : 49", Get<Text>("TimeText").text);
	}

	[Fact]
	public void TimeOverOffersTheVideoThenNoShowsTheFailDialog()
	{
		GameplayScript game = Level(1);
		// The two waits bracket the moment that clock runs out: no offer at 119.5 seconds, the
		// offer by 121.
		Play("wait 119.5");
		Assert.False(Active("WatchVideoDialogue"));
		Play("wait 1.5");
		// The video offer stops the game at time scale 0, and the level is not yet counted as
		// lost.
		Assert.True(Active("WatchVideoDialogue") && !Active("LevelFailDialog") && !game.isGameComplete && Time.timeScale == 0);
		// Watching resumes at time scale 1 with 59 whole seconds left, so 60 more seconds run out
		// again and bring the offer back.
		Play("click GameplayManager watchvideoClicked", "wait 0.5");
		Assert.True(!Active("WatchVideoDialogue") && Time.timeScale == 1);
		Assert.Equal("0 : 59", Get<Text>("TimeText").text);
		Play("wait 60");
		Assert.True(Active("WatchVideoDialogue") && !game.isGameComplete);
		// Declining the offer is what ends the level: fail dialog, hidden dashboard and timer,
		// fail sound, time-over text and an analytics line in the log.
		Play("click GameplayManager NoWatchVideoClicked");
		Assert.True(Active("LevelFailDialog") && !Active("WatchVideoDialogue") && !Active("DashBoard") && !Active("TimeBar") && Playing("LevelFailSound"));
		Assert.Equal("你没有再指定时间完成任务，时间结束!", game.GameOverText.text);
		Assert.True(game.isGameComplete && Logged("Analytics: level failed 1"));
		Play("wait 1.1");
		Assert.Equal(0, Get<AudioSource>("LevelFailSound").volume);
		// Restart must leave time scale at 1; after 5 seconds the fresh clock shows 1 : 55, five
		// seconds below its start.
		Play("click GameplayManager restartButtonClicked", "wait 5");
		Assert.True(Time.timeScale == 1 && !Active("WatchVideoDialogue"));
		Assert.Equal("1 : 55", Get<Text>("TimeText").text);
	}

	[Fact]
	public void OutOfFuelShowsTheFuelDialogAndStopsTheEngine()
	{
		// The test expects the fuel dialog and no level-fail dialog at 500 seconds, so level 25's
		// clock must outlast the tank; the engine sound plays from the start.
		GameplayScript game = Level(25);
		Assert.True(Playing("BUS"));
		// 499.5 and 500 seconds bracket the empty tank: a fill of 1 divided by 0.002 per second.
		Play("wait 499.5");
		Assert.False(Active("LevelFailFuelDialog"));
		Play("wait 0.5");
		Assert.True(Active("LevelFailFuelDialog") && !Active("DashBoard") && !Playing("BUS") && !Active("LevelFailDialog"));
	}

	[Fact]
	public void PauseAndResume()
	{
		GameplayScript game = Level(1);
		Play("click GameplayManager pauseButtonClicked");
		// The pause check allows any time scale below 0.001 rather than exactly 0, and the bus's
		// rigidbody pause flag must be set.
		Assert.True(Active("PauseDialog") && Get<RigidbodyPause>("BUS").pause && Time.timeScale < 0.001f);
		float time = game.totalTime;
		Play("wait 10");
		// Ten seconds of waiting while paused may move the clock by less than the two-decimal
		// rounding.
		Assert.Equal(time, game.totalTime, 2);
		Play("click GameplayManager resumeButtonClicked");
		Assert.True(!Active("PauseDialog") && !Get<RigidbodyPause>("BUS").pause && Time.timeScale == 1);
		Assert.True(!Active("MapButton") && Active("PauseButton"));
	}

	[Fact]
	public void RestartHomeAndNext()
	{
		Level(2);
		// Restart reloads GamePlay itself and stores it as NextScene, with Level2 shown again.
		Play("click GameplayManager restartButtonClicked", "wait 0.1");
		Assert.Equal(("GamePlay", "GamePlay"), (EngineHost.ActiveScene, PlayerPrefs.GetString("NextScene")));
		Assert.True(Active("Level2"));
		// A set checkpoint is stored so the test can see that going home clears it to 0.
		PlayerPrefs.SetInt("CheckPointStatus", 1);
		Play("click GameplayManager homeButtonClicked", "wait 0.1");
		Assert.Equal(("MainMenu", 0), (EngineHost.ActiveScene, PlayerPrefs.GetInt("CheckPointStatus")));
		Assert.True(Active("MainMenu"));
		Level(2);
		// Next from a level returns to the main menu scene with level selection open instead of
		// the menu page.
		Play("click GameplayManager NextButtonClicked", "wait 0.1");
		Assert.True(EngineHost.ActiveScene == "MainMenu" && Active("LevelSelection") && !Active("MainMenu"));
	}

	[Fact]
	public void WeatherChangeRestartsAndSnowComesAndGoes()
	{
		PlayerPrefs.SetInt("FreeMode", 1);
		Menu();
		// RainyDay stores weather 1 and reloads the scene, hence the 0.1 second wait before rain
		// is checked.
		Play("click oneScene Sunny", "click BusSelection SelectButtonClicked", "wait 0.2", "click GameplayManager RainyDay", "wait 0.1");
		Assert.True(PlayerPrefs.GetInt("Weather") == 1 && Active("Rain"));
		// Snow replaces rain while it falls, and stopping it brings the rain back.
		Play("click GameplayManager SnowFallStart");
		Assert.True(Active("SnowFall") && !Active("Rain"));
		Play("click GameplayManager SnowFallStop");
		Assert.True(!Active("SnowFall") && Active("Rain"));
	}

	[Fact]
	public void ControlsSchemeToggles()
	{
		GameplayScript game = Level(1);
		// Each click flips between schemes 1 and 2 and stores the choice; while scheme 2 is active
		// the button shows the control1 sprite.
		Play("click GameplayManager ControlSelectedButtonClicked");
		Assert.True(Active("Controls2") && !Active("Controls1") && Get<VehicleStandardInput>("BUS").steering);
		Assert.Equal((2, game.control1), (PlayerPrefs.GetInt("SelectedControls"), Get<Image>("ControlsButton").sprite));
		Play("click GameplayManager ControlSelectedButtonClicked");
		Assert.True(Active("Controls1") && !Active("Controls2") && !Get<VehicleStandardInput>("BUS").steering);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedControls"));
	}

	[Fact]
	public void GearForwardAndReverse()
	{
		GameplayScript game = Level(1);
		// Each click flips the input factor between -1 and 1, stores IsForward as 0 or 1, swaps
		// the sprite and starts or stops the reverse sound.
		Play("click GameplayManager GearButtonClicked");
		Assert.Equal((-1f, 0, game.gearR), (Get<VehicleStandardInput>("BUS")._factor, PlayerPrefs.GetInt("IsForward"), game.GearButton.sprite));
		Assert.True(Playing("ReverseSound"));
		Play("click GameplayManager GearButtonClicked");
		Assert.Equal((1f, 1, game.gearF), (Get<VehicleStandardInput>("BUS")._factor, PlayerPrefs.GetInt("IsForward"), game.GearButton.sprite));
		Assert.False(Playing("ReverseSound"));
	}

	[Fact]
	public void ParkingAtTheDestinationCompletesTheLevel()
	{
		// XP starts at 50 so the reward can be read off: 50 plus 100 gives 150.
		PlayerPrefs.SetInt("XP", 50);
		Level(1);
		// Completion takes between 3 and 3.5 seconds in the destination; it removes the
		// destination, freezes the bus and unlocks level 2.
		Play("enter Destination BUS", "wait 3");
		Assert.False(Active("LevelCompleteDialog"));
		Play("wait 0.5");
		Assert.True(Active("LevelCompleteDialog") && Get("Destination") == null && Get<Rigidbody>("BUS").isKinematic);
		Assert.Equal((150, 2), (PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("TotalLevelsUnlocked")));
		Assert.Equal("恭喜你，获得了  100 奖励", Get<Text>("LevelCompleteText").text);
	}

	[Fact]
	public void ReplayedLevelGivesXPButUnlocksNothingAndLeavingTheSpotResets()
	{
		// With 5 levels unlocked, finishing level 2 must leave the count at 5 rather than lower
		// it.
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 5);
		Level(2);
		// Leaving after 2 seconds must empty the parking fill, so the second stay needs the full
		// time again.
		Play("enter Destination BUS", "wait 2", "exit Destination BUS");
		Assert.Equal(0, Get<Image>("ParkingFill").fillAmount);
		Play("enter Destination BUS", "wait 3.5");
		Assert.Equal((200, 5), (PlayerPrefs.GetInt("XP"), PlayerPrefs.GetInt("TotalLevelsUnlocked")));
	}

	[Fact]
	public void PedestrianFailsTheLevel()
	{
		Level(1);
		Play("enter Pedestrian BUS");
		// Hitting a pedestrian fails the level at once, with no wait, and stores hitWithMan as 1.
		Assert.True(Active("LevelFailDialog") && PlayerPrefs.GetInt("hitWithMan") == 1);
	}

	[Fact]
	public void WaterFailsTheLevelAfterTheSplash()
	{
		Level(1);
		// The bus and the car both enter the water, yet only one splash clone may exist.
		Play("enter Water BUS", "enter Water Car");
		Assert.Single(EngineHost.All(), g => g.name == "WaterSplash(Clone)");
		Assert.False(Active("LevelFailDialog"));
		// The fail dialog waits for the splash: absent at once, shown 2 seconds later.
		Play("wait 2");
		Assert.True(Active("LevelFailDialog"));
	}

	[Fact]
	public void StoneExplodesTheBusAndFailsTheLevel()
	{
		Level(1);
		// Hitting the stone freezes the bus, plays the explosion sound and spawns an explosion
		// clone; failure follows 2 seconds later.
		Play("hit Stone Car");
		Assert.True(Get<Rigidbody>("BUS").isKinematic && Playing("ExplosionSound") && Get("Explosion(Clone)") != null);
		Play("wait 2");
		Assert.True(Active("LevelFailDialog"));
	}

	[Fact]
	public void DroppedLoadEndsTheLevel()
	{
		Level(1);
		// Here a log, not the bus, enters the drop zone; that ends the level at once and removes
		// the zone.
		Play("enter DropZone Log");
		Assert.True(Active("LevelFailDialog") && Playing("ObjectDropSound") && Get("DropZone") == null);
	}

	[Fact]
	public void FreeModeFailShowsTheBusDropDialog()
	{
		Menu();
		// In free mode a pedestrian hit shows the bus-drop dialog instead of the level-fail dialog
		// and keeps the dashboard.
		Play("click oneScene Sunny", "click BusSelection SelectButtonClicked", "wait 0.2", "enter Pedestrian BUS");
		Assert.True(Active("FreeModeBusDrop") && !Active("LevelFailDialog") && Active("DashBoard"));
	}

	[Fact]
	public void BusIsFrozenAtStartAndTheEngineStartsIt()
	{
		Level(1);
		// The bus is kinematic until the engine starts, and the panel plays its close animation.
		Assert.True(Get<Rigidbody>("BUS").isKinematic && Active("PanelOn") && EngineHost.Playing(Get<Animation>("Panel")) == "panelClose");
		Play("click DashBoard StartEngine");
		Assert.False(Get<Rigidbody>("BUS").isKinematic);
		Assert.True(Active("Panel") && Active("PanelOff") && !Active("PanelOn") && EngineHost.Playing(Get<Animation>("Panel")) == "panelOpen");
		// Starting the engine hides its button, disables that button's animator and starts the
		// seat-belt chime.
		Assert.True(Active("Speedometer") && Active("Race") && !Active("EngineStartButton") && !Get<Animator>("EngineStartButton").enabled);
		Assert.True(Playing("EngineStartSound") && Playing("SeatBeltSound"));
		Play("click DashBoard SeatBelt");
		Assert.True(!Playing("SeatBeltSound") && !Active("SeatBelt"));
		Play("click DashBoard panelClose");
		Assert.True(Active("PanelOn") && !Active("PanelOff"));
	}

	[Fact]
	public void SeatBeltChimeStopsAfterTwentySeconds()
	{
		Level(1);
		// The chime must still play 19.5 seconds after engine start and be stopped by 20.5.
		Play("click DashBoard StartEngine", "wait 19.5");
		Assert.True(Playing("SeatBeltSound"));
		Play("wait 1");
		Assert.False(Playing("SeatBeltSound"));
	}

	[Fact]
	public void IndicatorsSirenAndHorn()
	{
		Level(1);
		Play("click DashBoard LeftIndicatorClicked");
		Assert.True(Active("LeftIndicator") && !Active("RightIndicator") && Active("LeftOff") && Playing("IndicatorSound"));
		Play("click DashBoard rightIndicatorClicked");
		Assert.True(Active("RightIndicator") && !Active("LeftIndicator") && Active("RightOff") && Active("LeftOn"));
		// neutralStart lights both indicators; neutralStop turns both off and stops the indicator
		// sound.
		Play("click DashBoard neutralStart");
		Assert.True(Active("RightIndicator") && Active("LeftIndicator") && Active("NeutralOff") && Active("RightOn"));
		Play("click DashBoard neutralStop");
		Assert.True(!Active("RightIndicator") && !Active("LeftIndicator") && Active("NeutralOn") && !Playing("IndicatorSound"));
		Play("click DashBoard SirenOn", "click DashBoard HornButtonClicked");
		Assert.True(Active("SirenLights") && Active("SirenOff") && Playing("SirenSound") && Playing("HornSound"));
		Play("click DashBoard SirenOff");
		Assert.True(!Active("SirenLights") && Active("SirenOn") && !Playing("SirenSound"));
	}

	[Fact]
	public void LightsAndBeamsDependOnTheBusAndTheNight()
	{
		// Level 3 is one of the night levels in the weather table.
		Level(3);
		Play("click DashBoard frontLightClicked");
		Assert.True(Active("FrontLight") && Active("BackLight") && Active("HighBeam") && !Active("FrontLightOn"));
		// Lamp13's range is 50 with the front lights and 60 with the high beam.
		Assert.Equal(50, Get<Light>("Lamp13").range);
		Play("click DashBoard highBeem");
		Assert.Equal(60, Get<Light>("Lamp13").range);
		Assert.True(Active("FrontLightOff") && !Active("HighBeam"));
		Play("click DashBoard frontLightoff");
		Assert.True(!Active("FrontLight") && !Active("BackLight") && Active("FrontLightOn"));
		// Bus 2 uses the 24 set of lights: Lamp24 gets range 50, Lamp13 only 10, and the back
		// light stays off.
		PlayerPrefs.SetInt("Selected Bus", 2);
		Level(1);
		Assert.True(Active("Indicators24") && !Active("Indicators13") && Active("BackLights24") && !Active("Lights13"));
		Play("click DashBoard frontLightClicked");
		Assert.Equal((50f, 10f), (Get<Light>("Lamp24").range, Get<Light>("Lamp13").range));
		Assert.False(Active("BackLight"));
	}

	[Fact]
	public void PassengerPickUpThenDropOffAndPoliceEscape()
	{
		GameplayScript game = Level(1);
		Play("enter Pickup Car", "wait 3.5");
		Assert.True(!Active("Car") && Active("FakeCar") && Active("PickupCamera") && !Active("Main Camera") && Get<Rigidbody>("BUS").isKinematic);
		Assert.Equal("Take 001", EngineHost.Playing(Get<Animation>("Passenger")));
		Play("wait 3");
		// Three seconds later driving resumes with the drop-off zone and an objective that is one
		// of four texts.
		Assert.True(Active("Car") && Active("Main Camera") && Active("DropOff") && Active("ObjectiveDialog") && Get("Pickup") == null);
		Assert.True(Get("DropOffPassenger").activeInHierarchy && !Active("Passenger") && !Active("DropFill"));
		Assert.Contains(game.objectiveText.text, new[] { "She needs to catch her flight so Hurry Up!!!", "Hurry Up!!! Drive her to the Airport", "Drive the lady to the Airport so she can Catch her flight on time.", "Let's Drive to the Airport and Drop the Lady on time" });
		Play("wait 1");
		Assert.Equal(333.43f, Get("arrowP").transform.eulerAngles.y, 1);
		Play("enter DropOff Car", "wait 3.5");
		// Drop-off plays the same passenger animation at speed -1, backwards, and stops the game
		// while it runs.
		Assert.True(!game.IsGameStarted && !Active("arrowP") && !Active("Car") && Get<Animation>("DropOffPassenger")["Take 001"].speed == -1);
		Assert.Equal("Take 001", EngineHost.Playing(Get<Animation>("DropOffPassenger")));
		Play("wait 3");
		Assert.True(Active("PoliceCar") && Active("PoliceCamera") && game.IsGameStarted);
		Play("wait 3");
		// After two 3-second steps the police chase is on: the passenger runs and the main camera
		// is back.
		Assert.True(DropPassenger.startRunning && !Active("PoliceCamera") && Active("Main Camera"));
		Assert.Contains("Police", game.objectiveText.text);
	}

	[Fact]
	public void FuelStationRefillsForHundredXPOnce()
	{
		// XP 250 pays for one 100 XP refill and leaves 150; fuel is lowered to 0.3 so the refill
		// shows.
		PlayerPrefs.SetInt("XP", 250);
		GameplayScript game = Level(1);
		game.GasFiller.fillAmount = 0.3f;
		float time = game.totalTime;
		// The first stay is cut short at 0.5 seconds; the checks follow 1.6 seconds into the
		// second.
		Play("enter GasStation BUS", "wait 0.5", "exit GasStation BUS", "enter GasStation BUS", "wait 1.6");
		Assert.True(Active("GasFillBar") && Active("GasCamera") && Get<Rigidbody>("BUS").isKinematic);
		Play("wait 3");
		Assert.True(Get<Image>("GasFill").fillAmount > 0.8f);
		Play("wait 2");
		Assert.Equal(1, game.GasFiller.fillAmount, 2);
		// The clock ends 43 seconds above its value before the station although 7.1 seconds of
		// waits have passed, so the refill adds time.
		Assert.Equal(time + 43, game.totalTime, 0);
		// Once full, the station's collider is disabled and the bus released, so a later visit
		// does nothing.
		Assert.False(Get<BoxCollider>("GasStation").enabled || Get<Rigidbody>("BUS").isKinematic);
		Play("wait 1.1");
		Assert.Equal((150, "150"), (PlayerPrefs.GetInt("XP"), Get<Text>("GasXP").text));
		Assert.False(Active("GasFillBar"));
		time = game.totalTime;
		Play("exit GasStation BUS", "enter GasStation BUS", "wait 8.5");
		Assert.Equal(150, PlayerPrefs.GetInt("XP"));
		// The second visit only counts down: 8.5 seconds off the clock and no charge.
		Assert.Equal(time - 8.5f, game.totalTime, 0);
	}

	[Fact]
	public void FuelStationWithoutHundredXPSaysSo()
	{
		// 99 is one short of the 100 XP a refill costs; the warning goes within 4.1 seconds and XP
		// stays untouched.
		PlayerPrefs.SetInt("XP", 99);
		GameplayScript game = Level(1);
		Play("enter GasStation BUS");
		Assert.True(Active("GasNotEnoughCash"));
		Play("wait 4.1");
		Assert.False(Active("GasNotEnoughCash") || Active("GasFillBar"));
		Assert.Equal(99, PlayerPrefs.GetInt("XP"));
	}

	[Fact]
	public void TruckSwitchZoneSwapsInTheTruck()
	{
		Level(1);
		Play("enter TruckSwitch Car", "wait 3.5");
		Assert.True(Active("FakeBus") && !Active("Car") && Active("ParkingCamera"));
		Play("wait 2.6");
		Assert.True(Active("FinalTruck") && Active("Truck1") && Active("FinalParking") && Active("CloseGate") && !Active("OpenGate"));
		Assert.True(!Active("TruckSwitch") && !Active("FakeBus") && Active("Main Camera"));
		Assert.Equal(1, PlayerPrefs.GetInt("CheckPointStatus"));
		// The host logs a SendMessage that has no receiver, and this test expects that line.
		Assert.True(Logged("SendMessage ChangeFinalTruck has no receiver!"));
	}

	[Fact]
	public void CheckpointRestartStartsWithTheLoadedTruck()
	{
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 5);
		// Checkpoint 1 makes level 5 start with the loaded end truck and its objective text.
		PlayerPrefs.SetInt("CheckPointStatus", 1);
		GameplayScript game = Level(5);
		Assert.True(!Active("StartTruck") && Active("EndTruck") && Active("FinalParking"));
		Assert.Equal("Transport the millitary supplies to the destination", game.objectiveText.text);
	}

	[Fact]
	public void TrailerJointAndGoOn()
	{
		GameplayScript game = Level(1);
		// FrontPos is moved to x 5 so that TruckFront's position afterwards shows it was placed
		// there.
		Get("FrontPos").transform.position = new Vector3(5, 0, 5);
		// After the hitch enters twice, both truck parts are hidden, the final truck shown, the
		// trailer attached and IsForward is 0.
		Play("enter Joint Hitch", "enter Joint Hitch");
		Assert.True(!Active("TruckFront") && !Active("TruckBack") && Active("FinalTruck") && Active("ObjectiveDialog") && game.isTrailerAttached);
		Assert.True(Get("Chekpoint") == null && Get<Rigidbody>("TruckFront").isKinematic && Get("TruckFront").transform.position.x == 5);
		Assert.Equal(0, PlayerPrefs.GetInt("IsForward"));
		Play("click Joint GoOn");
		Assert.True(Active("JointCamera") && Active("FinalParking") && PlayerPrefs.GetInt("CheckPointStatus") == 1);
	}

	[Fact]
	public void SoldiersBoardAndTheLevelsTruckStarts()
	{
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 4);
		Level(4);
		// One second lets the soldier move away from z 0 along its spline before boarding.
		Play("wait 1");
		Assert.NotEqual(0, Get("Soldier").transform.position.z);
		Play("enter Boarding Soldier");
		Assert.True(!Active("Soldier") && !Get<SWS.splineMove>("Soldier").enabled && !Active("SeatedSoldierA1") && !Active("SeatedSoldierA2"));
		// Exactly one of the two B seats must show; the test accepts either.
		Assert.Single(new[] { "SeatedSoldierB1", "SeatedSoldierB2" }, Active);
		Assert.False(Get<Rigidbody>("ArmyTruck4").isKinematic);
		Assert.True(Get<Rigidbody>("ArmyTruck3").isKinematic);
	}

	[Fact]
	public void EntranceGateOpensAndCloses()
	{
		Level(1);
		Play("enter EntranceGate BUS");
		// Entering plays the guard's pass animation; the gate opens by 2.1 seconds and a voice
		// plays by 3.1.
		Assert.Equal("gate_pass", EngineHost.Playing(Get<Animation>("GateGuard")));
		Play("wait 2.1");
		Assert.True(EngineHost.GetBool(Get<Animator>("Gate"), "GateOpen") && Get<Animator>("DoorA").enabled);
		Play("wait 1");
		Assert.Single(new[] { "GateVoice1", "GateVoice2" }, Playing);
		Play("exit EntranceGate BUS");
		// Leaving closes the gate and sets door A's Close flag; 2.1 seconds later door A's
		// animator is off.
		Assert.True(!EngineHost.GetBool(Get<Animator>("Gate"), "GateOpen") && EngineHost.GetBool(Get<Animator>("DoorA"), "Close"));
		Play("wait 2.1");
		Assert.False(Get<Animator>("DoorA").enabled || EngineHost.GetBool(Get<Animator>("DoorB"), "DoorBClose"));
		// A 1-second visit followed by 4 seconds outside must also end with the gate closed and
		// door A's animator off.
		Play("enter EntranceGate BUS", "wait 1", "exit EntranceGate BUS", "wait 4");
		Assert.False(EngineHost.GetBool(Get<Animator>("Gate"), "GateOpen") || Get<Animator>("DoorA").enabled);
	}

	[Fact]
	public void CheckpostBarrierAndTrainCrossing()
	{
		Level(1);
		Play("enter Checkpost BUS");
		Assert.Equal("CheckpostAnim", EngineHost.Playing(Get<Animation>("Barrier")));
		Play("exit Checkpost BUS");
		Assert.Equal("ChekpostCloseAnim", EngineHost.Playing(Get<Animation>("Barrier")));
		// The bus entering the crossing does not bring the train; only the train sensor does, and
		// 12 seconds later the train is gone and Barrier1 opens.
		Play("enter TrainCrossing BUS");
		Assert.False(Active("Train"));
		Play("enter TrainCrossing TrainSensor");
		Assert.True(Active("Train"));
		Play("wait 12");
		Assert.False(Active("Train"));
		Assert.Equal("BarrierOpen", EngineHost.Playing(Get<Animation>("Barrier1")));
	}

	[Fact]
	public void LandSlideShakesDropsRocksAndWarningGoes()
	{
		Level(1);
		Vector3 camera = Get("Main Camera").transform.localPosition;
		// The landslide shows the warning, calls Vibrate, which this host only logs, shakes the
		// camera, unfreezes every rock and removes its trigger.
		Play("enter LandSlide Car");
		Assert.True(Active("LandSlideWarning") && Logged("Vibrate") && Get("LandSlide") == null);
		Assert.NotEqual(camera, Get("Main Camera").transform.localPosition);
		Assert.All(Get("Rocks").GetComponentsInChildren<Rigidbody>(), rock => Assert.False(rock.isKinematic));
		Play("wait 1");
		// The shake is over within 1 second, back at the exact starting local position.
		Assert.Equal(camera, Get("Main Camera").transform.localPosition);
		Play("enter WarningEnd Car");
		Assert.True(!Active("LandSlideWarning") && Get("WarningEnd") == null);
	}

	[Fact]
	public void TrafficStopsNearTheBusStartsWithTheGameAndSoundsByDistance()
	{
		Level(1);
		Assert.False(Get<Rigidbody>("StartCar").isKinematic);
		Assert.Equal(0, Get<AudioSource>("TrafficSound").volume);
		Play("wait 40");
		float distance = Vector3.Distance(Get("TrafficCar").transform.position, Get("BUS").transform.position);
		// After 40 seconds the traffic car has stopped 49.5 to 50 units from the bus.
		Assert.InRange(distance, 49.5f, 50);
		// Volume falls linearly to 0 at 150 units: at 50 units it is 1 - 50/150, about 0.67.
		Assert.Equal(1 - distance / 150, Get<AudioSource>("TrafficSound").volume, 2);
		Play("hit Colliding Log");
		Assert.True(Playing("Colliding"));
	}

	[Fact]
	public void BusAndTruckFollowTheSelectedBus()
	{
		// Bus 3 on level 2 gives the Bus3 model and collider type 1; after the hitch, Truck3 with
		// its meshes and CheckIn collider.
		PlayerPrefs.SetInt("Selected Bus", 3);
		PlayerPrefs.SetInt("TotalLevelsUnlocked", 2);
		Level(2);
		Play("wait 0.04");
		Assert.Equal(293.2f, Get("arrowP").transform.eulerAngles.y, 1);
		Assert.True(Active("Bus3") && !Active("Bus1") && !Active("ColliderType2") && Active("ColliderType1"));
		Play("enter Joint Hitch", "wait 0.04");
		Assert.True(Active("Truck3") && !Active("Truck1") && !Active("Driver"));
		Assert.True(Active("TruckMeshes") && !Active("InnerView") && Get<BoxCollider>("CheckIn").enabled);
		Assert.Equal(341.57f, Get("arrowP").transform.eulerAngles.y, 1);
		// Disabling enableSelectedTruck reverses what it showed: meshes hidden, inner view shown,
		// CheckIn collider off.
		Get<enableSelectedTruck>("FinalTruck").enabled = false;
		Assert.True(!Active("TruckMeshes") && Active("InnerView") && !Get<BoxCollider>("CheckIn").enabled);
		PlayerPrefs.SetInt("Selected Bus", 2);
		Level(1);
		Assert.True(Active("Bus2") && !Active("ColliderType1") && !Get<MeshRenderer>("ExtraWheel").enabled);
	}

	[Fact]
	public void FollowersRotatorsTypingAndQuality()
	{
		Level(1);
		(float wheel, float tyre, float turntable) = (Get("Wheel").transform.localEulerAngles.x, Get("Tyre").transform.eulerAngles.x, Get("Turntable").transform.eulerAngles.y);
		Play("wait 1");
		Vector3 bus = Get("BUS").transform.position, camera = Get("Main Camera").transform.position;
		// Followers keep fixed offsets: the minimap camera 350 above the bus, the map dot 50 above
		// the main camera.
		Assert.Equal(bus.y + 350, Get("MiniMapCamera").transform.position.y);
		Assert.Equal(camera.y + 50, Get("MapDot").transform.position.y);
		// Sums are taken modulo 360 to match angles read back in 0 to 360; a wheel at 300 turning
		// 200 more reads 140.
		Assert.Equal((wheel + 200) % 360, Get("Wheel").transform.localEulerAngles.x, 1);
		Assert.Equal((tyre + 250) % 360, Get("Tyre").transform.eulerAngles.x, 1);
		Assert.Equal(turntable + 5, Get("Turntable").transform.eulerAngles.y, 1);
		Assert.Equal(0, Get("WheelMesh").transform.eulerAngles.x);
		// Within the second the typing label has finished its text at volume 0.1, and the memory
		// label stays empty.
		Assert.Equal("Drive safe", Get<Text>("TypingLabel").text);
		Assert.Equal(0.1f, Get<AudioSource>("TypingText").volume);
		Assert.Equal("", Get<Text>("MemoryText").text);
	}

	[Fact]
	public void ScreenScalingFromTheReferenceScreen()
	{
		// With the host's fixed 1280 by 720 screen, 480 and 320 map to 640 and 360, the screen's
		// centre.
		Assert.Equal((640f, 360f), (general.Utils.getX(480), general.Utils.getY(320)));
		Assert.Equal((640f, 360f), (general.Utils.percX(480), general.Utils.percY(320)));
		Assert.Equal(106.67f, general.Utils.getMultiResX(90), 2);
		Assert.Equal(75.94f, general.Utils.getMultiResY(90), 2);
		Vector3 scaled = general.Utils.getVector3(new Vector3(90, 2, 3));
		Assert.Equal((106.67f, 2f, 3f), ((float)System.Math.Round(scaled.x, 2), scaled.y, scaled.z));
		var t = new GameObject("Scaled").transform;
		t.localScale = new Vector3(1.5f, 1, 1);
		t.localPosition = new Vector3(90, 5, 0);
		Assert.Equal(1.78f, general.Utils.getMultiObjectX(t), 2);
		Assert.Equal(2.67f, general.Utils.getMultiObjectY(t), 2);
		// Only the x scale and x position change, by the same factor getMultiResX gives: 1.5
		// becomes 1.78 and 90 becomes 106.67.
		general.Utils.makeMultiresObject(t);
		Assert.Equal((1.78f, 1f, 106.67f, 5f), ((float)System.Math.Round(t.localScale.x, 2), t.localScale.y, (float)System.Math.Round(t.localPosition.x, 2), t.localPosition.y));
		// With this host reporting no network, the connection check gives false.
		Assert.False(general.Utils.isInternetConnected());
	}

	[Fact]
	public void ClickPlacesTheTargetOffTheGround()
	{
		Level(1);
		// x 640 is the middle of the 1280-wide screen; the click target is placed at height 1.5.
		Play("mouse 640 100", "wait 0.04");
		Vector3 target = Get("ClickTarget").transform.position;
		Assert.Equal(1.5f, target.y, 2);
		Assert.Equal(-12.36f, target.z, 1);
		// y 719 is the top edge of the 720-high screen; that click must leave the target where it
		// was.
		Play("mouse 640 719", "wait 0.04");
		Assert.Equal(target, Get("ClickTarget").transform.position);
	}

	[Fact]
	public void MusicOffSilencesTheEngineAndSoundOffTheBrakes()
	{
		Menu();
		// Music and sound are switched off in the menu, and the settings must survive Level's
		// reload from the splash scene.
		Play("click MainMenuScript musicFunction", "click MainMenuScript SoundFunction");
		Level(1);
		// Music off leaves the engine sound stopped and its handler disabled; sound off mutes the
		// brakes and hides the Sound object.
		Assert.False(Playing("BUS") || Get<BusEngineSoundHandler>("BUS").enabled);
		Assert.Equal(0, Get<AudioSource>("BrakeSound").volume);
		Assert.False(Active("Sound"));
		// Even while paused, neither the click sound nor the horn plays.
		Play("click GameplayManager pauseButtonClicked", "click DashBoard HornButtonClicked");
		Assert.False(Playing("ButtonClickSound") || Playing("HornSound"));
	}
}
