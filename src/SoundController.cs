/*
 * Plays background music and sound effects under a sound flag stored in PlayerPrefs as SOUND,
 * where 0 means on and 1 means off. Awake loads the flag and starts the looping background music.
 * SoundOnOff flips the flag, saves it, and then restarts or stops the music. Short effects play as
 * one-shot clips at the camera position, while the fail and game-over clips replace the music on
 * this_audioSrc.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public static SoundController instance;
	public GameObject camera;
	public AudioClip backgroundSound;
    public AudioClip clickSound;
    public AudioClip c4explosionSound;
    public AudioClip plantGrabSound;
    public AudioClip onmywaySound;
    public AudioClip gamefailSound;
    public AudioClip gameoverSound;
    public AudioSource this_audioSrc;

    public int sound;

	/// <summary>
	/// The static instance is assigned when the object is constructed, and the UI controllers call
	/// sounds through SoundController.instance.
	/// </summary>
	public SoundController ()
	{
		instance = this;
	}

	// Use this for initialization
	void Awake () {
        sound = PlayerPrefs.GetInt("SOUND", 0);
        PlayBGSound();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SoundOnOff ()
    {
        if (sound == 0)
        {
            sound = 1;
        }
        else
        {
            sound = 0;
        }

        PlayerPrefs.SetInt("SOUND", sound);

        // With sound on, PlayBGSound restarts the looping background clip; with sound off, it
        // stops the source.
        PlayBGSound();        
	}


    public void ButtonClickSound ()
    {
        if (sound == 0)
        {
            AudioSource.PlayClipAtPoint(clickSound, camera.transform.position);
        }
    }



    public void PlayC4ExploSound()
    {
        if (sound == 0)
        {
            AudioSource.PlayClipAtPoint(c4explosionSound, camera.transform.position);
        }
    }


    public void PlayPlantGrabSound()
    {
        if (sound == 0)
        {
            AudioSource.PlayClipAtPoint(plantGrabSound, camera.transform.position);
        }
    }


    public void PlayOnmywaySound()
    {
        if (sound == 0)
        {
            AudioSource.PlayClipAtPoint(onmywaySound, camera.transform.position);
        }
    }

	public void PlayGameFailSound ()
	{
		// The source is stopped even when sound is off, so the music always ends here; with sound
		// on, the fail clip loops in its place.
		this_audioSrc.Stop ();
		if (sound == 0)
		{
			this_audioSrc.clip = gamefailSound;
			this_audioSrc.loop = true;
			this_audioSrc.Play();
		}
	}

	public void PlayGameOverSound ()
	{
		this_audioSrc.Stop ();
		if (sound == 0)
		{
			this_audioSrc.clip = gameoverSound;
			this_audioSrc.loop = false;
			this_audioSrc.Play();
		}
	}

	public void PlayBGSound ()
	{
		if (sound == 0)
		{
			this_audioSrc.clip = backgroundSound;
			this_audioSrc.loop = true;
			this_audioSrc.Play();
		}
		else
		{
			this_audioSrc.Stop ();
		}
	}


}
