/*
 * Drives the home menu. Awake shows the menu panel, hides the help and about panels, picks the
 * sound button sprite from SOUND, shows BESTSCORE, and enables the level buttons from 0 up to
 * UNLOCK. The buttons switch between the menu and the help or about panel, toggle sound through
 * SoundController, and load a level scene after storing its LEVEL index, which FirstLvlController
 * reads in Awake. Escape quits only when HomeScene is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HomeUIController : MonoBehaviour {

	int sound;
	public GameObject menuPanel;
	public GameObject helpPanel;
	public GameObject aboutPanel;
	public Button soundButton;
	public Sprite[] soundImages;
	
	public bool HomeScene;

	int unlock;
	int level;
	int bestScore;
	public Text bestScoreText;

	public Button[] levelButtons;

	// Use this for initialization
	void Awake () {
		menuPanel.SetActive (true);

		if (helpPanel != null) {
			helpPanel.SetActive (false);
		}
        if (aboutPanel != null)
        {
            aboutPanel.SetActive(false);
        }

        sound = PlayerPrefs.GetInt ("SOUND", 0);
        // SOUND is 0 or 1, as SoundController writes it, and selects the matching sprite.
        soundButton.GetComponent<Image>().sprite = soundImages[sound];

		unlock = PlayerPrefs.GetInt ("UNLOCK", 0);
		level = PlayerPrefs.GetInt ("LEVEL", 0);
		bestScore = PlayerPrefs.GetInt ("BESTSCORE", 0);
		bestScoreText.text = "Best Score: " + bestScore;

		if (levelButtons.Length > 0) 
		{
			// The loop is inclusive, so UNLOCK 1 enables buttons 0 and 1.
			for (int i = 0; i <= unlock; i++)
			{
				levelButtons[i].interactable = true;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey ("escape")) {
			if (HomeScene) {
				Application.Quit ();
			}
		}
	}

	public void ChangeScene(string sceneName)
	{
        SoundController.instance.ButtonClickSound();
        // Level_01 to Level_03 store LEVEL 0 to 2; any other scene name loads with LEVEL
        // unchanged.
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

	public void ShowHelpPanel ()
	{
        SoundController.instance.ButtonClickSound();
        menuPanel.SetActive (false);
		helpPanel.SetActive (true);
	}

	public void HideHelpPanel ()
	{
        SoundController.instance.ButtonClickSound();
        helpPanel.SetActive (false);
		menuPanel.SetActive (true);
	}

	public void ShowAboutPanel ()
	{
		SoundController.instance.ButtonClickSound();
		menuPanel.SetActive (false);
		aboutPanel.SetActive (true);
	}

	public void HideAboutPanel ()
	{
		SoundController.instance.ButtonClickSound();
		aboutPanel.SetActive (false);
		menuPanel.SetActive (true);
	}

	public void SoundOnOff ()
    {
		SoundController.instance.ButtonClickSound();
		SoundController.instance.SoundOnOff ();
        // The sprite is read after the toggle, so it shows the new state.
        soundButton.GetComponent<Image>().sprite = soundImages[SoundController.instance.sound];
	}

}
