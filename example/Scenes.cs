// The scenes, built in code with the real scripts wired as the scene files would wire them.
// Art is blank: empty sprites, textures and materials, and clips with only a name and a length.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.SceneUtils;

/// <summary>
/// Builds each scene as a tree of GameObjects in code. Each builder creates the objects, adds
/// components and fills their public fields, so components that refer to one another share the same
/// instances.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sets the count of level locks, level roots, spawn points, time limits, XP values and army
	/// trucks, which line up by index. With 25, index 24 is Lock25, Level25, Spawn25 and
	/// ArmyTruck25.
	/// </summary>
	public const int Levels = 25;

	/// <summary>
	/// Program calls this before EngineHost.Load(0); each name is paired with the method that
	/// builds that scene.
	/// </summary>
	public static void Register()
	{
		EngineHost.Register("Splash", Splash);
		EngineHost.Register("MainMenu", MainMenu);
		EngineHost.Register("GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is attached before SetActive, so activeInHierarchy reflects both the flag and the
	/// parent. An inactive object still exists, but Show skips it and GameObject.Find, which the
	/// click command uses, cannot reach it.
	/// </summary>
	static GameObject O(string name, GameObject parent = null, bool active = true, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the added component rather than the object, so callers reach the object through its
	/// gameObject. A component added to an inactive object gets no Awake until the object becomes
	/// active.
	/// </summary>
	static T C<T>(string name, GameObject parent = null, bool active = true) where T : Component => O(name, parent, active).AddComponent<T>();

	/// <summary>
	/// Numbering starts at 1 and the array keeps creation order. For example, Many("Lock", 3, p)
	/// makes Lock1, Lock2 and Lock3 under p, so index i holds the object named i + 1.
	/// </summary>
	static GameObject[] Many(string name, int count, GameObject parent, bool active = true)
		=> Enumerable.Range(1, count).Select(i => O(name + i, parent, active)).ToArray();

	/// <summary>
	/// Wraps a 1×1 texture in a sprite that covers the whole texture, with a centre pivot. The
	/// texture carries the given name.
	/// </summary>
	static Sprite Blank(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

	/// <summary>
	/// Any Animation already on the object is reused, so repeated calls add clips to one component.
	/// Each clip gets only a name and a length. The component is returned so a caller can Play a
	/// clip straight away, as the soldier does.
	/// </summary>
	static Animation Clips(GameObject go, params (string name, float length)[] clips)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (var clip in clips)
			EngineHost.AddClip(animation, clip.name, clip.length);
		return animation;
	}

	/// <summary>
	/// Only the Animator is added; no controller or states are given here.
	/// </summary>
	static GameObject Animated(string name, GameObject parent, bool active = true)
	{
		GameObject go = O(name, parent, active);
		go.AddComponent<Animator>();
		return go;
	}

	static GameObject Button(string name, GameObject parent, bool active = true)
	{
		GameObject go = O(name, parent, active);
		go.AddComponent<Button>();
		return go;
	}

	/// <summary>
	/// Both scenes build their loading screen here. It starts inactive, and its 400×40 rect at
	/// (480, 320) matches the size of its two progress textures.
	/// </summary>
	static LoadingScript Loading(GameObject parent)
	{
		LoadingScript loading = C<LoadingScript>("Loading", parent, false);
		loading.emptyProgressBar = new Texture2D(400, 40);
		loading.fullProgressBar = new Texture2D(400, 40);
		(loading.x, loading.y, loading.width, loading.height) = (480, 320, 400, 40);
		return loading;
	}

	/// <summary>
	/// The splash scene is a single object carrying SplashVideo.
	/// </summary>
	static void Splash() => O("Splash").AddComponent<SplashVideo>();

	static void MainMenu()
	{
		// The music and click sources are made once and handed to the menu, level, bus and panel
		// scripts, so they all drive the same AudioSource objects.
		GameObject music = C<AudioSource>("MenuMusic").gameObject, click = C<AudioSource>("ButtonClickSound").gameObject;
		MainMenuScript menu = C<MainMenuScript>("MainMenuScript");
		oneScene panels = C<oneScene>("oneScene");
		GameObject canvas = O("Canvas");

		GameObject main = O("MainMenu", canvas);
		// Of the main panel's buttons, only RateButton starts inactive.
		menu.PlayButton = Animated("PlayButton", main);
		menu.SettingButton = O("SettingButton", main);
		menu.RateButton = O("RateButton", main, false);
		menu.aboutUsButton = O("aboutUsButton", main);
		Animated("carselection", main);
		Animated("rate", main);
		C<AudioSource>("ScrollSound", main);

		// The rate dialog starts active with its four animated children.
		menu.RateDialog = O("RateDialog", canvas);
		foreach (string name in new[] { "RateLogo", "RateButton", "NotnowButton", "FeedBackButton" })
			Animated(name, menu.RateDialog);

		// The settings dialog starts hidden. Both halves of each sound and music on/off pair start
		// active here.
		menu.SettingDialogue = O("SettingDialogue", canvas, false);
		GameObject settings = O("Bg", menu.SettingDialogue);
		O("RateUS", settings);
		O("moregames (1)", settings).transform.localPosition = new Vector3(120, -160, 0);
		menu.soundOn = O("SoundOn", settings);
		menu.soundOff = O("SoundOff", settings);
		menu.musicOn = O("MusicOn", settings);
		menu.musicOff = O("MusicOff", settings);

		// The nesting is Store/Scroll/Viewport/Content. The parent.parent walk from Content
		// reaches Scroll, so changing the nesting moves the ScrollRect.
		GameObject store = O("Store", canvas, false);
		GameObject content = O("Content", O("Viewport", O("Scroll", store)));
		content.transform.parent.parent.gameObject.AddComponent<ScrollRect>();
		// The order of items matters. Index 0 goes to levels.Button_unlockelevels and to the bus
		// script's level button, and indices 1 to 5 go to its remaining purchase buttons in the
		// same order.
		menu.RemoveAds = Button("RemoveAds", content, false);
		GameObject[] items = new[] { "UnlockAllLevels", "UnlockAllBuses", "cash750", "cash1750", "cash5000", "Unlock every thing" }.Select(n => Button(n, content)).ToArray();

		GameObject offers = O("Offers", canvas);
		menu.inappDialogue_everything = O("inappDialogue_everything", offers);
		O("privacy", offers);
		O("Unlockeverything", offers);
		// The menu and the bus script share this sheet and this loading screen.
		menu.inAppSheet = O("inAppSheet", canvas, false);
		menu.Loading = Loading(canvas).gameObject;
		menu.buttonClickSound = click;
		menu.MM = music;
		menu.Sound = C<AudioSource>("Sound").gameObject;
		menu.Music = C<AudioSource>("Music").gameObject;

		// These two panels carry no components; only oneScene holds them.
		GameObject mode = O("ModeSelection", canvas, false), weather = O("WeatherSelection", canvas, false);

		// The level locks end up three levels deep, under LevelSelection/Canvas/bg/bg, next to the
		// unlock and navigation buttons.
		GameObject levelPanel = O("LevelSelection", canvas, false);
		LevelSelectionScript levels = levelPanel.AddComponent<LevelSelectionScript>();
		levels.buttonClickSound = C<AudioSource>("LevelClickSound", levelPanel).gameObject;
		GameObject levelList = O("bg", O("bg", O("Canvas", levelPanel)));
		levels.unlockbutton = O("unlockAllLevels", levelList);
		O("unlockLevelsDilaogue", levelList);
		levels.Locks = Many("Lock", Levels, levelList);
		Animated("backButton", levelList);
		Animated("Selectbutton", levelList);
		// The level script gets the shared music, loading screen and panel switcher.
		levels.MM = music;
		levels.loading = menu.Loading;
		levels.changeScene = panels;
		levels.Button_unlockelevels = items[0];

		// The bus panel's controls sit under BusSelection/Canvas/GameObject, and the bus models
		// sit separately under Buses.
		GameObject busPanel = O("BusSelection", canvas, false);
		TaxiSelectionScript buses = busPanel.AddComponent<TaxiSelectionScript>();
		GameObject busUi = O("GameObject", O("Canvas", busPanel));
		buses.VideoButton = O("WatchVideo", busUi);
		buses.unlockAllButton = Button("Unlockall", busUi);
		O("unlockBusDilaogue", busUi);
		// The arrow buttons get an Image besides the Animator that Animated adds.
		buses.leftButton = Animated("Left", busUi);
		buses.leftButton.AddComponent<Image>();
		buses.rightButton = Animated("Right", busUi);
		buses.rightButton.AddComponent<Image>();
		buses.lockedImg = O("Locked", busUi, false);
		buses.SelectButton = O("SelectButton", busUi);
		buses.XPText = C<Text>("XP", busUi);
		buses.costText = C<Text>("Cost", busUi);
		buses.notEnoughcashDialogue = O("NotEnoughCash", busUi, false);
		// Stats, cost and the Bus children number six each and line up by index. Cost rises by
		// 1500 per step, so index 3 costs 4500 and index 5 costs 7500.
		buses.Stats = Many("Stats", 6, busUi, false);
		buses.cost = new[] { 0, 1500, 3000, 4500, 6000, 7500 };
		buses.buses = O("Buses", busPanel);
		Many("Bus", 6, buses.buses);
		buses.slidersound = C<AudioSource>("SliderSound", busPanel);
		buses.loading = menu.Loading;
		buses.buttonClickSound = click;
		buses.MM = music;
		buses.inAppSheet = menu.inAppSheet;
		buses.store = store;
		// The bus script holds the level and menu scripts, and the menu gets the bus script back
		// at the end of this block, so the two refer to each other.
		buses.LSS = levels;
		buses.MMS = menu;
		buses.oneSceneHandler = panels;
		(buses.Button_unlockelevels, buses.Button_unlockebusses, buses.Button_750, buses.Button_1750, buses.Button_5000, buses.Button_unlockeverything) = (items[0], items[1], items[2], items[3], items[4], items[5]);
		buses.Button_removeAds = menu.RemoveAds;
		menu.TSS = buses;

		// oneScene gets each panel. The menu camera it gets is also the one whose transform the
		// bus script turns.
		panels.MainMenu = main;
		panels.ModeSelection = mode;
		panels.WeatherSelection = weather;
		panels.LevelSelection = levelPanel;
		panels.BusSelection = busPanel;
		panels.buttonClickSound = click;
		panels.MainMenucam = O("MainMenuCam");
		buses.camera = panels.MainMenucam.transform;
		// Both in-app dialogs start hidden.
		panels.inappDialogue_Levels = O("inappDialogue_Levels", canvas, false);
		panels.inappDialogue_Buses = O("inappDialogue_Buses", canvas, false);

		aboutUsScript about = C<aboutUsScript>("aboutUs");
		about.aboutUsDialogue = O("aboutUsDialogue", canvas, false);
		// The about dialog is given the settings dialog and the store as its other dialogs.
		about.otherDilogues = new[] { menu.SettingDialogue, store };
		C<NextAnim>("NextAnim");
	}

	static void GamePlay()
	{
		// Every field of GameplayScript set below is wired to the objects this method creates.
		GameplayScript game = C<GameplayScript>("GameplayManager");
		O("MAIN");
		// The MainCamera tag lets Camera.main find this camera. It sits at (0, 10, -20) and is
		// pitched 30 degrees down.
		GameObject cameraObject = O("Main Camera", tag: "MainCamera");
		cameraObject.transform.position = new Vector3(0, 10, -20);
		cameraObject.transform.eulerAngles = new Vector3(30, 0, 0);
		game.main_cam = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<Skybox>();
		cameraObject.AddComponent<CameraShake>();
		game.MainCamera = cameraObject;
		// The animated camera and the three weather effects start inactive.
		game.animatedCam = C<Camera>("AnimatedCamera", null, false);
		game.animatedCam.gameObject.AddComponent<Skybox>();
		game.directionalLight = C<Light>("Directional Light").gameObject;
		game.Rain = O("Rain", null, false);
		game.SnowFall = O("SnowFall", null, false);
		game.ThunderStorm = O("ThunderStorm", null, false);
		(game.DaySkyBox, game.nightSkyBox, game.SkyBox) = (new Material { name = "Day" }, new Material { name = "Night" }, new Material { name = "Sky" });
		(game.currentMat, game.fakeCarMat) = (new Material(), new Material());
		(game.control1, game.control2, game.gearF, game.gearR) = (Blank("control1"), Blank("control2"), Blank("gearF"), Blank("gearR"));

		// The bus is tagged "Bus" and given a 3×3×10 box collider. AllEngineSounds stops every
		// AudioSource on it and its children, including the brake sound added under it later.
		GameObject bus = O("BUS", tag: "Bus");
		Rigidbody busBody = bus.AddComponent<Rigidbody>();
		bus.AddComponent<BoxCollider>().size = new Vector3(3, 3, 10);
		bus.AddComponent<BusEngineSoundHandler>().engineSound = bus.AddComponent<AudioSource>();
		bus.AddComponent<AllEngineSounds>();
		bus.AddComponent<EVP.VehicleStandardInput>();
		bus.AddComponent<EVP.RigidbodyPause>();
		// The "Car" child is the object passed to the zones as PlayerTaxi and Car.
		GameObject car = O("Car", bus, tag: "Car");
		car.AddComponent<BoxCollider>();
		// The three bus variants start inactive.
		SelectedBus selected = bus.AddComponent<SelectedBus>();
		(selected.Bus1, selected.Bus2, selected.Bus3) = (O("Bus1", bus, false), O("Bus2", bus, false), O("Bus3", bus, false));
		selected.ExtraWheels = new[] { O("ExtraWheel", bus) };
		selected.ExtraWheels[0].AddComponent<MeshRenderer>();
		selected.ColliderType1 = new[] { O("ColliderType1", bus) };
		selected.ColliderType2 = new[] { O("ColliderType2", bus) };
		game.BUS = bus;

		GameObject canvas = O("Canvas");
		// The dialog is assigned inside the parent argument, so it exists before its Text child is
		// added under it.
		game.objectiveText = C<Text>("ObjectiveText", game.ObjectiveDialog = O("ObjectiveDialog", canvas, false));
		game.pauseDialog = O("PauseDialog", canvas, false);
		game.LevelFailDialog = O("LevelFailDialog", O("FailDialogs", canvas), false);
		game.GameOverText = C<Text>("GameOverText", game.LevelFailDialog);
		game.FreeModeBusDrop = O("FreeModeBusDrop", canvas, false);
		game.LevelFailFuelDialog = O("LevelFailFuelDialog", canvas, false);
		game.LevelCompleteDialog = O("LevelCompleteDialog", canvas, false);
		game.levelCopmText = C<Text>("LevelCompleteText", game.LevelCompleteDialog);
		game.WatchVideoDialogue = O("WatchVideoDialogue", canvas, false);
		game.WatchVideoButton = C<Image>("WatchVideoButton", game.WatchVideoDialogue).gameObject;
		game.loading = Loading(canvas).gameObject;
		// controls and controlsArr hold the same array instance, so a change through one shows in
		// the other.
		game.controls = game.controlsArr = new[] { O("Controls1", canvas, false), O("Controls2", canvas, false) };
		game.PauseButton = O("PauseButton", canvas);
		// PauseButton is held both in its own field and in remainingControls.
		game.remainingControls = new[] { game.PauseButton, O("MapButton", canvas), O("HornButton", canvas) };
		game.ControlsButton = O("ControlsButton", canvas);
		game.ControlsButton.AddComponent<Image>();
		game.TimeBar = O("TimeBar", canvas, false);
		game.TimeText = C<Text>("TimeText", game.TimeBar);
		game.GasBar = O("GasBar", canvas, false);
		game.GasFiller = C<Image>("GasFiller", game.GasBar);
		game.GearButton = C<Image>("GearButton", canvas);
		game.Map = O("Map", canvas);
		game.playerdot = O("PlayerDot", game.Map);
		// The arrow is a child of the bus, so it moves with it. Its targets are set once the zones
		// exist.
		game.Arrow = O("arrowP", bus);
		ArrowHandlerScript arrow = game.Arrow.AddComponent<ArrowHandlerScript>();

		game.ReverseSound = C<AudioSource>("ReverseSound").gameObject;
		game.buttonClickSound = C<AudioSource>("ButtonClickSound").gameObject;
		game.LevelCompelete = C<AudioSource>("LevelCompleteSound").gameObject;
		game.LevelFail = C<AudioSource>("LevelFailSound").gameObject;
		game.brakeSound = C<AudioSource>("BrakeSound", bus).gameObject;
		// Sound, Music and GP are bare objects with no components. The explosion source below is
		// not assigned to any field.
		game.Sound = O("Sound");
		game.Music = O("Music");
		game.GP = O("GP");
		C<AudioSource>("ExplosionSound");

		// Levels start hidden and spawn points start active. Time is 100 + 20i, so level 1 gets
		// 120 and level 25 gets 600. XP is 100i, so level 1 gets 100 and level 25 gets 2500.
		game.levels = Many("Level", Levels, null, false);
		game.SpownPoint = Many("Spawn", Levels, null);
		game.levelTime = Enumerable.Range(1, Levels).Select(i => 100f + 20 * i).ToArray();
		game.xpEachLevel = Enumerable.Range(1, Levels).Select(i => 100 * i).ToArray();
		ArmySettingInTruck[] trucks = new ArmySettingInTruck[Levels];
		for (int i = 0; i < Levels; i++)
		{
			// Spawn i sits at x = 100i, so Spawn1 is at 0 and Spawn25 at 2400.
			game.SpownPoint[i].transform.position = new Vector3(100 * i, 0, 0);
			// Each truck's field points at its own object, so startTruck turns physics on for that
			// truck alone. The truck stays inactive in the hierarchy until its level root is
			// activated.
			trucks[i] = C<ArmySettingInTruck>("ArmyTruck" + (i + 1), game.levels[i]);
			trucks[i].truck = trucks[i].gameObject;
			trucks[i].gameObject.AddComponent<Rigidbody>().isKinematic = true;
		}
		game.SpawnPointsFreeMode = Many("FreeSpawn", 3, null);
		// These are empty arrays, not null.
		game.ArmyTroops = new GameObject[0];
		game.logsToCarry = new GameObject[0];

		// This runs after GearButton is set, because DashBoard reads game.GearButton.gameObject;
		// moving it earlier throws a NullReferenceException.
		DashBoard(game, canvas, bus);

		// The trigger zones, each with the objects it reaches.
		GameObject fakeCar = O("FakeCar", null, false), passenger = O("Passenger"), pickupCamera = O("PickupCamera", null, false);
		// The fake car and the passenger each get a 3-long "Take 001" clip.
		Clips(fakeCar, ("Take 001", 3));
		Clips(passenger, ("Take 001", 3));
		// The tagged destination is 300 ahead on z and carries the parking zone with its fill
		// image.
		GameObject destination = O("Destination", tag: "Destination");
		destination.transform.position = new Vector3(0, 0, 300);
		ParkingScript parking = Zone<ParkingScript>(destination);
		parking.parkingfill = C<Image>("ParkingFill", canvas);
		parking.parkingfill.sprite = Blank("parkingFill");

		// The drop zone starts inactive at (-40, 0, 80). The pickup zone names it as its
		// DropPosition.
		GameObject dropOff = O("DropOff", null, false);
		dropOff.transform.position = new Vector3(-40, 0, 80);
		DropPassenger drop = Zone<DropPassenger>(dropOff);
		(drop.parkingfill, drop.PlayerTaxi, drop.FakeCar, drop.MainCamera, drop.PassengerPickingCamera, drop.Passenger, drop.Arrow)
			= (C<Image>("DropFill", canvas, false), car, fakeCar, cameraObject, pickupCamera, O("DropOffPassenger", dropOff), game.Arrow);
		// The drop zone's own passenger, a child of the drop zone, gets the same clip.
		Clips(drop.Passenger, ("Take 001", 3));
		(drop.PoliceCamera, drop.PoliceCar) = (O("PoliceCamera", null, false), O("PoliceCar", null, false));
		// The pickup zone shares the car, fake car, main camera, pickup camera and arrow with the
		// drop zone.
		PassengerPicking pickup = Zone<PassengerPicking>(O("Pickup"));
		(pickup.parkingfill, pickup.PlayerTaxi, pickup.FakeCar, pickup.MainCamera, pickup.PassengerPickingCamera, pickup.Passenger, pickup.arrow)
			= (C<Image>("PickupFill", canvas), car, fakeCar, cameraObject, pickupCamera, passenger, game.Arrow);
		pickup.DropPosition = dropOff;
		pickup.transform.position = new Vector3(30, 0, 30);
		// The arrow's index starts at -1, so Start aims at the pickup. The next
		// ChangeTargetTransform moves it to the destination, and later calls leave it there.
		arrow.targets = new[] { pickup.transform, destination.transform };

		// finalParking is shared by the truck switch, the checkpoint and the joint.
		GameObject finalParking = O("FinalParking", null, false), finalTruck = O("FinalTruck", null, false);
		FinalSelectedBus finalBus = finalTruck.AddComponent<FinalSelectedBus>();
		finalBus.buses = Many("Truck", 3, finalTruck, false);
		(finalBus.Driver, finalBus.Indicators) = (O("Driver", finalTruck), O("Indicators", finalTruck));
		SwitchToTruck switcher = Zone<SwitchToTruck>(O("TruckSwitch"));
		GameObject fakeBus = O("FakeBus", null, false);
		// The parking animator starts disabled, with a 2-long Park state and a 0-long End state.
		Animator parkingAnimation = fakeBus.AddComponent<Animator>();
		parkingAnimation.enabled = false;
		EngineHost.AddStates(parkingAnimation, ("Park", 2), ("End", 0));
		(switcher.parkingfill, switcher.Car, switcher.FakeCar, switcher.FakeCar2, switcher.FinalParking, switcher.playerDot)
			= (C<Image>("SwitchFill", canvas), car, fakeBus, finalTruck, finalParking, game.playerdot);
		(switcher.closeGate, switcher.openGate, switcher.MainCamera, switcher.ParkingCamera)
			= (O("CloseGate", null, false), O("OpenGate"), cameraObject, O("ParkingCamera", null, false));

		// Only the start truck is active; the end truck and final position start out of play.
		CheckPointScript checkpoint = C<CheckPointScript>("Chekpoint");
		(checkpoint.StartTruck, checkpoint.EndTruck, checkpoint.FinalPostion) = (O("StartTruck"), O("EndTruck", null, false), finalParking);
		// Only the front part gets a Rigidbody. The Hitch is a separate object tagged "Joint" with
		// a collider.
		JointScript joint = Zone<JointScript>(O("Joint"));
		(joint.Front, joint.Back, joint.cameraView, joint.FrontPos, joint.FinalTruck, joint.ParkingPosition)
			= (O("TruckFront"), O("TruckBack"), O("JointCamera"), O("FrontPos"), finalTruck, finalParking);
		joint.Front.AddComponent<Rigidbody>();
		O("Hitch", tag: "Joint").AddComponent<BoxCollider>();

		// The boarding zone is tagged SetAnim and gets every level's truck script, so a truck's
		// index matches its level.
		ChangeAnimation boarding = Zone<ChangeAnimation>(O("Boarding", tag: "SetAnim"));
		boarding.paths = new[] { Path("SoldierPath1", new Vector3(0, 0, 10)), Path("SoldierPath2", new Vector3(10, 0, 0)) };
		boarding.armyScript = trucks;
		boarding.armyPersonsTruck1 = Many("SeatedSoldierA", 2, null, false);
		boarding.armyPersonsTruck2 = Many("SeatedSoldierB", 2, null, false);
		// The soldier follows SoldierPath1, the same PathManager as paths[0], and starts its walk
		// clip at once.
		GameObject soldier = O("Soldier", tag: "ArmyPerson");
		soldier.AddComponent<BoxCollider>();
		soldier.AddComponent<splineMove>().SetPath(boarding.paths[0]);
		Clips(soldier, ("walk", 1)).Play("walk");

		// Each of these zones needs just one linked object.
		Zone<CollisiionDetection>(O("Water")).WaterSplash = O("WaterSplash");
		C<StoneHit>("Stone").explosion = O("Explosion").transform;
		Zone<collideWithHumen>(O("Pedestrian")).GPScript = game;
		Zone<ObjectDropScript>(O("DropZone")).objectDrop = C<AudioSource>("ObjectDropSound").gameObject;
		// The log is tagged "hurdle".
		O("Log", tag: "hurdle").AddComponent<BoxCollider>();
		C<AudioSource>("Colliding").gameObject.AddComponent<Colliding>();

		// The gas fill bar and its camera start inactive, and the bus camera is the main camera.
		GasFillingHandler gas = Zone<GasFillingHandler>(O("GasStation"));
		(gas.gasBar, gas.animCamera, gas.BusCamera, gas.bus) = (O("GasFillBar", canvas, false), O("GasCamera", null, false), cameraObject, bus);
		gas.gasfilling = C<Image>("GasFill", gas.gasBar);
		(gas.xpText, gas.NotEnoughCash) = (C<Text>("GasXP", canvas), O("GasNotEnoughCash", canvas, false));

		// The guard gets two clips.
		CheckPointAtEntrance entrance = Zone<CheckPointAtEntrance>(O("EntranceGate"));
		entrance.ArmyPerson = O("GateGuard");
		Clips(entrance.ArmyPerson, ("gate_pass", 2), ("Take 001", 2));
		(entrance.gate, entrance.DoorA, entrance.DoorB) = (Animated("Gate", null), Animated("DoorA", null), Animated("DoorB", null));
		// The chained assignment disables DoorB's animator, then DoorA's; the gate's animator
		// stays enabled.
		entrance.DoorA.GetComponent<Animator>().enabled = entrance.DoorB.GetComponent<Animator>().enabled = false;
		entrance.GateOpeneingVoiceOver = new[] { C<AudioSource>("GateVoice1"), C<AudioSource>("GateVoice2") };
		// The barrier's open and close clips are driven by the checkpost zone.
		GameObject barrier = O("Barrier");
		Clips(barrier, ("CheckpostAnim", 1), ("ChekpostCloseAnim", 1));
		Zone<CheckpostTrigger>(O("Checkpost")).CheckpostTriger = barrier;
		// The train starts hidden, and each barrier gets a 2-long BarrierOpen clip.
		TrainMovement train = Zone<TrainMovement>(O("TrainCrossing"));
		(train.Train, train.Barrier1, train.Barrier2) = (O("Train", null, false), O("Barrier1"), O("Barrier2"));
		Clips(train.Barrier1, ("BarrierOpen", 2));
		Clips(train.Barrier2, ("BarrierOpen", 2));
		// The sensor is tagged "snow".
		O("TrainSensor", tag: "snow").AddComponent<BoxCollider>();

		// The rocks are kinematic, so they hold still until something switches physics on.
		LandSliding slide = Zone<LandSliding>(O("LandSlide"));
		slide.RockParnet = O("Rocks");
		foreach (GameObject rock in Many("Rock", 3, slide.RockParnet))
			rock.AddComponent<Rigidbody>().isKinematic = true;
		// LandSliding and RemoveWarning share one warning object.
		slide.Warning = O("LandSlideWarning", null, false);
		Zone<RemoveWarning>(O("WarningEnd")).warning = slide.Warning;
		Zone<PassengerDeactivatorTrigger>(O("PassengerDeactivator"));

		// Traffic, followers and the small helpers.
		GameObject traffic = O("TrafficCar");
		// The car is placed on the first of its path's three waypoints, which run from z = 200
		// through 0 to -200.
		traffic.transform.position = new Vector3(0, 0, 200);
		traffic.AddComponent<Rigidbody>();
		traffic.AddComponent<splineMove>().SetPath(Path("TrafficPath", new Vector3(0, 0, 200), new Vector3(0, 0, 0), new Vector3(0, 0, -200)));
		traffic.AddComponent<StopMovingCars>().bus = bus.transform;
		// The sound object measures between the bus and the traffic car.
		DistanceOfObjects distance = C<DistanceOfObjects>("TrafficSound");
		distance.gameObject.AddComponent<AudioSource>();
		(distance.target1, distance.target2) = (bus, traffic);
		StopAndStartCar starter = C<StopAndStartCar>("StartCar");
		// The starter's car is its own kinematic object.
		starter.car = starter.gameObject;
		starter.gameObject.AddComponent<Rigidbody>().isKinematic = true;

		// The minimap camera follows the bus's transform.
		C<followMiniMap>("MiniMapCamera").target = bus.transform;
		C<FollowCam>("MapDot");
		C<WheelRotate>("Wheel");
		C<moveTyre>("Tyre");
		C<RotateCar>("Turntable");
		// The wheel collider and the mesh it turns are separate objects.
		RotateWheelUsingWheelCollider wheel = C<RotateWheelUsingWheelCollider>("WheelCollider");
		wheel.gameObject.AddComponent<WheelCollider>();
		wheel.wheel = O("WheelMesh");
		TextAnimation typing = C<TextAnimation>("TypingText");
		typing.gameObject.AddComponent<AudioSource>();
		(typing.arr, typing.MyText) = ("Drive safe", C<Text>("TypingLabel", canvas));
		changeQualityAtRunTime quality = C<changeQualityAtRunTime>("Quality");
		(quality.memorySize, quality.CPU, quality.DirectionalLight, quality.mainCamera) = (C<Text>("MemoryText", canvas), C<Text>("CpuText", canvas), game.directionalLight, cameraObject);
		GUIManager miniMap = C<GUIManager>("MiniMapGUI");
		(miniMap.miniMapRenderTexture, miniMap.MiniMapMaterial) = (new RenderTexture(), new Material());
		GameObject road = O("Road");
		road.AddComponent<RoadCollisionDetection>();
		road.AddComponent<LockPosition>();
		busSpeed speed = road.AddComponent<busSpeed>();
		(speed.speed, speed.RPM, speed.RPMSOund) = (C<Text>("SpeedText", canvas), C<Image>("RpmGauge", canvas), C<AudioSource>("RpmSound"));
		// The 1000×1×1000 box centred at y = -0.5 puts its top face at y = 0, the ground plane.
		GameObject ground = O("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		C<PlaceTargetWithMouse>("ClickTarget");

		// The check-in collider starts disabled, and the truck's arrow target is the bus's arrow
		// script.
		enableSelectedTruck truckSelect = finalTruck.AddComponent<enableSelectedTruck>();
		(truckSelect.TruckMeshes, truckSelect.InnerView, truckSelect.ArrowTarget) = (O("TruckMeshes", finalTruck, false), O("InnerView", finalTruck), arrow);
		truckSelect.checkInColliders = new[] { O("CheckIn", finalTruck) };
		truckSelect.checkInColliders[0].AddComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Every zone gets a default box collider and a mesh renderer before its script, and the script
	/// is returned. The collider is not made a trigger here.
	/// </summary>
	static T Zone<T>(GameObject zone) where T : Component
	{
		zone.AddComponent<BoxCollider>();
		zone.AddComponent<MeshRenderer>();
		return zone.AddComponent<T>();
	}

	/// <summary>
	/// Waypoints are children of the path, named from 0 in the order of the points.
	/// Path("SoldierPath1", (0, 0, 10)) makes SoldierPath1Point0 at z = 10.
	/// </summary>
	static PathManager Path(string name, params Vector3[] points)
	{
		PathManager path = C<PathManager>(name);
		path.waypoints = points.Select((p, i) => { GameObject point = O(name + "Point" + i, path.gameObject); point.transform.position = p; return point.transform; }).ToArray();
		return path;
	}

	/// <summary>
	/// Each on/off pair starts with the "on" object active and the "off" object hidden.
	/// </summary>
	static void DashBoard(GameplayScript game, GameObject canvas, GameObject bus)
	{
		GameObject board = O("DashBoard", canvas);
		DashBoardControls dash = board.AddComponent<DashBoardControls>();
		game.DashBoard = board;
		dash.bus = bus;
		dash.Speedometer = O("Speedometer", board, false);
		dash.race = O("Race", board);
		dash.race1 = O("Race1", board);
		dash.gear_button = game.GearButton.gameObject;
		dash.engineStarUi = Animated("EngineStartButton", board);
		dash.SeatBeltUI = O("SeatBelt", board);
		dash.warningText = C<Text>("WarningText", board);
		// These are the same instances as Speedometer and Race.
		dash.hidenItemsBeforeStart = new[] { dash.Speedometer, dash.race };
		(dash.LeftIndicator, dash.rightIndicator) = (O("LeftIndicator", bus, false), O("RightIndicator", bus, false));
		(dash.leftOn, dash.leftOff, dash.rightOn, dash.rightOff) = (O("LeftOn", board), O("LeftOff", board, false), O("RightOn", board), O("RightOff", board, false));
		(dash.neutralOn, dash.neutralOff) = (O("NeutralOn", board), O("NeutralOff", board, false));
		(dash.frontLIghtUI, dash.lowBeemUI, dash.highBeemUI) = (O("FrontLightUI", board), O("LowBeam", board, false), O("HighBeam", board, false));
		(dash.frontLIghtOn, dash.frontLIghtOff) = (O("FrontLightOn", board), O("FrontLightOff", board, false));
		(dash.SirenOnUi, dash.SirenOffUi) = (O("SirenOn", board), O("SirenOff", board, false));
		dash.panel = O("Panel", board, false);
		// The hidden panel gets 0.5-long open and close clips.
		Clips(dash.panel, ("panelOpen", 0.5f), ("panelClose", 0.5f));
		(dash.panel_on, dash.panel_off) = (C<Image>("PanelOn", board).gameObject, O("PanelOff", board));

		// The front lights start hidden under the bus; each pair group holds one Light.
		dash.frontLight = O("FrontLight", bus, false);
		dash.frontLightFOr1And3 = O("Lights13", dash.frontLight);
		dash.frontLightFOr2And4 = O("Lights24", dash.frontLight);
		C<Light>("Lamp13", dash.frontLightFOr1And3);
		C<Light>("Lamp24", dash.frontLightFOr2And4);
		dash.BackLight = O("BackLight", bus, false);
		(dash.IndicatorFOr1And3, dash.IndicatorFOr2And4) = (O("Indicators13", bus), O("Indicators24", bus));
		(dash.IndicatorFOr1And3Left, dash.IndicatorFOr1And3Right) = (O("Indicator13Left", bus), O("Indicator13Right", bus));
		(dash.IndicatorFOr2And4Left, dash.IndicatorFOr2And4Right) = (O("Indicator24Left", bus), O("Indicator24Right", bus));
		(dash.BackLights1and3, dash.BackLights2and4) = (O("BackLights13", bus), O("BackLights24", bus));
		// The siren lights start hidden. The directional light is the one GameplayScript also
		// holds.
		dash.SirenLights = O("SirenLights", bus, false);
		dash.directionalLight = game.directionalLight;
		// The dashboard's sound sources are all children of the board.
		dash.indicatorSound = C<AudioSource>("IndicatorSound", board).gameObject;
		dash.SeatBeltSound = C<AudioSource>("SeatBeltSound", board).gameObject;
		dash.engineStart = C<AudioSource>("EngineStartSound", board).gameObject;
		dash.SirenSound = C<AudioSource>("SirenSound", board).gameObject;
		dash.hornSound = C<AudioSource>("HornSound", board).gameObject;
	}
}
