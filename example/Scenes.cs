// Builds each scene in code as the editor's scene file would hold it; art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes {

	public static void Register () {
		// LoadScene looks the builder up by this key, so a scene name must match it exactly.
		SceneManager.scenes["Home"] = Home;
		for (int number = 1; number <= 3; number++) {
			// A fresh copy per pass: capturing number itself would make all three lambdas build
			// Level (4) once the loop has ended.
			int level = number;
			SceneManager.scenes["Level_0" + level] = () => Level (level);
		}
	}

	/// <summary>
	/// Parent first, then position, so x and y are world coordinates; SetActive comes last, and its
	/// Wake call does nothing while LoadScene is building the scene.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true) {
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent?.transform);
		go.transform.position = new Vector3 (x, y, 0f);
		go.SetActive (active);
		return go;
	}

	static Button Btn (string name, GameObject parent, UnityAction onClick) {
		Button button = Obj (name, parent).AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	static Text Txt (string name, GameObject parent, string text = "") {
		Text label = Obj (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Sprite[] SoundImages () {
		// Index 0 is the on image and 1 the off image; each call makes new sprites for the scene
		// being built.
		return new Sprite[] { new Sprite { name = "sound_on" }, new Sprite { name = "sound_off" } };
	}

	/// <summary>
	/// Both kinds of scene begin here, since LoadScene discards the previous scene's camera and
	/// sound objects.
	/// </summary>
	static void CameraAndSound () {
		GameObject camera = Obj ("Main Camera");
		// The MainCamera tag is what Camera.main searches for; FireFocusAndMap expects the size of
		// 20 set below to come back after MapClose.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ().orthographicSize = 20f;
		SoundController sound = Obj ("SoundController").AddComponent<SoundController> ();
		sound.camera = camera;
		sound.backgroundSound = new AudioClip { name = "background" };
		sound.clickSound = new AudioClip { name = "click" };
		sound.c4explosionSound = new AudioClip { name = "c4explosion" };
		sound.plantGrabSound = new AudioClip { name = "plantgrab" };
		sound.onmywaySound = new AudioClip { name = "onmyway" };
		sound.gamefailSound = new AudioClip { name = "gamefail" };
		sound.gameoverSound = new AudioClip { name = "gameover" };
		sound.this_audioSrc = sound.gameObject.AddComponent<AudioSource> ();
	}

	static void Home () {
		CameraAndSound ();
		HomeUIController home = Obj ("Canvas").AddComponent<HomeUIController> ();
		home.HomeScene = true;
		home.menuPanel = Obj ("MenuPanel", home.gameObject);
		home.levelButtons = new Button[3];
		for (int i = 0; i < 3; i++) {
			// Declared inside the loop so each listener keeps its own scene name; the button is
			// named after that scene, so "click Level_02" both finds and loads it.
			string scene = "Level_0" + (i + 1);
			home.levelButtons[i] = Btn (scene, home.menuPanel, () => home.ChangeScene (scene));
			// Each starts disabled; HomeOpensWithTheSavedSettings expects UNLOCK 1 to enable
			// Level_02 only.
			home.levelButtons[i].interactable = false;
		}
		Btn ("Help", home.menuPanel, home.ShowHelpPanel);
		Btn ("About", home.menuPanel, home.ShowAboutPanel);
		home.soundButton = Btn ("Sound", home.menuPanel, home.SoundOnOff);
		// The Image carries the sprite that shows the sound state.
		home.soundButton.gameObject.AddComponent<Image> ();
		home.soundImages = SoundImages ();
		home.bestScoreText = Txt ("BestScore", home.menuPanel);
		home.helpPanel = Obj ("HelpPanel", home.gameObject);
		Btn ("HelpClose", home.helpPanel, home.HideHelpPanel);
		home.aboutPanel = Obj ("AboutPanel", home.gameObject);
		Btn ("AboutClose", home.aboutPanel, home.HideAboutPanel);
	}

	static GameObject Item (string name, string itemName, float x, GameObject player) {
		ItemCollect item = Obj (name, null, x).AddComponent<ItemCollect> ();
		item.player = player;
		item.itemName = itemName;
		return item.gameObject;
	}

	static GameObject Site (string name, float x, GameObject player) {
		C4Set site = Obj (name, null, x).AddComponent<C4Set> ();
		site.player = player;
		// The site's own name becomes itemName, so C4Set reports C41 or C42 to
		// PlayUIController.c4ItemName.
		site.itemName = name;
		// Charge must be child 0 and start hidden: the planting tests read GetChild (0).activeSelf
		// to see whether a charge was placed.
		Obj ("Charge", site.gameObject, x, 0f, false);
		Obj ("Marker", site.gameObject, x);
		return site.gameObject;
	}

	// The items lie 20 units apart along the ground, so that one is near at a time.
	static void Level (int number) {
		string scene = "Level_0" + number;
		// Level 1 leads to 2, 2 to 3, and 3 back to Home.
		string next = number < 3 ? "Level_0" + (number + 1) : "Home";
		CameraAndSound ();
		FirstLvlController game = Obj ("GameController").AddComponent<FirstLvlController> ();
		game.timerLvlTime = 300f;
		// Named Player so Host.Move can find and place it; it starts at the origin.
		game.Player = Obj ("Player");
		game.Player.AddComponent<PlayerManager> ().gunFire = Obj ("GunFire", game.Player, 0f, 0f, false);
		PlayUIController ui = Obj ("Canvas").AddComponent<PlayUIController> ();
		ui.player = game.Player;
		ui.playerHelper = Obj ("PlayerHelper", game.Player, 0f, 0f, false);
		// Items sit at x 20 and 40, sites at 60 and 80 and the exit at 100, all on y 0; the tests'
		// Visit positions use these values.
		ui.c4Box = Item ("C4Box", "C4", 20f, ui.player);
		ui.mapPaper = Item ("MapPaper", "Map", 40f, ui.player);
		ui.c41 = Site ("C41", 60f, ui.player);
		ui.c42 = Site ("C42", 80f, ui.player);
		Obj ("ExitPoint", null, 100f).AddComponent<ExitPoint> ().player = ui.player;
		ui.exitHelper = Obj ("ExitHelper", null, 100f, 0f, false);
		// Each vehicle has a hidden wreck at the same point; the winning test expects wrecks shown
		// and vehicles hidden after the trigger.
		ui.heli = Obj ("Heli", null, 70f, 10f);
		ui.heliFrag = Obj ("HeliWreck", null, 70f, 10f, false);
		ui.tank1 = Obj ("Tank1", null, 65f, -10f);
		ui.tankFrag1 = Obj ("TankWreck1", null, 65f, -10f, false);
		ui.tank2 = Obj ("Tank2", null, 75f, -10f);
		ui.tankFrag2 = Obj ("TankWreck2", null, 75f, -10f, false);
		ui.tank3 = Obj ("Tank3", null, 85f, -10f);
		ui.tankFrag3 = Obj ("TankWreck3", null, 85f, -10f, false);

		CarMovement car = Obj ("Car", null, 0f, -20f).AddComponent<CarMovement> ();
		// The car starts at x 0 with a range of -10 to 10; sprite 0 faces right and is shown
		// first.
		car.distanceMin = -10f;
		car.distanceMax = 10f;
		car.speed = 5f;
		car.carSprites = new Sprite[] { new Sprite { name = "car_right" }, new Sprite { name = "car_left" } };
		car.gameObject.AddComponent<SpriteRenderer> ().sprite = car.carSprites[0];
		HumanMovement walker = Obj ("Walker", null, 30f, -20f).AddComponent<HumanMovement> ();
		walker.xMin = 30f;
		walker.xMax = 40f;
		walker.speed = 2f;
		GameObject tree = Obj ("Tree", null, 10f);
		tree.AddComponent<TreeObstacles> ().player = ui.player;
		for (int step = 1; step <= 3; step++) {
			// World x 10 and y 1 to 3 for steps 1 to 3; the tag lets FindGameObjectsWithTag
			// collect them, but only while they are active.
			GameObject treeStep = Obj ("TreeStep" + step, tree, 10f, step);
			treeStep.tag = "TreeSteps";
			treeStep.AddComponent<BoxCollider2D> ();
		}
		Obj ("Star", null, 0f, 40f).AddComponent<StarCollectScript> ();

		// The HUD is also the controller's menuPanel.
		GameObject hud = ui.menuPanel = Obj ("HUD", ui.gameObject);
		ui.timerText = Txt ("Timer", hud);
		ui.objectiveText = Txt ("Objectives", hud);
		ui.c4Text = Txt ("C4Count", hud, "0");
		Btn ("Pause", hud, ui.ShowPausePanel);
		Btn ("Mission", hud, ui.ShowMissionPanel);
		Btn ("Help", hud, ui.ShowHelpPanel);
		ui.soundButton = Btn ("Sound", hud, ui.SoundOnOff);
		ui.soundButton.gameObject.AddComponent<Image> ();
		ui.soundImages = SoundImages ();
		Btn ("Fire", hud, ui.PlayerGunFire);
		ui.grabButton = Btn ("Grab", hud, ui.CollectItems);
		ui.c4Button = Btn ("C4", hud, ui.SetC4);
		ui.c4TriggerButton = Btn ("Trigger", hud, ui.TriggerC4);
		ui.mapButton = Btn ("Map", hud, game.ShowCameraFullMap);
		Btn ("MapClose", hud, game.HideCameraFullMap);
		Btn ("Focus", hud, ui.FocusCameraToPlayer);

		ui.pausePanel = Obj ("PausePanel", ui.gameObject);
		Btn ("Resume", ui.pausePanel, ui.HidePausePanel);
		// Home and Help name several objects across the panels; Host.Find takes the first shown
		// one in this creation order.
		Btn ("Home", ui.pausePanel, () => ui.ChangeScene ("Home"));
		// Restart and Retry reload this same level through the captured scene name.
		Btn ("Restart", ui.pausePanel, () => ui.ChangeScene (scene));
		ui.missionPanel = Obj ("MissionPanel", ui.gameObject);
		// Five toggles, Mission1 to Mission5, which the tests check as objectives are met.
		ui.missionToggles = new Toggle[5];
		for (int i = 0; i < 5; i++) {
			ui.missionToggles[i] = Obj ("Mission" + (i + 1), ui.missionPanel).AddComponent<Toggle> ();
		}
		Btn ("MissionClose", ui.missionPanel, ui.HideMissionPanel);
		ui.helpPanel = Obj ("HelpPanel", ui.gameObject);
		ui.startBtn = Btn ("Start", ui.helpPanel, ui.StartGame);
		ui.closeBtn = Btn ("Close", ui.helpPanel, ui.HideHelpPanel);
		// The field is gameoverPanel but the object is named SuccessPanel, the name that tests and
		// commands use.
		ui.gameoverPanel = Obj ("SuccessPanel", ui.gameObject);
		Obj ("CongratParticle", ui.gameoverPanel).AddComponent<CongratParticlePosition> ();
		Btn ("Home", ui.gameoverPanel, () => ui.ChangeScene ("Home"));
		// From Level_03 next is Home, which LeavingFromAPanelResetsTimeAndLoadsTheScene checks.
		Btn ("Next", ui.gameoverPanel, () => ui.ChangeScene (next));
		ui.gamefailPanel = Obj ("FailPanel", ui.gameObject);
		Btn ("Retry", ui.gamefailPanel, () => ui.ChangeScene (scene));
		Btn ("Home", ui.gamefailPanel, () => ui.ChangeScene ("Home"));
	}
}
