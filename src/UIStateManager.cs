/*
 * Singleton that switches UI screens and keeps a back-navigation history. ChangeState hides every
 * child of the "UIScreens" object and sets CurrentState. It then activates that state's screens
 * and keeps the IScreen of the last one activated. AddToHistory and the AH_ helpers push entries
 * that pair GameObjects with the active state given to them. BackInHistory, run on Escape, undoes
 * the top entry by inverting those states, or changes to the state of the entry beneath when the
 * top entry belongs to another state. The history is cleared on each level load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIStateManager : MonoBehaviour
{
    public enum UIState
    {
        MainMenu,
        LevelSelect,
        Game,
        ReturnToGame,
        GameOver,
        Shop,
        WeaponShop,
        Profile,
        Achievements,
        Leaderboards,
        Settings,
        Invest,
        DailyBonus,
        Cheat,
        ShopGold,
        ShopCash,
        ShopSpecial,
        ExitPopup,
        ChangeLevel,
        Options
    }

    /// <summary>
    /// Starts as MainMenu, the enum's first value, until ChangeState sets it.
    /// </summary>
    public UIState CurrentState { get; private set; }
    /// <summary>
    /// Holds the IScreen of the last screen InstantiateScreen activated. For MainMenu this is the
    /// TopMenuScreenPrefab's component, not the main menu's, and it is null when that screen has
    /// none.
    /// </summary>
    public IScreen CurrentStateInterface { get; private set; }
    [HideInInspector]
    public bool backed = false;
    [HideInInspector]
    public bool paused = false;

    [HideInInspector] public int loadedLevel;

    /// <summary>
    /// The last element is the top. AddToHistory only records entries; callers set the objects'
    /// active states themselves.
    /// </summary>
    private List<History> _history = new List<History>();

    /// <summary>
    /// Copied onto the weapon shop screen when back navigation returns to WeaponShop.
    /// </summary>
    [HideInInspector] public int numWeapon = -1;

    private static UIStateManager _instance;
    public static UIStateManager Instance { 
        get
        {
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// The first instance wins and survives scene loads, and any later duplicate destroys its own
    /// GameObject.
    /// </summary>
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

    void OnLevelWasLoaded(int level)
    {
        // The history is emptied on each level load, and the loaded index and the player's level
        // at start are stored.
        ClearHistory();
        PlayerStatsBehaviour.Instance.isEnergyRemoved = false;
        loadedLevel = level;
        PlayerStatsBehaviour.Instance.playerLvlAtStart = PlayerDataManager.Instance.Level;
    }
    public void ClearHistory()
    {
        _history.Clear();
    }

    private void Update()
    {
        // Escape is ignored while ads hold the pause.
        if (Input.GetKeyDown(KeyCode.Escape) && !AdsManager.PauseByAds)
        {
            BackInHistory();
        }

        if (Input.GetButtonDown("Fire1"))
        {
            backed = false;

		}
	}
    /// <summary>
    /// Pairs an object with the active state it was given when pushed. Undo sets the opposite
    /// state.
    /// </summary>
    private class Elements
    {
        public GameObject go;
        public bool state;
    }
    private class History
    {
        public Elements[] element;
        public UIState uiState;
    }
    private void BackButtonClicked()
    {
    }
    /// <summary>
    /// Requires states to be at least as long as gos. Each gos[i] is paired with states[i].
    /// </summary>
    public void AddToHistory(GameObject[] gos, bool[] states, UIState uiState)
    {
        History entry = new History();
        entry.element = new Elements[gos.Length];

        for (int i = 0; i < gos.Length; i++)
        {
            entry.element[i] = new Elements { go = gos[i], state = states[i] }; 
        }

        entry.uiState = uiState;

        _history.Add(entry);
    }
    public void BackInHistory()
    {
        // On the main menu, an empty history or any last entry other than a single panel that was
        // shown is thrown away and the history is reset to the base main menu entry.
        if (CurrentState == UIState.MainMenu)
        {
            // For example, an energy entry with three objects counts as not being a single panel,
            // so Escape on the main menu resets the history.
            if (_history.Count == 0 || _history[_history.Count - 1].element.Length != 1 || (_history[_history.Count - 1].element.Length == 1 && !_history[_history.Count - 1].element[0].state))
            {
                ClearHistory();
                AddToHistory(
                    new GameObject[] { UIResources.Instance.MainMenuScreenPrefab, UIResources.Instance.PlayerPrefab, UIResources.Instance.TopMenuScreenPrefab },
                    new bool[] { true, true, true },
                    UIState.MainMenu
                    );
            }
        }

        if (CurrentState != UIState.Game && CurrentState != UIState.GameOver)
        {
            backed = true;
            // For example, AH_GoldUp(true) on the main menu sits above the base MainMenu entry
            // with the same state. Escape then deactivates GoldUp and pops its entry.
            if (_history.Count > 1)
            {
                if (_history[_history.Count - 1].uiState == _history[_history.Count - 2].uiState)
                {
                    if (_history[_history.Count - 1].element[0].go != UIResources.Instance.SecondaryPanel)
                    {
                        for (int i = 0; i < _history[_history.Count - 1].element.Length; i++)
                        {
                            _history[_history.Count - 1].element[i].go.SetActive(!_history[_history.Count - 1].element[i].state);
                        }
                    }
                    else
                    {
                        // With weaponCount equal to 2 the secondary panel entry is dropped and the
                        // method recurses to undo the entry beneath it, which removes that entry itself.
                        if (PlayerDataManager.Instance.weaponCount != 2)
                        {
                            for (int i = 0; i < _history[_history.Count - 1].element.Length; i++)
                            {
                                _history[_history.Count - 1].element[i].go.SetActive(!_history[_history.Count - 1].element[i].state);
                            }
                        }
                        else
                        {
                            _history.RemoveAt(_history.Count - 1);
                            BackInHistory();
                            return;
                        }
                    }
                    _history.RemoveAt(_history.Count - 1);
                }
                else
                {
                    // The top entry is from another state, so the UI changes to the state beneath
                    // it and only the top entry is popped. The entry beneath stays for the next
                    // Escape. No back flag is passed, so the new screen still gets
                    // SetPreviousUiState.
                    ChangeState(_history[_history.Count - 2].uiState);

                    if (_history[_history.Count - 2].uiState == UIState.WeaponShop)
                    {
                        UIResources.Instance.WeaponShopScreenPrefab.GetComponent<WeaponShopScreen>().numWeapon = numWeapon;
                        UIResources.Instance.WeaponShopScreenPrefab.GetComponent<WeaponShopScreen>().SetSecondaryBtn();
                    }
                    _history.RemoveAt(_history.Count - 1);
                }
            }
            else
            {
                // With at most one entry, the first Escape opens the exit popup, which only
                // happens on the main menu. A second Escape while the popup is shown changes to
                // MainMenu.
                if (UIResources.Instance.ExitPopUp.activeSelf == true)
                {
                    ChangeState(UIState.MainMenu);
                }
                else
                {
                    DisableExitPopup(true);
                }
            }
        }
        else
        {
            // In Game or GameOver the top entry is always popped. It is inverted if paused with
            // more than one entry; otherwise Pause is called.
            if (_history.Count > 0)
            {
                if (paused && _history.Count > 1)
                {
                    for (int i = 0; i < _history[_history.Count - 1].element.Length; i++)
                    {
                        _history[_history.Count - 1].element[i].go.SetActive(!_history[_history.Count - 1].element[i].state);
                    }
                }
                else
                {
                    GameManager.Instance.Pause();
                }

                _history.RemoveAt(_history.Count - 1);
                
            }
            else
            {
                GameManager.Instance.Pause();
                // The first child of the "UIPopups" object is recorded as hidden under Game, so
                // the next Escape finds one entry, calls Pause and pops it.
                AddToHistory(new GameObject[] { GameObject.FindGameObjectWithTag("UIPopups").transform.GetChild(0).gameObject }, new bool[] { false }, UIState.Game);
            }
        }
    }

    /// <summary>
    /// States with no case return null.
    /// </summary>
    public GameObject GetStateObject(UIState state)
    {
        GameObject go = null;
        switch (state)
        {
            case UIState.ChangeLevel:
                break;
            case UIState.MainMenu:
                go = UIResources.Instance.MainMenuScreenPrefab;
                break;
            case UIState.LevelSelect:
                go = UIResources.Instance.SelectLevelScreenPrefab;
                break;
            case UIState.Game:
                break;
            case UIState.ReturnToGame:
                break;
            case UIState.GameOver:
                break;
            case UIState.Shop:
                go = UIResources.Instance.ShopScreenPrefab;
                break;
            case UIState.WeaponShop:
                go = UIResources.Instance.WeaponShopScreenPrefab;
                break;
            case UIState.Profile:
                go = UIResources.Instance.ProfileScreenPrefab;
                break;
            case UIState.Achievements:
                go = UIResources.Instance.AchievementsScreenPrefab;
                break;
            case UIState.Leaderboards:
                break;
            case UIState.Settings:
                break;
            case UIState.Invest:
                break;
            case UIState.DailyBonus:
                break;
            case UIState.Cheat:
                go = UIResources.Instance.Cheat;
                break;
            case UIState.ShopGold:
                go = UIResources.Instance.ShopGold;
                break;
            case UIState.ShopCash:
                go = UIResources.Instance.ShopCash;
                break;
            case UIState.ShopSpecial:
                go = UIResources.Instance.ShopSpecial;
                break;
            case UIState.Options:
                break;
            default:
                break;
        }
        return go;
    }

    #region History Back
    

    /// <summary>
    /// Sets the exit popup to the given state, showing or hiding it, but only while CurrentState is
    /// MainMenu.
    /// </summary>
    public void DisableExitPopup(bool state)
    {
        if (Instance.CurrentState == UIState.MainMenu)
        {
            UIResources.Instance.ExitPopUp.SetActive(state);
        }
    }

    public void AH_FreeWeaponUp(bool state)
    {
        Instance.AddToHistory(new GameObject[] { UIResources.Instance.FreeWeaponPanel }, new bool[] { state }, CurrentState);
    }
    public void AH_OptionsPopUp(bool state)
    {
        Instance.AddToHistory(new GameObject[] { UIResources.Instance.Options }, new bool[] { state }, CurrentState);
    }
    public void AH_GoldUp(bool state)
    {
        Instance.AddToHistory(new GameObject[] { UIResources.Instance.GoldUp }, new bool[] { state }, CurrentState);
    }
    public void AH_BucksUp(bool state)
    {
        Instance.AddToHistory(new GameObject[] { UIResources.Instance.CashUp }, new bool[] { state }, CurrentState);
    }
    public void AH_EnergyUp(bool state)
    {
        // An energy value of 60 decides which indicator is recorded as shown. For example, at 60
        // with state true, EnergyFull and EnergyPopUp are recorded active and EnergyNotFull is
        // recorded inactive.
        if (PlayerDataManager.Instance.Energy == 60)
        {
            AddToHistory(new GameObject[] { UIResources.Instance.EnergyFull, UIResources.Instance.EnergyPopUp, UIResources.Instance.EnergyNotFull },
                        new bool[] { state, state, !state },
                        CurrentState);
        }
        else
        {
            AddToHistory(new GameObject[] { UIResources.Instance.EnergyNotFull, UIResources.Instance.EnergyPopUp, UIResources.Instance.EnergyFull },
                        new bool[] { state, state, !state },
                        CurrentState);
        }
    }
    public void AH_ShopGold(bool state)
    {
        // Shop sub-panel entries are always recorded under MainMenu, with the shop screen given
        // the opposite state. Undo then swaps them back only when the entry beneath is also
        // MainMenu.
        AddToHistory(new GameObject[] { UIResources.Instance.ShopGold, UIResources.Instance.ShopScreenPrefab },
                    new bool[] { state, !state },
                    UIState.MainMenu);
    }
    public void AH_ShopSpecial(bool state)
    {
        AddToHistory(new GameObject[] { UIResources.Instance.ShopSpecial, UIResources.Instance.ShopScreenPrefab },
                    new bool[] { state, !state },
                    UIState.MainMenu);
    }
    public void AH_ShopCash(bool state)
    {
        AddToHistory(new GameObject[] { UIResources.Instance.ShopCash, UIResources.Instance.ShopScreenPrefab },
                    new bool[] { state, !state },
                    UIState.MainMenu);
    }
    public void AH_Secondary(bool state)
    {
            // When back navigation meets this panel with weaponCount at 2, it drops the entry and
            // undoes the one beneath instead.
            AddToHistory(new GameObject[] { UIResources.Instance.SecondaryPanel },
                        new bool[] { state },
                        CurrentState);
    }
    public void AH_BulletsUpPopup(bool state)
    {
        Instance.AddToHistory(new GameObject[] { UIResources.Instance.ShopBulletsUp }, new bool[] { state }, CurrentState);
    }
    #endregion

    #region ShopBack
    /// <summary>
    /// Swaps the cash sub-panel back to the shop screen directly, without touching the history.
    /// </summary>
    private void BackCash()
    {
        UIResources.Instance.ShopCash.SetActive(false);
        UIResources.Instance.ShopScreenPrefab.SetActive(true);
    }
    private void BackGold()
    {
        UIResources.Instance.ShopGold.SetActive(false);
        UIResources.Instance.ShopScreenPrefab.SetActive(true);
    }
    private void BackSpecial()
    {
        UIResources.Instance.ShopSpecial.SetActive(false);
        UIResources.Instance.ShopScreenPrefab.SetActive(true);
    }

    #endregion
    #region states
    public void StateMainMenu()
    {
        Debug.Log(">>>>>>>>>>>>>>> StateMainMenu");
        ChangeState(UIState.MainMenu);
    }
    /// <summary>
    /// Steps run in order: hide all screens, record the old state, set the new state, activate its
    /// screens, then hand the old state to the new IScreen. Any exception is swallowed and the rest
    /// is skipped, so a null CurrentStateInterface leaves CurrentState changed but no player stats
    /// or cursor update.
    /// </summary>
    public void ChangeState(UIState screen, bool changingUsingBackButton = false)
    {
        try
        {
            CloseAllStates();

            var previousState = CurrentState;
            CurrentState = screen;

            HandleChangeSpecificState(screen);

            if (!changingUsingBackButton)
            {
                CurrentStateInterface.SetPreviousUiState(previousState);
            }

            if (CurrentStateInterface.IsNeedToShowPlayerStats)
            {
                ShowPlayerStats();
            }

            // Every state except Game unlocks and shows the cursor, while Game leaves the cursor
            // settings as they were.
            if (screen != UIState.Game)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
        }
        catch { }
    }

    /// <summary>
    /// The order of InstantiateScreen calls sets CurrentStateInterface. Profile ends on
    /// ProfileScreenPrefab, but Shop, WeaponShop and Achievements end on TopMenuScreenPrefab. Every
    /// enum member has a case, so the default case only catches values cast from outside the enum.
    /// </summary>
    private void HandleChangeSpecificState(UIState screen)
    {
        switch (screen)
        {
            case UIState.MainMenu:
                PlayerDataManager.Instance.StopGameTime();
                UIResources.Instance.PlayerPrefab.SetActive(true);
                UIResources.Instance.PausePopupPrefab.SetActive(false);
                UIResources.Instance.RotWeapon.SetActive(false);
                InstantiateScreen(UIResources.Instance.MainMenuScreenPrefab);
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                
                break;
            case UIState.LevelSelect:
                InstantiateScreen(UIResources.Instance.SelectLevelScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.DailyBonus:
                UIResources.Instance.PlayerPrefab.SetActive(false);
                InstantiateScreen(UIResources.Instance.DailyBonusPrefab);
                break;
            case UIState.Cheat:
                UIResources.Instance.PlayerPrefab.SetActive(false);
                InstantiateScreen(UIResources.Instance.Cheat);
                break;
            case UIState.Game:
                InstantiateScreen(UIGameResources.Instance.GameScreen.gameObject);
                PlayerDataManager.Instance.StartGameTime();
                break;
            case UIState.ReturnToGame:
                InstantiateScreen(UIResources.Instance.ReturnToGameScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.GameOver:
                PlayerDataManager.Instance.StopGameTime();
                InstantiateScreen(UIGameResources.Instance.GameOverScreenPrefab);
                break;
            case UIState.Shop:
                InstantiateScreen(UIResources.Instance.ShopScreenPrefab);
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                UIResources.Instance.RotWeapon.SetActive(false);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.WeaponShop:
                InstantiateScreen(UIResources.Instance.WeaponShopScreenPrefab);
                UIResources.Instance.RotWeapon.SetActive(true);
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.Profile:
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                InstantiateScreen(UIResources.Instance.ProfileScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.Achievements:
                PlayerDataManager.Instance.StopGameTime();
                InstantiateScreen(UIResources.Instance.AchievementsScreenPrefab);
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.ChangeLevel:
                PlayerDataManager.Instance.StopGameTime();
                InstantiateScreen(UIResources.Instance.SelectLevelScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.Options:
                PlayerDataManager.Instance.StopGameTime();
                UIResources.Instance.PlayerPrefab.SetActive(true);
                UIResources.Instance.PausePopupPrefab.SetActive(false);
                UIResources.Instance.RotWeapon.SetActive(false);
                InstantiateScreen(UIResources.Instance.MainMenuScreenPrefab);
                InstantiateScreen(UIResources.Instance.TopMenuScreenPrefab);
                InstantiateScreen(UIResources.Instance.Options);
                break;
            case UIState.Leaderboards:
                    InstantiateScreen(UIResources.Instance.LeaderboardsScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.Settings:
                InstantiateScreen(UIResources.Instance.SettingsScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.Invest:
                InstantiateScreen(UIResources.Instance.InvestScreenPrefab);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.ShopGold:
                InstantiateScreen(UIResources.Instance.ShopGold);
                // TopMenu is activated directly rather than through InstantiateScreen, so
                // CurrentStateInterface stays with the shop sub-panel.
                UIResources.Instance.TopMenuScreenPrefab.SetActive(true);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.ShopCash:
                InstantiateScreen(UIResources.Instance.ShopCash);
                UIResources.Instance.TopMenuScreenPrefab.SetActive(true);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.ShopSpecial:
                InstantiateScreen(UIResources.Instance.ShopSpecial);
                UIResources.Instance.TopMenuScreenPrefab.SetActive(true);
                UIResources.Instance.PlayerPrefab.SetActive(false);
                break;
            case UIState.ExitPopup:
                InstantiateScreen(UIResources.Instance.ExitPopUp);
                break;
            default:
                throw new ArgumentOutOfRangeException("ui state");
        }
    }

    private void CloseAllStates()
    {
        try
        {
            // If no object has the tag, the failure is swallowed and nothing is hidden.
            var container = GameObject.FindGameObjectWithTag("UIScreens").transform;
            foreach (Transform child in container)
            {
                child.gameObject.SetActive(false);
            }
        }
        catch { }
    }

    /// <summary>
    /// Activates an existing object and creates none. CurrentStateInterface becomes null when the
    /// object has no IScreen component. Exceptions are logged, not rethrown.
    /// </summary>
    public void InstantiateScreen(GameObject screen)
    {
        try
        {
            screen.SetActive(true);

            CurrentStateInterface = screen.GetComponent(typeof(IScreen)) as IScreen;
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }
    }

    private void ShowPlayerStats()
    {
        UIResources.Instance.PlayerStatsPrefab.SetActive(true);
    }
    #endregion
}
