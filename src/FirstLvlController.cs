/*
 * Runs a level's countdown and outcome. Awake reads the chosen LEVEL and the highest UNLOCK from
 * PlayerPrefs, Start sets the time limit and target score for levels 0 to 2 and shows the help
 * panel, and StartGame, reached through PlayUIController, begins the countdown that Update
 * advances each frame. Winning, dying or running out of time sets gameOver, shows the matching
 * panel through PlayUIController.instance and calls AdsController.ShowIntAds. Pausing sets
 * Time.timeScale to 0 and resuming sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstLvlController : MonoBehaviour {

	public static FirstLvlController instance;
	public GameObject Player;
	public bool cameraPanZoom = true;
	public bool cameraFollow = true;

	public float timerCount;
	public float timerStartTime;
	public float timerLvlTime;
	public bool gameOver;
	public bool gameStart;
	public bool gamePaused;
	int score;
	int targetScore;
	int timerMin;
	int timerSec;
	string timerText;

	int unlock;
	int level;
	
	
	/// <summary>
	/// The static instance is assigned when the object is constructed, and other scripts reach this
	/// controller through FirstLvlController.instance; a later construction replaces it.
	/// </summary>
	public FirstLvlController()
	{
		instance = this;
	}
	
	
	void Awake()
	{
		unlock = PlayerPrefs.GetInt("UNLOCK", 0);
		level = PlayerPrefs.GetInt("LEVEL", 0);
	}
	
	void Start () {
		score = 0;
		GameStartInstruction ();
		if (level == 0)
		{
			timerCount = timerLvlTime = 300f;
			targetScore = 10;
		}
		else if (level == 1)
		{
			timerCount = timerLvlTime = 60f;
			targetScore = 20;
		}
		else if (level == 2)
		{
			timerCount = timerLvlTime = 45f;
			targetScore = 30;
		}
		
		if (!gameStart)
		{
			GameStartInstruction();
		}
		if (timerCount > 0f)
		{
			// For level 0's 300 seconds this gives 5 minutes and 0 seconds before any play starts.
			timerMin = (int)(timerCount / 60f);
			timerSec = (int)(timerCount % 60);
			timerText = string.Format("{00:00}:{1:00}", timerMin, timerSec); 
			PlayUIController.instance.TimerUpdate(timerText);
		}
	}
	
	
	void Update () {
		if (gameStart && !gameOver)
		{
			TimerCounter ();
		}
	}
	
	public void GameStartInstruction ()
	{
		PlayUIController.instance.ShowHelpPanel ();
	}
	
	public void StartGame ()
	{
		gameStart = true;
		gamePaused = false;
		Time.timeScale = 1f;
		timerStartTime = Time.time;
	}
	
	public void TimerCounter ()
	{
		// Remaining time is the level limit minus seconds since StartGame; with a limit of 60, a
		// start at Time.time 10 and a current time of 25, 45 seconds remain and the display reads
		// 00:45. Time.time is scaled, so it does not advance while paused.
		timerCount = Time.time - timerStartTime;
		timerCount = timerLvlTime - timerCount;
		
		if (timerCount > 0f)
		{
			timerMin = (int)(timerCount / 60f);
			timerSec = (int)(timerCount % 60);
			timerText = string.Format("{00:00}:{1:00}", timerMin, timerSec); 
			PlayUIController.instance.TimerUpdate(timerText);
		}
		else
		{
			PlayUIController.instance.TimerUpdate("00:00");
			GameFailedForTimeOut ();
		}
	}
	
	
	public void GamePaused ()
	{
		Time.timeScale = 0f;
		gamePaused = true;
	}
	
	public void GameResumed ()
	{
		Time.timeScale = 1f;
		gamePaused = false;
	}
	
	public void GameFailedForDeath ()
	{
		gameOver = true;
		gameStart = false;
		PlayUIController.instance.GameFailedUIShow ();
		AdsController.ShowIntAds();
	}

	public void GameFailedForTimeOut ()
	{
		gameOver = true;
		gameStart = false;
		PlayUIController.instance.GameFailedUIShow ();
		AdsController.ShowIntAds();
	}

	public void GameOverSuccess ()
	{
		gameOver = true;
		gameStart = false;
		// UNLOCK becomes level+1 unless it is already higher. Level 2 is the last and unlocks nothing.
		if (level < 2 && level + 1 > unlock)
		{
			PlayerPrefs.SetInt("UNLOCK", level+1);
		}
		PlayUIController.instance.GameOverSuccessUIShow();
		AdsController.ShowIntAds();
	}
	
	public void PlayerGunFire ()
	{
		Player.GetComponent<PlayerManager>().GunFire ();
	}

	public void ShowCameraFullMap ()
	{
		cameraFollow = false;
		// The full map zooms out to orthographic size 50 and stops following; HideCameraFullMap
		// goes back to size 20.
		Camera.main.orthographicSize = 50f;
	}

	public void HideCameraFullMap ()
	{
		cameraFollow = true;
		Camera.main.orthographicSize = 20f;
	}

	



}
