/*
 * Keeps one audio manager alive across scene loads, owning the music source, the menu click source
 * and the three volume levels. Start waits for the player data to load, then either restores the
 * saved volumes or stores defaults, and assigns the menu track. PlayBackgroundMusic switches
 * between the menu track and a random game track. PlayGameMenuSound plays the click or error clip
 * at volumeSound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainAudioManager : MonoBehaviour
{

	//Background sounds
	public AudioClip _backClip;
	[SerializeField]
	private AudioClip[] _gameMenuClips;

	public AudioSource backSource;
	public AudioSource clickSource;
	
	[HideInInspector]
	public float volumeSound = 1f;
	[HideInInspector]
	public float volumeSFX = 1f;

	[HideInInspector]
	public float volumeMusic = 1f;

	public bool Paused;

	public AudioSource volumeSource;
	public AudioSource sfxSource;


	public AudioClip lastPlayedSong;

    bool _initializationDone;


	private static MainAudioManager _instance;
	public static MainAudioManager Instance{
		get{ return _instance; }
		set{ _instance = value; }
	}


	void Awake()
	{
		// A later copy destroys its whole GameObject, so only the first instance stays.
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(this);
	}



	// Use this for initialization
	IEnumerator Start()
	{
        // The saved profile tells whether volumes were stored, so it has to be loaded first.
        while (!PlayerDataManager._dataIsLoaded)
        {
            yield return null;
        }
        if (!_initializationDone)
        {
            if (PlayerDataManager.Instance.StartSound)
            {
                volumeSound = PlayerPrefs.GetFloat("volumeSound");
                volumeSFX = PlayerPrefs.GetFloat("volumeSFX");
                // Music is scaled by 0.8 when loaded and again below, so a saved 1.0 plays at
                // 0.64 until PlayBackgroundMusic sets it to 0.8.
                volumeMusic = PlayerPrefs.GetFloat("volumeMusic") * 0.8f;
            }
            else
            {
                // On the first run all three volumes start at 0.49 and are saved, and StartSound
                // is set so later runs take the saved branch; music then plays at 0.49*0.8 =
                // 0.392.
                volumeSound = 0.49f;
                PlayerPrefs.SetFloat("volumeSound", volumeSound);
                volumeSFX = 0.49f;
                PlayerPrefs.SetFloat("volumeSFX", volumeSFX);
                volumeMusic = 0.49f;
                PlayerPrefs.SetFloat("volumeMusic", volumeMusic);
                PlayerPrefs.Save();
                PlayerDataManager.Instance.StartSound = true;
            }
            // Any exception here is swallowed and leaves _initializationDone false.
            try
            {
                backSource.clip = _backClip;
                backSource.volume = volumeMusic * 0.8f;
                _initializationDone = true;
            }
            catch
            {
            }
        }
	}

	public void PlayBackgroundMusic(string level, bool isNeedToPlay = true)
	{
		try
		{
			if (level == "MainMenu")
			{
				backSource.clip = _backClip;
				lastPlayedSong = _backClip;
			}
			else
			{
				backSource.Stop();
				int n = Random.Range(0, GameAudioManager.Instance._gameClip.Length);
				var clip = GameAudioManager.Instance._gameClip[n];

				// A game clip is assigned only when a song has been recorded and the pick differs
				// by name; otherwise backSource keeps its current clip.
				if (lastPlayedSong && clip.name != lastPlayedSong.name)
				{
					backSource.clip = clip;
					lastPlayedSong = clip;
				}
			}

			backSource.volume = volumeMusic;
			if (isNeedToPlay)
			{
				backSource.Play();
			}
			else
			{
				backSource.Stop();
			}
		}
		catch
		{
		}
	}

    static Dictionary<string, int> uh;

    public void PlayGameMenuSound(string soundName)
    {
        switch (soundName)
        {
            case "Click":
                // Index 0 is the click clip and index 1 the error clip; any other name throws.
                clickSource.clip = _gameMenuClips[0];
                break;
            case "Error":
                clickSource.clip = _gameMenuClips[1];
                break;
            default:
                throw new System.ArgumentOutOfRangeException("sound");
        }
        clickSource.volume = volumeSound;
        clickSource.Play();
    }

}
