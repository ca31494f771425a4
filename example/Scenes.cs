// The scenes, made in code as the scene files would be: the objects, names and tags that the scripts
// look up, their components and public fields, and the UI wired to the scripts' public methods.
// Art and sounds are blank named placeholders. Build index 0 is the loading scene.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Scenes take build indices in the order registered here, so LoadingScene is index 0 and
		// MainMenu index 1.
		Engine.RegisterScene("LoadingScene", Loading);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("LevelSelectionSceneNew", LevelSelection);
		// Both names build the same level selection scene.
		Engine.RegisterScene("LevelSelectionScene", LevelSelection);
		Engine.RegisterScene("SelectRobot", SelectRobot);
		for (int level = 1; level <= 10; level++)
		{
			// A fresh copy for each pass: a lambda capturing level itself would share the one loop
			// variable and see 11 after the loop ends.
			int number = level;
			// Registers SteelCityFighterAttackScene1 to SteelCityFighterAttackScene10, each
			// building a round for its own level number.
			Engine.RegisterScene("SteelCityFighterAttackScene" + number, () => Round(number));
		}
		// These two names have no builder, so loading either one clears the scene and adds
		// nothing.
		Engine.RegisterScene("Stats", null);
		Engine.RegisterScene("Store", null);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		// Set after parenting, so the coordinates are relative to the parent, or to the world when
		// there is none.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>An object with a box collider, hit by the scripts' raycasts.</summary>
	static GameObject Box(string name, GameObject parent, float x, float y, float z, string tag = "Untagged", float width = 1.5f, float height = 1, float depth = 1)
	{
		GameObject g = Obj(name, parent, x, y, z);
		g.tag = tag;
		// With the default sizes the collider is 1.5 wide, 1 high and 1 deep, centred on the
		// object.
		g.AddComponent<BoxCollider>().size = new Vector3(width, height, depth);
		return g;
	}

	static GameObject Click(string name, GameObject parent, UnityAction onClick, float x = 0, float y = 0)
	{
		GameObject g = Obj(name, parent, x, y);
		g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	/// <summary>A tagged box that is also a UI button, so it can be tapped and clicked.</summary>
	static GameObject TagButton(string name, GameObject parent, UnityAction onClick, float x, float y, float z = 0, string tag = null)
	{
		// The tag defaults to the object's name, so TagButton("ZoomButton", ...) is tagged
		// "ZoomButton".
		GameObject g = Box(name, parent, x, y, z, tag ?? name);
		// With a null action no Button is added, so the object can only be touched; a click
		// command on it reports that it has no Button.
		if (onClick != null) g.AddComponent<Button>().onClick.AddListener(onClick);
		return g;
	}

	static Text Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<Text>(); }

	static Camera Cam(string name, GameObject parent, string tag, bool orthographic, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, parent, x, y, z);
		g.tag = tag;
		Camera camera = g.AddComponent<Camera>();
		camera.orthographic = orthographic;
		return camera;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Sprite Picture(string name)
	{
		// Every placeholder picture is 128 by 128 pixels, with its texture rect the same size.
		return new Sprite { name = name, rect = new Rect(0, 0, 128, 128), textureRect = new Rect(0, 0, 128, 128) };
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		// The template is kept out of the scene's object list, so it is neither started nor found
		// by name; scripts reach it only through the fields it is assigned to.
		GameObject g = Engine.Prefab(name);
		// Components added here belong to the template and are copied into each clone of it.
		foreach (Type type in components) g.AddComponent(type);
		return g;
	}

	/// <summary>EventBroadcaster with the SoundManager, whose clips are blank placeholders named after its fields.</summary>
	static EventBroadcaster Broadcaster()
	{
		GameObject g = Obj("EventBroadcaster");
		EventBroadcaster broadcaster = g.AddComponent<EventBroadcaster>();
		g.AddComponent<AudioSource>();
		SoundManager sound = g.AddComponent<SoundManager>();
		// GetFields with no flags returns public fields only; each of type AudioClip gets a blank
		// clip named after the field.
		foreach (FieldInfo field in typeof(SoundManager).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, Clip(field.Name));
		// These two fields hold AudioSources, not clips, so the loop leaves them and they are
		// filled here, each on its own child object.
		sound.backgroundMusic = Obj("BackgroundMusic", g).AddComponent<AudioSource>();
		sound.backgroundMusic.clip = Clip("BackgroundMusic");
		sound.MetalHitAudioSource = Obj("MetalHit", g).AddComponent<AudioSource>();
		return broadcaster;
	}

	static void Loading()
	{
		Cam("Main Camera", null, "MainCamera", true, 0, 0, -10);
		Obj("GameLoadController").AddComponent<GameLoadController>();
		Obj("LoadingGlow").AddComponent<GlowRotationScript>();
		Obj("LoadingGear").AddComponent<RotationHelper>();
	}

	static void MainMenu()
	{
		Broadcaster();
		// Tagged MainCamera, so a touch on a menu box, which sits under no camera, is aimed
		// through this HUD camera.
		Camera hud = Cam("HUDCamera", null, "MainCamera", true, 0, 0, -10);

		GameObject canvas = Obj("MainMenuCanvas");
		MainMenuCanvasHandler handler = canvas.AddComponent<MainMenuCanvasHandler>();
		handler.MainMenuPanel = Obj("MainMenuPanel", canvas);
		// Plain buttons with no collider: they can be clicked but not touched.
		Click("Play", handler.MainMenuPanel, handler.PlayButtonClicked);
		Click("Rate", handler.MainMenuPanel, handler.RateButtonClicked);
		Click("More", handler.MainMenuPanel, handler.MoreButtonClicked);
		handler.musicOnButton = Picture("musicOnButton");
		handler.musicOffButton = Picture("musicOffButton");
		// The music button starts with the "on" sprite, and the handler is given its Button.
		GameObject music = Click("Music", handler.MainMenuPanel, handler.MusicButtonClicked);
		music.AddComponent<Image>().sprite = handler.musicOnButton;
		handler.musicButtton = music.GetComponent<Button>();
		// The exit panel starts inactive; its two buttons are tagged "Yes" and "No" and carry both
		// a collider and a Button.
		handler.ExitPanel = Hidden(Obj("ExitPanel", canvas));
		TagButton("ExitYes", handler.ExitPanel, handler.ExitYes, -1, 1, 0, "Yes");
		TagButton("ExitNo", handler.ExitPanel, handler.ExitNo, 1, 1, 0, "No");

		MainMenuScript menu = Obj("MainMenu").AddComponent<MainMenuScript>();
		menu.HudCamera = hud;
		menu.ExitDialogue = handler.ExitPanel;
		menu.BottomMenu = Obj("BottomMenu");
		string[] tags = { "PlayButton", "StatsButton", "StoreButton", "SettingsButton", "RateButton", "MoreApps" };
		for (int i = 0; i < tags.Length; i++)
			Box(tags[i], menu.BottomMenu, -5 + 2 * i, -4, 0, tags[i]).AddComponent<ButtonPressScript>().hudCamera = hud;
		// Utils.getX scales -15.5 by the screen width over 960, so the popup sits at x -15.5 on a
		// 960-wide screen and at -7.75 on a 480-wide one.
		menu.rateUs = Obj("RateUsPopup", null, Utils.getX(-15.5f), 1);
		Box("LikeButton", menu.rateUs, -1, 0, 0, "LikeButton");
		Box("CancelButton", menu.rateUs, 1, 0, 0, "CancelButton");
		menu.settingsPopup = Obj("SettingsPopup", null, Utils.getX(-15.5f), 1);
		Settings settings = menu.settingsPopup.AddComponent<Settings>();
		settings.HudCamera = hud;
		settings.sound_on_button = Box("SoundOnButton", menu.settingsPopup, -1, 0.5f, 0, "SoundButton");
		// The on and off buttons of each setting share a position and a tag and differ only in
		// name.
		settings.sound_off_button = Box("SoundOffButton", menu.settingsPopup, -1, 0.5f, 0, "SoundButton");
		settings.music_on_button = Box("MusicOnButton", menu.settingsPopup, 1, 0.5f, 0, "MusicButton");
		settings.music_off_button = Box("MusicOffButton", menu.settingsPopup, 1, 0.5f, 0, "MusicButton");

		GameObject robot = Obj("MenuRobot", null, 0, 0, 20);
		// The spotlight at (0, 5, 15) is given the menu robot at z 20 as its target.
		Obj("MenuSpotlight", null, 0, 5, 15).AddComponent<RotateAroundObject>().target = robot.transform;
	}

	static void LevelSelection()
	{
		Broadcaster();
		Cam("Main Camera", null, "MainCamera", true, 0, 0, -10);
		SelectLevel select = Obj("SelectLevel").AddComponent<SelectLevel>();
		select.levels = Obj("Levels");
		// Both arrays hold ten entries, one per level, with index 0 for Level1.
		select.highlighters = new GameObject[10];
		select.target_imgs = new Sprite[10];
		for (int i = 0; i < 10; i++)
		{
			// Two rows of five: column i % 5 gives x = -6 + 3 * column and row i / 5 gives y = 2 -
			// 3 * row, so Level7 (i = 6) sits at (-3, -1).
			GameObject level = Obj("Level" + (i + 1), select.levels, -6 + i % 5 * 3, 2 - i / 5 * 3);
			level.transform.localScale = new Vector3(2, 2, 1);
			// Each level gets a Lock child and a highlight child that starts inactive.
			Obj("Lock", level);
			select.highlighters[i] = Hidden(Obj("Highlight" + (i + 1), level));
			select.target_imgs[i] = Picture("Target" + (i + 1));
		}
		select.LoadingView = Hidden(Obj("LoadingView"));
		select.MissionDetailsContainer = Hidden(Obj("MissionDetails"));
		select.LevelDetailsText = Label("LevelDetailsText", select.MissionDetailsContainer);
		select.LevelTypeText = Label("LevelTypeText", select.MissionDetailsContainer);
		select.targetImageContainer = Obj("TargetImage", select.MissionDetailsContainer).AddComponent<Image>();
		select.LevelcContainer = Obj("LevelContainer");
		select.LevelText = Obj("LevelText", select.LevelcContainer);
		Click("Next", select.LevelcContainer, select.LevelSelectionNextButtonPress);
		// The lambda reads Constants.selectedLevel when the button is clicked, not when the scene
		// is built.
		Click("Details", select.LevelcContainer, () => select.ShowMissionDetails(Constants.selectedLevel));
		Click("MissionStart", select.MissionDetailsContainer, select.MissionStart);
		select.levelSelectionBackButton = Click("Back", null, select.LevelSelectionBackButtonPress);
		// Only the first back button starts visible; the details one starts inactive.
		select.detailsBackButton = Hidden(Click("DetailsBack", null, select.BackButtonPress));
	}

	static void SelectRobot()
	{
		Broadcaster();
		Cam("Main Camera", null, "MainCamera", true, 0, 0, -10);
		RobotSelectionScript selection = Obj("RobotSelection").AddComponent<RobotSelectionScript>();
		selection.robots = new GameObject[3];
		selection.robotDatas = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			selection.robots[i] = Obj("RobotModel" + (i + 1), null, 0, 0, 5);
			selection.robots[i].AddComponent<RobotSelectionRotationScript>();
			selection.robotDatas[i] = Obj("RobotData" + (i + 1));
			// Only the first robot model and its data start active.
			if (i > 0) { Hidden(selection.robots[i]); Hidden(selection.robotDatas[i]); }
		}
		selection.loading = Hidden(Obj("Loading"));
		Click("Left", null, selection.SelectionLeftButtonClicked);
		Click("Right", null, selection.SelectionRightButtonClicked);
		Click("Next", null, selection.NextButtonClicked);
		Click("Back", null, selection.BackButtonClicked);
	}

	/// <summary>A round: the player's robot on the object named "tank", the HUD, the level's enemy
	/// robots walking hoMove paths whose first stop is in the crosshair, a tank enemy and a tower.</summary>
	static void Round(int level)
	{
		Broadcaster();
		GameObject timer = Prefab("Timer", typeof(Timer));
		GameObject bullet = Prefab("Bullet"), spark = Prefab("Spark"), muzzle = Prefab("Muzzle");
		// A 400 by 400 ground box centred at y -0.5 and 1 high, so its top face is at y 0.
		Box("Ground", null, 0, -0.5f, 0, "Untagged", 400, 1, 400);
		// Tagged HUDCamera, not MainCamera, and placed 100 units above the play field.
		Camera hud = Cam("HUDCamera", null, "HUDCamera", true, 0, 100, -10);
		// Made before GameController, so the bar takes each hit before the controller ends the round.
		HealthBarController healthBar = Obj("HealthBarController").AddComponent<HealthBarController>();
		// Made before the robots, so it picks the player's robot before that robot starts.
		GameController controller = Obj("GameController").AddComponent<GameController>();

		GameObject player = Obj("tank");
		JoyStickObjectMovementScript mover = player.AddComponent<JoyStickObjectMovementScript>();
		mover.jumpSpeed = 6;
		mover.hudcamera = hud;
		GameObject pivot = Obj("CameraPivot", player, 0, 2, 0);
		pivot.AddComponent<SmoothRotationScriptNew>().hudCamera = hud;
		// This perspective camera is the round's only one tagged MainCamera, so Touch uses it for
		// any object not below the HUD camera, such as the enemies.
		Camera normal = Cam("NormalCamera", pivot, "MainCamera", false);
		GunFireScript gunFire = normal.gameObject.AddComponent<GunFireScript>();
		gunFire.NormalCamera = normal;
		gunFire.Bullets = bullet;
		gunFire.prefab_timer = timer;
		gunFire.muzzle = muzzle;
		// The muzzle position is the camera's own transform.
		gunFire.muzzlePosition = normal.transform;
		gunFire.concreteDustParticle = Prefab("ConcreteDust");
		gunFire.blast_prefab = Prefab("Blast");
		gunFire.bullet_hit_prfeab = Prefab("BulletHit");
		CrosshairHandler crosshair = normal.gameObject.AddComponent<CrosshairHandler>();
		crosshair.CrosshairImg = new Texture2D(130, 130) { name = "CrosshairImg" };
		crosshair.CrosshairImg_onTarget = new Texture2D(130, 130) { name = "CrosshairImg_onTarget" };
		GameObject tracer = Obj("BulletTracer", pivot);
		tracer.AddComponent<BulletTracerScript>().ps = tracer.AddComponent<ParticleSystem>();

		GameObject turret = Obj("Turret", player);
		SmoothRotationScript turretLook = turret.AddComponent<SmoothRotationScript>();
		GameObject gunPivot = Obj("GunPivot", turret, 0, 1.5f, 0);
		// The turret serves as both player and robot, and the gun pivot as both camera pivot and
		// offset parent.
		turretLook.player = turretLook.robot = turret.transform;
		turretLook.cameraPivot = turretLook.offsetCameraParent = gunPivot.transform;
		// Robots and guns are matched by index: Robot1 with Gun1, and so on.
		GameObject[] robots = new GameObject[3], guns = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			robots[i] = Obj("Robot" + (i + 1), turret);
			robots[i].AddComponent<Animation>();
			RobotHandler handler = robots[i].AddComponent<RobotHandler>();
			handler.bulletTraces = Obj("BulletTraces" + (i + 1), robots[i]).AddComponent<ParticleSystem>();
			// Each robot's spawner sits 1.5 up and 1 forward of it.
			handler.spawner = Obj("Spawner" + (i + 1), robots[i], 0, 1.5f, 1);
			handler.bulletSpark_prefab = spark;
			guns[i] = Obj("Gun" + (i + 1), gunPivot);
		}
		JSCommunicator communicator = Obj("JSCommunicator").AddComponent<JSCommunicator>();

		controller.guns = guns;
		controller.robots = robots;
		controller.enemy_Prefab = Prefab("EnemyPrefab");
		controller.tower_Prefab = Prefab("TowerPrefab");
		controller.crosshairHandler = crosshair;
		PopUpsManager popups = Obj("PopUps").AddComponent<PopUpsManager>();
		GameTimeScript clock = Obj("GameTime").AddComponent<GameTimeScript>();
		// Declared now so the StartGame lambda below can capture it; the lambda reads the variable
		// when clicked, after it has been set further down.
		ASCamera cut = null;

		// Every control under the canvas is below the HUD camera, so Touch aims it through that
		// camera.
		GameObject canvas = Obj("Canvas", hud.gameObject, 0, 0, 10);
		CanvasInputManager input = canvas.AddComponent<CanvasInputManager>();
		UI_InputManager touches = canvas.AddComponent<UI_InputManager>();
		touches.hudCamera = hud;
		touches.loading = Hidden(Obj("Loading", canvas));
		// The look area keeps to the right of the joystick's reach.
		Box("RotationArea", canvas, 3, 0.5f, 5, "RotationArea", 9, 9);
		GameObject ui = Obj("GameUI", canvas);
		// The fire button has a collider and an EventTrigger but no Button, so it answers to
		// press, release and touch commands, not click.
		GameObject fire = Box("FireButton", ui, 6, -3, 0, "FireButtonStriker");
		EventTrigger fireTrigger = fire.AddComponent<EventTrigger>();
		fireTrigger.pointerDown.AddListener(input.FireButtonPressed);
		fireTrigger.pointerUp.AddListener(input.FireButtonReleased);
		// Power shot has a Button but no collider, so it can be clicked but not tapped.
		Click("PowerShotButton", ui, input.PowershotButtonClicked);
		TagButton("ZoomButton", ui, input.ZoomButtonClicked, 4.5f, -0.5f);
		TagButton("PauseButton", ui, input.PauseButtonClicked, 6.5f, 4.2f);
		TagButton("SwapGunButton", ui, input.ChangeGunButtonClicked, 6.5f, -0.5f);
		// These three have no action and so no Button: they can only be tapped.
		TagButton("ReloadButton", ui, null, 4, -4);
		TagButton("AirStrikeButton", ui, null, 6.5f, 1.5f);
		TagButton("HealthKitButton", ui, null, 4.5f, 1.5f);
		healthBar.healthBar = Obj("HealthBar", ui, -4, 4.2f);
		clock.timerContainer = Obj("TimerContainer", ui, 0, 4.2f);
		clock.timeText = Label("TimeText", clock.timerContainer);

		GameObject joystick = Obj("Joystick", canvas);
		// The knob is a default 1.5 by 1 box at (-6, -2.5); the JSCommunicator reads this same
		// JoyStick.
		GameObject knob = Box("Knob", joystick, -6, -2.5f, 0);
		knob.AddComponent<JoyStick>().cameraObject = hud.gameObject;
		communicator.moveJoystick = knob.GetComponent<JoyStick>();
		GameObject jump = Box("JumpButton", joystick, -4, -4.2f, 0);
		jump.AddComponent<SpriteRenderer>().sprite = Picture("JumpButton");
		mover.moveJoystickObject = knob;
		mover.jumpButton = jump.AddComponent<DialogButton>();

		// The enemy health slider starts inactive with a maximum of 600, and GunFireScript is
		// given the whole object.
		GameObject slider = Hidden(Obj("EnemyHealthSlider", canvas, 0, 3.5f));
		slider.AddComponent<Slider>().maxValue = 600;
		slider.AddComponent<EnemyHealthSlider>().enemyNameText = Label("EnemyName", slider);
		gunFire.enemyHealthSlider = slider;
		GameObject mission = Obj("MissionObjectivePopup", canvas);
		// The same label goes to the controller and, through missionText, to the cut camera below.
		Text missionText = controller.MissionObjectiveText = Label("MissionText", mission);
		GameObject startGame = Click("StartGame", canvas, () => cut.StartGame());
		controller.textInstructionGameObject = Obj("TextInstruction", canvas);
		popups.gameOverPopup = Hidden(Obj("GameOverPopup", canvas));
		// Popup buttons sit at z -1 within their popup; the retry button is tagged with its own
		// name.
		TagButton("RetryButton", popups.gameOverPopup, input.RetyrButtonClicked, -1.5f, 0, -1);
		// Both home buttons are tagged "HomeButton" and call the same handler.
		TagButton("GameOverHomeButton", popups.gameOverPopup, input.HomeButonClicked, 1.5f, 0, -1, "HomeButton");
		popups.gamePausedPopup = Hidden(Obj("PausePopup", canvas));
		TagButton("ResumeButton", popups.gamePausedPopup, input.ResumeButtonClicked, -1.5f, 0, -1);
		TagButton("HomeButton", popups.gamePausedPopup, input.HomeButonClicked, 1.5f, 0, -1);
		popups.levelCompletedPopup = Hidden(Obj("LevelCompletedPopup", canvas));
		TagButton("ContinueButton", popups.levelCompletedPopup, input.ContinueButtonClicked, 0, 0, -1);

		// Made after the HUD, so the joystick starts before the cut camera hides it.
		cut = Cam("ASCamera", null, "Untagged", false).gameObject.AddComponent<ASCamera>();
		cut.mainCamera = normal;
		cut.playerRobot = player;
		cut.uiPanel = ui;
		cut.joystick = joystick;
		cut.MissionObjectivePopup = mission;
		cut.missionText = missionText;
		cut.startGameButton = startGame;

		// The count comes from MainGame's level table, which must hold an entry for this level
		// number.
		int enemies = MainGame.Instance.LevelsDictionary[level].NumberOfEnemies;
		for (int k = 1; k <= enemies; k++)
		{
			GameObject path = Obj("EnemyPath" + k);
			hoMove walk = path.AddComponent<hoMove>();
			// Path k lies at depth z = 10 + 10k and turns to x = 6 for odd k and -6 for even: path
			// 1 runs from (0, 0, 20) to (6, 0, 20), path 2 from (0, 0, 30) to (-6, 0, 30).
			float z = 10 + 10 * k, side = k % 2 == 1 ? 6 : -6;
			walk.waypoints = new[] { Obj("Waypoint" + k + "A", null, 0, 0, z).transform, Obj("Waypoint" + k + "B", null, side, 0, z).transform };
			GameObject enemy = Box("EnemyRobot" + k, path, 0, 0, 0, "Enemy", 2, 4, 2);
			// The centre is raised by 1, so the 4-high box spans y -1 to 3 around the robot's
			// position.
			enemy.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
			enemy.AddComponent<Animation>();
			EnemyRobotHandler robot = enemy.AddComponent<EnemyRobotHandler>();
			robot.bulletTracer = Obj("EnemyTracer" + k, enemy).AddComponent<ParticleSystem>();
			robot.target = player;
			robot.prefab_timer = timer;
		}

		// The enemy tank stands at (25, 0, 45) with a Rigidbody; the tower follows at (-20, 0,
		// 40).
		GameObject tank = Obj("EnemyTank", null, 25, 0, 45);
		tank.AddComponent<Rigidbody>();
		EnemyHandler tankHandler = tank.AddComponent<EnemyHandler>();
		tankHandler.Spawner = Obj("TankSpawner", tank, 0, 1, 2);
		// The fire objects of the tank and of the tower start inactive.
		tankHandler.fire = Hidden(Obj("TankFire", tank));
		tankHandler.Bullet_prefab = Prefab("TankBullet");
		tankHandler.muzzle = muzzle;
		tankHandler.prefab_timer = timer;
		GameObject tower = Obj("Tower", null, -20, 0, 40);
		tower.AddComponent<TowerHandler>().fire = Hidden(Obj("TowerFire", tower));

		// GunFireHandler gets the same camera and bullet template as GunFireScript.
		GunFireHandler gunFireHandler = Obj("GunFireHandler").AddComponent<GunFireHandler>();
		gunFireHandler.NormalCamera = normal;
		gunFireHandler.Bullets = bullet;
	}
}
