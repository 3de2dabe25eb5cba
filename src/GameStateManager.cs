using UnityEngine;

/// <summary>
/// Singleton kept across scene loads that moves the game between its states. Game and GameOver
/// belong to the level being played; the other states are screens of the menu scene. A state whose
/// scene is not loaded shows the current scene's loading screen, loads the scene and opens its
/// UIStateManager state once the scene is in; otherwise the state opens at once.
/// </summary>
public class GameStateManager : MonoBehaviour
{
    public enum GameState
    {
        MainMenu,
        Game,
        GameOver,
        ChangeLevel,
        Options,
        Achievments
    }

    private const int MainMenuScene = 0;

    public GameState CurrentState { get; private set; }

    /// <summary>
    /// Set by the menu's tutorial entries; the end of the tutorial reads and clears them to open the
    /// level choice or the options instead of a level.
    /// </summary>
    [HideInInspector]
    public bool CangeLevel;
    [HideInInspector]
    public bool Options;

    private bool _isLoading;
    private UIStateManager.UIState _stateAfterLoad;
    private bool _backAfterLoad;

    private static GameStateManager _instance;
    public static GameStateManager Instance
    {
        get { return _instance; }
        set { _instance = value; }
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
    }

    /// <summary>
    /// The loaded scene's objects are awake by now, so its screens can be opened, with the music
    /// that goes with them.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (!_isLoading)
        {
            return;
        }
        _isLoading = false;
        if (MainAudioManager.Instance != null)
        {
            MainAudioManager.Instance.PlayBackgroundMusic(_stateAfterLoad == UIStateManager.UIState.Game ? Application.loadedLevelName : "MainMenu");
        }
        UIStateManager.Instance.ChangeState(_stateAfterLoad, _backAfterLoad);
    }

    /// <summary>
    /// Plays the scene with that index as a game level (the tutorial is one).
    /// </summary>
    public void LoadLVL(int level)
    {
        CurrentState = GameState.Game;
        LoadScene(level, null, UIStateManager.UIState.Game, false);
    }

    public void StateMainMenu()
    {
        ChangeState(GameState.MainMenu);
    }

    public void ChangeState(GameState state)
    {
        ChangeState(state, false);
    }

    /// <summary>
    /// changingUsingBackButton is handed to UIStateManager.ChangeState.
    /// </summary>
    public void ChangeState(GameState state, bool changingUsingBackButton)
    {
        // The human's death and the zombie at his side can both end the round; it ends once.
        if (state == GameState.GameOver && CurrentState == GameState.GameOver)
        {
            return;
        }
        CurrentState = state;
        bool isMenuState = state != GameState.Game && state != GameState.GameOver;
        if (isMenuState && Application.loadedLevel != MainMenuScene)
        {
            LoadScene(MainMenuScene, null, ToUIState(state), changingUsingBackButton);
        }
        else
        {
            UIStateManager.Instance.ChangeState(ToUIState(state), changingUsingBackButton);
        }
    }

    public void ChangeState(GameState state, string sceneName)
    {
        ChangeState(state, sceneName, false);
    }

    /// <summary>
    /// Loads the named scene and opens the state there, for example Game in "Level1".
    /// </summary>
    public void ChangeState(GameState state, string sceneName, bool changingUsingBackButton)
    {
        CurrentState = state;
        LoadScene(-1, sceneName, ToUIState(state), changingUsingBackButton);
    }

    private static UIStateManager.UIState ToUIState(GameState state)
    {
        switch (state)
        {
            case GameState.Game:
                return UIStateManager.UIState.Game;
            case GameState.GameOver:
                return UIStateManager.UIState.GameOver;
            case GameState.ChangeLevel:
                return UIStateManager.UIState.ChangeLevel;
            case GameState.Options:
                return UIStateManager.UIState.Options;
            case GameState.Achievments:
                return UIStateManager.UIState.Achievements;
            default:
                return UIStateManager.UIState.MainMenu;
        }
    }

    /// <summary>
    /// A null sceneName loads by index.
    /// </summary>
    private void LoadScene(int index, string sceneName, UIStateManager.UIState uiState, bool changingUsingBackButton)
    {
        _isLoading = true;
        _stateAfterLoad = uiState;
        _backAfterLoad = changingUsingBackButton;
        ShowLoadScreen();
        if (sceneName != null)
        {
            Application.LoadLevelAsync(sceneName);
        }
        else
        {
            Application.LoadLevelAsync(index);
        }
    }

    /// <summary>
    /// A level's loading screen if one is loaded, else the menu's.
    /// </summary>
    private void ShowLoadScreen()
    {
        UIGameResources game = FindObjectOfType<UIGameResources>();
        GameObject loadScreen = null;
        if (game != null)
        {
            loadScreen = game.LoadScreen;
        }
        else if (UIResources.Instance != null)
        {
            loadScreen = UIResources.Instance.LoadScreen;
        }
        if (loadScreen != null)
        {
            loadScreen.SetActive(true);
        }
    }
}
