using System.Collections;
using UnityEngine;

/// <summary>
/// The level's sounds: clip arrays that a random clip is picked from, and the sources they play
/// on. _audioSources holds the zombie (0), human voice (1), human death (2) and goat (3) sources;
/// FreandlyFire plays its warning on index 4. The human sets _guySource and powerUpSource.
/// </summary>
public class GameAudioManager : MonoBehaviour
{
    private const int ZombieSource = 0;
    private const int HumanSource = 1;
    private const int DyingSource = 2;
    private const int GoatSource = 3;

    public AudioClip[] _zombieAttackClips;
    public AudioClip[] _zombieApearSpeakSound;
    public AudioClip[] _zombieClips;
    public AudioClip[] _zombieDyingClips;
    public AudioClip[] _maleGruntHurt;
    public AudioClip[] _humanClips;
    public AudioClip[] _dyingClips;
    public AudioClip[] _goatHitClips;
    public AudioClip[] _pussycatClips;
    /// <summary>
    /// Power-up sounds, found by their clip name ("AddAmmo", "PowerUp", "Goat").
    /// </summary>
    public AudioClip[] _powerUpClips;
    /// <summary>
    /// Level music; MainAudioManager picks from it.
    /// </summary>
    public AudioClip[] _gameClip;

    public AudioSource[] _audioSources;
    [HideInInspector]
    public AudioSource _guySource;
    [HideInInspector]
    public AudioSource powerUpSource;

    /// <summary>
    /// Set while a zombie's appearance speech plays, so only one speaks at a time.
    /// </summary>
    [HideInInspector]
    public bool isPlayingZAS;

    private static GameAudioManager _instance;
    public static GameAudioManager Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void PlayRandomZombieDyingSound(AudioSource source)
    {
        PlayRandom(source, _zombieDyingClips);
    }

    public void PlayRandomZombieSound()
    {
        PlayRandom(_audioSources[ZombieSource], _zombieClips);
    }

    public void PlayRandomHumanSound()
    {
        PlayRandom(_audioSources[HumanSource], _humanClips);
    }

    public void PlayRandomDyingSound()
    {
        PlayRandom(_audioSources[DyingSource], _dyingClips);
    }

    public void PlayRandomGoatHItSound()
    {
        PlayRandom(_audioSources[GoatSource], _goatHitClips);
    }

    public void PlayPussycatSound()
    {
        PlayRandom(powerUpSource, _pussycatClips);
    }

    /// <summary>
    /// Plays the power-up clip named clipName; an unknown name plays nothing.
    /// </summary>
    public void PlayBulletPowerUpSound(string clipName)
    {
        foreach (AudioClip clip in _powerUpClips)
        {
            if (clip != null && clip.name == clipName)
            {
                Play(powerUpSource, clip);
                return;
            }
        }
    }

    /// <summary>
    /// Holds the flag named (only "isPlayingZAS" exists) for time seconds.
    /// </summary>
    public void speakingCD(float time, string flag)
    {
        StartCoroutine(SpeakingCooldown(time, flag));
    }

    IEnumerator SpeakingCooldown(float time, string flag)
    {
        SetFlag(flag, true);
        yield return new WaitForSeconds(time);
        SetFlag(flag, false);
    }

    private void SetFlag(string flag, bool value)
    {
        if (flag == "isPlayingZAS")
        {
            isPlayingZAS = value;
        }
    }

    private void PlayRandom(AudioSource source, AudioClip[] clips)
    {
        if (clips == null || clips.Length == 0)
        {
            return;
        }
        Play(source, clips[Random.Range(0, clips.Length)]);
    }

    private void Play(AudioSource source, AudioClip clip)
    {
        if (source == null)
        {
            return;
        }
        source.clip = clip;
        source.volume = MainAudioManager.Instance.volumeSound;
        source.Play();
    }
}
