/*
 * xUnit tests drive the game through the same Host calls that typed commands use, Click, Move and
 * Wait, then check objects, texts, PlayerPrefs and printed lines. xUnit builds a new instance for
 * each test, so the constructor runs every time: it sends Console output into a StringWriter,
 * clears the saved prefs, resets the time scale and the quit flag, and loads Home. Parallel runs
 * are turned off because all of this state is static and shared. Printed reads and empties that
 * buffer, so a test can assert the exact audio and ad lines that one step produced. Open, Play,
 * Visit and GrabBothAndPlant chain into the level flows the later tests build on.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh Home scene, as example/ builds it, with cleared PlayerPrefs.
public class GameTests {

	readonly StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		Application.quitRequested = false;
		Scenes.Register ();
		SceneManager.LoadScene ("Home");
	}

	/// <summary>
	/// Host.Find gives null for a missing name, so these throw and fail the test rather than return
	/// false.
	/// </summary>
	static bool Shown (string name) { return Host.Find (name).activeInHierarchy; }
	static Button Button (string name) { return Host.Find (name).GetComponent<Button> (); }
	static string Text (string name) { return Host.Find (name).GetComponent<Text> ().text; }

	// What the scripts have printed since the last call.
	string Printed () {
		string printed = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return printed;
	}

	static void Open (int level) {
		PlayerPrefs.SetInt ("LEVEL", level);
		// Levels are counted from 0 here, so level 1 opens Level_02 with LEVEL set first; 0.1 s
		// runs three frames so Start and the first Updates happen.
		SceneManager.LoadScene ("Level_0" + (level + 1));
		Host.Wait (0.1f);
	}

	static void Play (int level = 0) {
		Open (level);
		// Levels open paused on the help panel, so Start must be pressed before time moves.
		Host.Click ("Start");
	}

	static void Visit (float x) {
		// Places the player on the ground line and runs three frames so the proximity scripts see
		// the new position.
		Host.Move (x, 0f);
		Host.Wait (0.1f);
	}

	static void GrabBothAndPlant () {
		// These x values match Scenes.Level: C4 box 20, map 40, sites 60 and 80.
		foreach (float x in new[] { 20f, 40f }) {
			Visit (x);
			Host.Click ("Grab");
		}
		foreach (float x in new[] { 60f, 80f }) {
			Visit (x);
			Host.Click ("C4");
		}
	}

	[Fact]
	public void HomeOpensWithTheSavedSettings () {
		PlayerPrefs.SetInt ("SOUND", 1);
		PlayerPrefs.SetInt ("UNLOCK", 1);
		PlayerPrefs.SetInt ("BESTSCORE", 7);
		SceneManager.LoadScene ("Home");
		Assert.True (Shown ("MenuPanel"));
		Assert.False (Shown ("HelpPanel") || Shown ("AboutPanel"));
		Assert.Equal ("sound_off", Host.Find ("Sound").GetComponent<Image> ().sprite.name);
		Assert.Equal ("Best Score: 7", Text ("BestScore"));
		Assert.True (Button ("Level_02").interactable);
		Assert.False (Button ("Level_03").interactable);
	}

	[Fact]
	public void LevelButtonStoresLevelAndLoadsIt () {
		PlayerPrefs.SetInt ("UNLOCK", 1);
		SceneManager.LoadScene ("Home");
		Assert.True (Host.Click ("Level_02"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LEVEL", 0));
		Host.Wait (0.1f);
		Assert.Equal ("01:00", Text ("Timer"));
	}

	[Fact]
	public void HomeHelpAndAboutPanelsOpenAndClose () {
		Host.Click ("Help");
		Assert.True (Shown ("HelpPanel") && !Shown ("MenuPanel"));
		Host.Click ("HelpClose");
		Host.Click ("About");
		Assert.True (Shown ("AboutPanel") && !Shown ("MenuPanel"));
		Host.Click ("AboutClose");
		Assert.True (Shown ("MenuPanel") && !Shown ("AboutPanel") && !Shown ("HelpPanel"));
	}

	[Fact]
	public void SoundTurnsOffAndOnAtHomeAndInALevel () {
		Printed ();
		Host.Click ("Sound");
		// The click sound is played before the background loop stops.
		Assert.Equal ("play click\nstop background\n", Printed ());
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND", 0));
		Assert.Equal ("sound_off", Host.Find ("Sound").GetComponent<Image> ().sprite.name);
		Host.Click ("Sound");
		Assert.Equal ("play background (loop)\n", Printed ());
		Assert.Equal ("sound_on", Host.Find ("Sound").GetComponent<Image> ().sprite.name);
		Play ();
		Host.Click ("Sound");
		Printed ();
		Host.Click ("Pause");
		// With sound off, opening Pause prints no click.
		Assert.Equal ("", Printed ());
		Assert.False (SoundController.instance.this_audioSrc.isPlaying);
		Assert.Equal ("sound_off", Host.Find ("Sound").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void EscapeQuitsFromHomeOnly () {
		Open (0);
		Input.held.Add ("escape");
		Host.Wait (0.1f);
		Assert.False (Application.quitRequested);
		SceneManager.LoadScene ("Home");
		Input.held.Add ("escape");
		Host.Wait (0.1f);
		Assert.True (Application.quitRequested);
	}

	[Theory]
	[InlineData (0, "05:00")]
	[InlineData (1, "01:00")]
	[InlineData (2, "00:45")]
	public void LevelOpensPausedOnHelp (int level, string limit) {
		Open (level);
		Assert.Equal (limit, Text ("Timer"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("HelpPanel") && Shown ("Start") && !Shown ("Close"));
		Assert.Equal ("OBJECTIVES 0/5", Text ("Objectives"));
		Assert.False (Button ("Grab").interactable || Button ("C4").interactable || Button ("Map").interactable);
		Assert.False (Shown ("Trigger"));
	}

	[Fact]
	public void StartRunsTheCountdown () {
		Play ();
		Assert.False (Shown ("HelpPanel"));
		// 315 frames: 300 - 10.5 = 289.5 seconds left, expected to read 04:49.
		Host.Wait (10.5f);
		Assert.Equal ("04:49", Text ("Timer"));
	}

	[Fact]
	public void TimeOutFailsTheLevel () {
		Play (2);
		Printed ();
		// Level 3 allows 45 s, and 46 s passes it.
		Host.Wait (46f);
		Assert.Equal ("00:00", Text ("Timer"));
		Assert.True (Shown ("FailPanel"));
		Assert.Equal ("stop background\nplay gamefail (loop)\nad: interstitial requested\n", Printed ());
	}

	[Fact]
	public void PanelsStopTheClockAndGiveItBack () {
		Play ();
		foreach (string[] panel in new[] { new[] { "Pause", "Resume" }, new[] { "Mission", "MissionClose" }, new[] { "Help", "Close" } }) {
			Host.Click (panel[0]);
			Assert.Equal (0f, Time.timeScale);
			// With timeScale 0 these 20 s add nothing to Time.time, so after all three panels only
			// the 1.5 s below counts: 300 - 1.5 = 298.5, read as 04:58.
			Host.Wait (20f);
			Assert.True (Host.Click (panel[1]));
			Assert.Equal (1f, Time.timeScale);
		}
		Assert.False (Shown ("Start"));
		Host.Wait (1.5f);
		Assert.Equal ("04:58", Text ("Timer"));
	}

	[Fact]
	public void GrabbingTheC4AndTheMap () {
		Play ();
		Visit (20f);
		Assert.True (Host.Click ("Grab"));
		// Two charges, one for each site.
		Assert.Equal ("2", Text ("C4Count"));
		Assert.Equal ("OBJECTIVES 1/5", Text ("Objectives"));
		Assert.True (Host.Find ("Mission1").GetComponent<Toggle> ().isOn);
		Assert.Null (Host.Find ("C4Box"));
		Assert.False (Button ("Grab").interactable);
		Visit (40f);
		Host.Click ("Grab");
		Assert.True (Button ("Map").interactable && Host.Find ("Mission4").GetComponent<Toggle> ().isOn);
	}

	[Fact]
	public void PlantingBothCharges () {
		Play ();
		Visit (20f);
		Host.Click ("Grab");
		Visit (60f);
		Assert.True (Host.Click ("C4"));
		Assert.Equal ("1", Text ("C4Count"));
		Assert.False (Button ("C4").interactable);
		// Child 0 is the Charge object that Scenes.Site creates hidden.
		Assert.True (Host.Find ("C41").transform.GetChild (0).gameObject.activeSelf);
		Visit (80f);
		Assert.True (Host.Click ("C4"));
		Assert.True (Host.Find ("Mission2").GetComponent<Toggle> ().isOn && Host.Find ("Mission3").GetComponent<Toggle> ().isOn);
		Assert.False (Shown ("C4"));
		Assert.True (Shown ("Trigger"));
		Assert.False (Shown ("ExitHelper"));
		Visit (40f);
		Host.Click ("Grab");
		Assert.True (Shown ("ExitHelper"));
	}

	[Fact]
	public void ReachingTheExitThenTriggerWins () {
		Play ();
		GrabBothAndPlant ();
		// The exit point is at x 100.
		Visit (100f);
		Printed ();
		Assert.True (Host.Click ("Trigger"));
		Assert.True (Shown ("HeliWreck") && Shown ("TankWreck3") && !Shown ("Heli") && !Shown ("Tank1"));
		Assert.Equal ("OBJECTIVES 5/5", Text ("Objectives"));
		Assert.True (Shown ("SuccessPanel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UNLOCK", 0));
		Assert.Contains ("ad: interstitial requested", Printed ());
		// Replaying a level that is behind the saved progress keeps it.
		PlayerPrefs.SetInt ("UNLOCK", 2);
		Play ();
		GrabBothAndPlant ();
		Visit (100f);
		Host.Click ("Trigger");
		Assert.Equal (2, PlayerPrefs.GetInt ("UNLOCK", 0));
	}

	[Fact]
	public void TriggerBeforeTheExitIsADeath () {
		Play ();
		GrabBothAndPlant ();
		Host.Click ("Trigger");
		Assert.True (Shown ("FailPanel") && !Shown ("SuccessPanel"));
		// Only four objectives here: the fifth comes with triggering at the exit, as the winning
		// test shows.
		Assert.Equal ("OBJECTIVES 4/5", Text ("Objectives"));
		Assert.Equal (0, PlayerPrefs.GetInt ("UNLOCK", 0));
	}

	[Fact]
	public void FireFocusAndMap () {
		Play ();
		Host.Click ("Fire");
		Assert.True (Shown ("GunFire"));
		// The flash hides 0.2 s after firing, well inside this 0.5 s.
		Host.Wait (0.5f);
		Assert.False (Shown ("GunFire"));
		Host.Click ("Focus");
		// The helper must still be shown at 2.8 s and be gone by 3.1 s.
		Host.Wait (2.8f);
		Assert.True (Shown ("PlayerHelper"));
		Host.Wait (0.3f);
		Assert.False (Shown ("PlayerHelper"));
		Visit (40f);
		Host.Click ("Grab");
		Host.Click ("Map");
		// 50 while the map is open, then back to the 20 set in Scenes.CameraAndSound.
		Assert.Equal (50f, Camera.main.orthographicSize);
		Host.Click ("MapClose");
		Assert.Equal (20f, Camera.main.orthographicSize);
	}

	[Fact]
	public void LeavingFromAPanelResetsTimeAndLoadsTheScene () {
		Play ();
		Host.Click ("Pause");
		// Find takes the first shown Home, here the pause panel's.
		Host.Click ("Home");
		Assert.Equal (1f, Time.timeScale);
		Assert.NotNull (Host.Find ("MenuPanel"));
		Play (2);
		GrabBothAndPlant ();
		Visit (100f);
		Host.Click ("Trigger");
		// Winning level index 2, the last one, leaves UNLOCK at 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("UNLOCK", 0));
		// Next from the last level goes Home.
		Host.Click ("Next");
		Assert.NotNull (Host.Find ("MenuPanel"));
	}

	[Fact]
	public void SceneScriptsMoveAndFollow () {
		Play ();
		// With the player at y 3 by the tree at x 10, the test expects step 2's collider on and
		// step 3's off.
		Host.Move (10f, 3f);
		Host.Wait (2.5f);
		Assert.Equal ("car_left", Host.Find ("Car").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.InRange (Host.Find ("Car").transform.position.x, 5f, 10f);
		Host.Wait (4f);
		Assert.InRange (Host.Find ("Walker").transform.position.x, 36f, 39f);
		Assert.True (Host.Find ("TreeStep2").GetComponent<BoxCollider2D> ().enabled);
		Assert.False (Host.Find ("TreeStep3").GetComponent<BoxCollider2D> ().enabled);
		StarCollectScript.step = 99;
		Host.Wait (1f / 30f);
		Assert.Equal (40f, Host.Find ("Star").transform.position.y);
		Host.Wait (1f / 30f);
		Assert.True (Host.Find ("Star").transform.position.y > 40f);
		PlayUIController.instance.GameOverSuccessUIShow ();
		// The particle is expected to follow the camera's x.
		Host.Find ("Main Camera").transform.position = new Vector3 (30f, 5f, -10f);
		Host.Wait (0.1f);
		Assert.Equal (30f, Host.Find ("CongratParticle").transform.position.x);
	}

	[Fact]
	public void NearItemsTurnButtonsOnAndFarOnesLeaveThem () {
		Play ();
		Visit (20f);
		// The test expects, as C4Set does for sites, that being 20 units off (x 0) leaves Grab on
		// while 7 units off (x 27) turns it off.
		Visit (0f);
		Assert.True (Button ("Grab").interactable);
		Visit (27f);
		Assert.False (Button ("Grab").interactable);
		Visit (60f);
		Assert.True (Host.Click ("C4"));
		Assert.Equal ("0", Text ("C4Count"));
		Assert.False (Host.Find ("C41").transform.GetChild (0).gameObject.activeSelf);
		// 67 is 7 units from C41, inside C4Set's 5 to 10 band, so C4 is disabled; C42, 13 units
		// away, leaves it alone.
		Visit (67f);
		Assert.False (Button ("C4").interactable);
		Assert.False (Host.Click ("Trigger"));
	}

	[Fact]
	public void WithSoundOffTheFailSoundIsSilentButTheLoopStops () {
		Play (2);
		// 1 is the value that the Sound button stores in SOUND when it turns sound off, as the
		// sound test shows.
		SoundController.instance.sound = 1;
		Printed ();
		Host.Wait (46f);
		Assert.Equal ("stop background\nad: interstitial requested\n", Printed ());
	}
}
