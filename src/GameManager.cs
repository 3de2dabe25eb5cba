using System;
using UnityEngine;

/// <summary>
/// Singleton kept across scene loads. It owns the achievement manager and runs its checks every
/// frame, keeps the game's pause, and holds what the current level shares: the beacon spawner, the
/// touch controls and the human's events.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Made in Awake, before PlayerDataManager's loader hands it the saved achievements.
    /// </summary>
    public AchieveManager AchieveManager { get; private set; }

    /// <summary>
    /// Set by PlayerDataManager once the saved data is loaded.
    /// </summary>
    [HideInInspector]
    public bool getData;

    /// <summary>
    /// The level's beacon spawner; it registers itself and clears this when disabled.
    /// </summary>
    [HideInInspector]
    public SignalBeaconsSpowner signalsController;

    /// <summary>
    /// Raised by a beacon when its activation completes.
    /// </summary>
    public Action SignalActivatedAction;

    /// <summary>
    /// Danger levels for the human: positive makes him flee, negative calms him.
    /// </summary>
    public Action<int> DangerAction;

    private GameObject _cFreak;
    private bool _paused;

    private static GameManager _instance;
    public static GameManager Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    /// <summary>
    /// The level's touch controls (the object holding TouchControll), looked up once per level.
    /// </summary>
    public GameObject CFreak
    {
        get
        {
            if (_cFreak == null)
            {
                TouchControll touch = FindObjectOfType<TouchControll>();
                if (touch != null)
                {
                    _cFreak = touch.gameObject;
                }
            }
            return _cFreak;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(this);
        AchieveManager = new AchieveManager();
    }

    void Update()
    {
        AchieveManager.Update();
    }

    /// <summary>
    /// The listeners of the old level went with it.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        SignalActivatedAction = null;
        DangerAction = null;
    }

    /// <summary>
    /// A game always starts unpaused, even when the level was left paused, and the revive offer
    /// may show again.
    /// </summary>
    public void StartGame()
    {
        PlayerDataManager.Instance._isAdrenaline = false;
        if (_paused)
        {
            SetPaused(false);
        }
    }

    /// <summary>
    /// Leaving a game ends its pause too.
    /// </summary>
    public void StopGame()
    {
        if (_paused)
        {
            SetPaused(false);
        }
    }

    /// <summary>
    /// Pauses a running game or resumes a paused one.
    /// </summary>
    public void Pause()
    {
        SetPaused(!_paused);
    }

    /// <summary>
    /// Keeps UIStateManager's flag, the time scale, the game clock and the pause popup in step.
    /// </summary>
    private void SetPaused(bool paused)
    {
        _paused = paused;
        Time.timeScale = paused ? 0 : 1;
        if (UIStateManager.Instance != null)
        {
            UIStateManager.Instance.paused = paused;
        }
        if (PlayerDataManager.Instance != null)
        {
            PlayerDataManager.Instance.Pause(paused);
        }
        // The level's resources are looked up without UIGameResources.Instance, which is null
        // outside a level.
        UIGameResources game = FindObjectOfType<UIGameResources>();
        if (game != null && game.GameScreen != null && game.GameScreen.pausePopUp != null)
        {
            game.GameScreen.pausePopUp.SetActive(paused);
        }
    }
}
