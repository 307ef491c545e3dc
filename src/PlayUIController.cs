/*
 * Holds the play scene's UI and mission flow. Awake resets the panels, the buttons and the five
 * mission toggles. The help panel shown at level start offers a Start button whose StartGame hands
 * control to FirstLvlController. The pause, mission and help panels pause and resume the game
 * through FirstLvlController. CollectItems picks up the item that ItemCollect marked as nearby,
 * SetC4 places the two charges, and TriggerC4 destroys the targets and ends the level: as a win if
 * ReachExitPoint has run, otherwise as a failure. missionComplete counts progress, and
 * MissionUpdate shows the exit helper when the count is 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class PlayUIController : MonoBehaviour {

	public static PlayUIController instance;
	public GameObject player;
	public GameObject menuPanel, pausePanel, gameoverPanel, gamefailPanel, missionPanel, helpPanel;
	public Text timerText, objectiveText;
	public Button grabButton, c4Button, c4TriggerButton, mapButton;
	public Button startBtn, closeBtn;
	public Text c4Text;
	public Button soundButton;
	public Sprite[] soundImages;

	public string nearItemName, c4ItemName;
	public GameObject c4Box, mapPaper, exitHelper, playerHelper;
	public GameObject c41, c42;
	public bool c4Setted, reachExit;

	public int missionTotal;
	public int missionComplete;
	public Toggle[] missionToggles;

	public GameObject heli, heliFrag, tank1, tankFrag1, tank2, tankFrag2, tank3, tankFrag3;


	public bool firstHelp = true;

	/// <summary>
	/// The static instance is assigned when the object is constructed, and scripts such as
	/// ItemCollect and FirstLvlController call this object through it.
	/// </summary>
	public PlayUIController()
	{
		instance = this;
	}
	
	void Awake ()
	{
		menuPanel.SetActive (true);
		pausePanel.SetActive (false);
		gameoverPanel.SetActive (false);
        gamefailPanel.SetActive(false);
        missionPanel.SetActive (false);
		helpPanel.SetActive (false);
		grabButton.interactable = false;
		c4Button.interactable = false;
		c4TriggerButton.gameObject.SetActive (false);
		mapButton.interactable = false;
		firstHelp = true; 

        int sound = PlayerPrefs.GetInt("SOUND", 0);
        soundButton.GetComponent<Image>().sprite = soundImages[sound];
		// There are five missions: taking the C4 (toggle 0), planting at C41 and C42 (toggles 1
		// and 2), taking the map (toggle 3), and detonating after reaching the exit (toggle 4).
		missionTotal = 5;
		missionComplete = 0;
		missionToggles [0].isOn = false;
		missionToggles [1].isOn = false;
		missionToggles [2].isOn = false;
		missionToggles [3].isOn = false;
		missionToggles [4].isOn = false;
		objectiveText.text = "OBJECTIVES " + missionComplete.ToString () + "/" + missionTotal.ToString ();
	}

	public void StartGame ()
	{
		SoundController.instance.ButtonClickSound();
		firstHelp = false;
		helpPanel.SetActive (false);
		FirstLvlController.instance.StartGame ();
	}

	public void TimerUpdate (string timerTxt)
	{
		timerText.text = timerTxt;
	}

	public void ChangeScene(string sceneName)
	{
        SoundController.instance.ButtonClickSound();
        // Time.timeScale is global and survives a scene load, so leaving from a paused panel would
        // otherwise start the next scene frozen.
        Time.timeScale = 1f;
		if (sceneName == "Level_01") 
		{
			PlayerPrefs.SetInt("LEVEL", 0);
		}
		else if (sceneName == "Level_02") 
		{
			PlayerPrefs.SetInt("LEVEL", 1);
		}
		else if (sceneName == "Level_03") 
		{
			PlayerPrefs.SetInt("LEVEL", 2);
		}
        SceneManager.LoadScene (sceneName);
	}
	
	public void ShowPausePanel ()
	{
        SoundController.instance.ButtonClickSound();
        pausePanel.SetActive (true);
		FirstLvlController.instance.GamePaused ();
	}
	
	public void HidePausePanel ()
	{
        SoundController.instance.ButtonClickSound();
        pausePanel.SetActive (false);
		FirstLvlController.instance.GameResumed ();
	}

	public void ShowMissionPanel ()
	{
        SoundController.instance.ButtonClickSound();
        missionPanel.SetActive (true);
		FirstLvlController.instance.GamePaused ();
	}

	public void HideMissionPanel ()
	{
        SoundController.instance.ButtonClickSound();
        missionPanel.SetActive (false);
		FirstLvlController.instance.GameResumed ();
	}

	public void ShowHelpPanel ()
	{
        SoundController.instance.ButtonClickSound();
        helpPanel.SetActive (true);
		// firstHelp stays true until StartGame or HideHelpPanel runs, so the opening help shows
		// Start and later views show Close.
		if (firstHelp) 
		{
			closeBtn.gameObject.SetActive (false);
			startBtn.gameObject.SetActive (true);
		}
		else
		{
			startBtn.gameObject.SetActive (false);
			closeBtn.gameObject.SetActive (true);
		}
		// This also pauses the opening help, so the countdown waits until StartGame resets
		// timeScale and records the start time.
		FirstLvlController.instance.GamePaused ();
	}
	
	public void HideHelpPanel ()
	{
        SoundController.instance.ButtonClickSound();
        firstHelp = false;
		helpPanel.SetActive (false);
		FirstLvlController.instance.GameResumed ();
	}
	
	public void GameFailedUIShow ()
	{
        SoundController.instance.PlayGameFailSound();
        gamefailPanel.SetActive (true);
	}	
	
	public void GameOverSuccessUIShow ()
	{
		gameoverPanel.SetActive (true);
	}	
	

	public void SoundOnOff ()
    {
        SoundController.instance.ButtonClickSound();
        SoundController.instance.SoundOnOff ();
		soundButton.GetComponent<Image>().sprite = soundImages[SoundController.instance.sound];
	}
	
	public void PlayerGunFire ()
	{
		FirstLvlController.instance.PlayerGunFire ();
	}


	// Collect Items
	public void ActiveGrabBtn ()
	{
		grabButton.interactable = true;
	}

	public void InactiveGrabBtn ()
	{
		grabButton.interactable = false;
	}

	public void ActiveC4Btn ()
	{
		c4Button.interactable = true;
	}

	public void InactiveC4Btn ()
	{
		c4Button.interactable = false;
	}

	public void CollectItems ()
	{
        SoundController.instance.PlayPlantGrabSound();
        // nearItemName is the last name ItemCollect set within 5 units; only "C4" and "Map" are
        // handled, and any other name just plays the sound.
        if (nearItemName == "C4") 
		{
			// Picking up the C4 box gives two charges, kept as the counter text that SetC4 reads
			// and lowers.
			c4Text.text = "2";
			Destroy(c4Box);
			grabButton.interactable = false;
			missionComplete++;
			MissionUpdate();
			missionToggles[0].isOn = true;
		}
		else if (nearItemName == "Map") 
		{
			Destroy(mapPaper);
			mapButton.interactable = true;
			grabButton.interactable = false;
			missionComplete++;
			MissionUpdate();
			missionToggles[3].isOn = true;
		}
	}

	public void SetC4 ()
	{
		// The counter text acts as the charge count: the first plant takes it from "2" to "1" and
		// the second from "1" to "0", which also sets c4Setted.
		if (c4ItemName == "C41" && c4Text.text != "0") 
		{
            SoundController.instance.PlayPlantGrabSound();
            if (c4Text.text == "2") 
			{
				c4Text.text = "1";
				c4Button.interactable = false;
			}
			else if (c4Text.text == "1")
			{
				c4Text.text = "0";
				c4Button.interactable = false;
				c4Setted = true;
			}

			// Disabling the spot's C4Set component and showing child 0 while hiding child 1 marks
			// the spot as planted.
			c41.GetComponent<C4Set>().enabled = false;
			c41.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			c41.gameObject.transform.GetChild(1).gameObject.SetActive(false);

			missionComplete++;
			MissionUpdate();
			missionToggles[1].isOn = true;
		}
		else if (c4ItemName == "C42" && c4Text.text != "0")
		{
            SoundController.instance.PlayPlantGrabSound();
            Debug.Log("C42 setted");
			if (c4Text.text == "2") 
			{
				c4Text.text = "1";
				c4Button.interactable = false;
			}
			else if (c4Text.text == "1")
			{
				c4Text.text = "0";
				c4Button.interactable = false;
				c4Setted = true;
			}

			c42.GetComponent<C4Set>().enabled = false;
			c42.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			c42.gameObject.transform.GetChild(1).gameObject.SetActive(false);
			
			missionComplete++;
			MissionUpdate();
			missionToggles[2].isOn = true;
		}	

		// Once both charges are planted, the plant button is swapped for the trigger button.
		if (c4Text.text == "0" && c4Setted)
		{
            SoundController.instance.PlayPlantGrabSound();
            c4Button.gameObject.SetActive(false);
			c4TriggerButton.gameObject.SetActive(true);
		}
	}

	public void ReachExitPoint ()
	{
		SoundController.instance.ButtonClickSound();
		reachExit = true;
	}

	public void TriggerC4 ()
	{
		heli.SetActive (false);
		heliFrag.SetActive (true);

        SoundController.instance.PlayC4ExploSound();
        tank1.SetActive (false);
		tankFrag1.SetActive (true);
		tank2.SetActive (false);
		tankFrag2.SetActive (true);
		tank3.SetActive (false);
		tankFrag3.SetActive (true);

        SoundController.instance.PlayC4ExploSound();

        // Detonation is a win only if ReachExitPoint set reachExit beforehand; the fifth mission
        // is then counted before GameOverSuccess.
        if (reachExit)
		{
			missionComplete++;
			MissionUpdate();
			missionToggles[4].isOn = true;
			FirstLvlController.instance.GameOverSuccess();
		}
		else
		{
			FirstLvlController.instance.GameFailedForDeath();
		}
	}

	public void MissionUpdate ()
	{
		objectiveText.text = "OBJECTIVES " + missionComplete.ToString () + "/" + missionTotal.ToString ();
		// Exactly four completed missions activate exitHelper, which points to the exit still to
		// be reached.
		if (missionComplete == 4) 
		{
			exitHelper.SetActive(true);
		}
	}

	public void FocusCameraToPlayer ()
	{
		SoundController.instance.ButtonClickSound();
		playerHelper.SetActive(true);
		StartCoroutine(HidePlayerHelper());
	}

	/// <summary>
	/// Hides playerHelper after 3 seconds; WaitForSeconds uses scaled time, so the wait does not
	/// finish while the game is paused.
	/// </summary>
	IEnumerator HidePlayerHelper ()
	{
		yield return new WaitForSeconds (3f);
		playerHelper.SetActive(false);
	}

}
