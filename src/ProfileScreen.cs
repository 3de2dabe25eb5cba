/*
 * Fills a profile panel from the PlayerDataManager singleton: lifetime stats, a level progress bar
 * and three eight-segment upgrade bars for luck, stamina and accuracy. OnEnable caches slider
 * colors and price labels, then RefreshPanel reads every value and redraws. Each Boost method
 * charges cash through PlayerStatsBehaviour, raises one stat by 12.5 and redraws again. Stats move
 * in 12.5-point steps, so eight purchases take a stat from 0 to 100, matching the eight slider
 * segments. OnDisable saves the profile and detaches the button listeners that OnEnable attached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileScreen : MonoBehaviour, IScreen
{

    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    public Button BackButton;
    /// <summary>
    /// Shown when a boost purchase fails because MinusCash returned false.
    /// </summary>
    public GameObject bucks;
    private PlayerDataManager _playerManager;

    // Stat Panel
    public Text PlayerNameText;
    public Text RoundsFiredText;
    public Text RoundsHitText;
    public Text FireRateText;
    public Text AvarageTimeText;
    public Text FavoriteWeaponText;
    public Text KillsCountText;
    public Text RoundsFiredSpecialText;
    public Text TrippleKillsCountText;
    public Text HeadshotsRoundText;
    public Text DestroyedBarrelsCount;

    // Level Progress Bar
    public Text levelNumberText;
    public Text levelText;
    public Transform levelSlider;

    //LUCK
    public Text luckText;
    public Transform luckSlider;
    public Image luckUpgraded;
    public Button luckBoostBtn;

    //Stamina
    public Text staminaText;
    public Transform staminaSlider;
    public Image staminaUpgraded;
    public Button staminaBoostBtn;

    //Accuracy
    public Text accuracyText;
    public Transform accuracySlider;
    public Image accuracyUpgraded;
    public Button accuracyBoostBtn;

    /// <summary>
    /// The luck, stamina and accuracy price labels are the "Price" children of their boost buttons,
    /// looked up once in InitColors.
    /// </summary>
    private Text _luckPrice;
    private Text _staminaPrice;
    private Text _recoilPrice;
    private Text _fireSpeedPrice;
    private Text _accuracyPrice;

    // Colors to push into sliders
    private Color[] _sliderColors;

    public Button editedButton;
    public Button googlePlus;

    /// <summary>
    /// The null check on _sliderColors makes the body run once per component, so later OnEnable
    /// calls skip the child lookups. Indexes 0 to 7 of the shared color array tint filled segments
    /// and index 8 tints empty ones, so the array needs at least nine entries.
    /// </summary>
    void InitColors()
    {
        if (_sliderColors==null)
        {
            _sliderColors = PlayerDataManager.Instance.sliderColors;

            _luckPrice    = luckBoostBtn.    transform.FindChild("Price").GetComponent<Text>();
            _staminaPrice = staminaBoostBtn. transform.FindChild("Price").GetComponent<Text>();
            _accuracyPrice = accuracyBoostBtn. transform.FindChild("Price").GetComponent<Text>();
        }
    }

    private Color GetColor(int step)
    {
        return _sliderColors[step];
    }

    // percent
    private void DrawSlider(Transform slider, float value)
    {
        // Fills whole 12.5% segments only, because the expression equals floor(value / 12.5) for
        // non-negative values. A value of 40 gives 37.5 / 12.5 = 3, so Part1 to Part3 take colors
        // 0 to 2 and Part4 to Part8 take color 8. A value of 100 or more fills all eight. The
        // children must be named Part1 to Part8.
        for (int i = 0; i < 8; i++)
        {
            if (i < (value - value % 12.5f) / 12.5f)
            {
                slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(i);
            }
            else
            {
                slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(8);
            }
        }
    }

    /// <summary>
    /// Always reports true, and the setter discards any assignment.
    /// </summary>
    public bool IsNeedToShowPlayerStats { get { return true; } set { } }

    void OnEnable()
    {
        // Listeners added here are removed again in OnDisable.
        editedButton.onClick.AddListener(OpenEditNickNameButtonClicked);

        // Must run before RefreshPanel, which writes to the price labels and uses the slider
        // colors cached here.
        InitColors();

        // RefreshPanel and every Boost method read _playerManager, so they depend on this
        // assignment in OnEnable.
        _playerManager = PlayerDataManager.Instance;

        RefreshPanel();

        BackButton.onClick.AddListener(BackButtonClicked);

    }

    // for nick name

    void Update()
    {
        // Rewrites the name every frame, so a name entered through the popup opened by the edit
        // button appears without a refresh. An empty or null name leaves the previous text in
        // place.
        if (!string.IsNullOrEmpty(PlayerDataManager.Instance.PlayerName))
            this.PlayerNameText.text = PlayerDataManager.Instance.PlayerName.ToUpper();
    }


    /// <summary>
    /// Abbreviates using integer division, which truncates: 2,500,000 shows as 2M, 1,500 as 1K, and
    /// 999 stays 999.
    /// </summary>
    public string DrawCash (int cash)
    {
        string draw = string.Empty;
        if (cash > 1000000)
        {
            draw = (cash / 1000000).ToString() + "M";
        }
        else if (cash > 1000)
        {
            draw = (cash / 1000).ToString() + "K";
        }
        else
        {
            draw = cash.ToString();
        }
        return draw;
    }

    private void RefreshPanel()
    {

        // Sums the experience required by every level below the current one. With LevelsList {100,
        // 200, ...} and Level 1, allExp is 100.
        int allExp = 0;
        for (int i = 0; i < _playerManager.Level; i++)
        {
            allExp += _playerManager.LevelsList[i];
        }

        // Experience comes from AvarageGameTime at one point per two seconds, minus what earlier
        // levels used up. For example, 500 seconds gives 250 - 100 = 150, shown as 150/200 with a
        // 75% bar. LevelsList must hold at least Level + 1 entries.
        int currExp = Convert.ToInt32(_playerManager.AvarageGameTime.TotalSeconds / 2 - allExp);


        this.levelText.text = currExp + "/" + _playerManager.LevelsList[_playerManager.Level];
        this.levelNumberText.text = _playerManager.Level.ToString();
        DrawSlider(this.levelSlider, ((float)currExp / (float)_playerManager.LevelsList[_playerManager.Level]) * 100);

        RoundsFiredText.text = _playerManager.RoundsFired.ToString();
        RoundsHitText.text = _playerManager.RoundsHit.ToString();
        FireRateText.text = string.Format("{0:f1}/MIN",  _playerManager.RateOfFire);
        AvarageTimeText.text = _playerManager.AvarageGameTime.ToString();
        FavoriteWeaponText.text = _playerManager.FavoriteWeaponName;
        KillsCountText.text = _playerManager.Kills.ToString();
        // Shows headshots per played game, or zero when no game has been counted, so the division
        // is skipped.
        HeadshotsRoundText.text = string.Format("{0:f1}", _playerManager.CounterOfPlayedGame > 0 ? (float)_playerManager.headshots / (float)_playerManager.CounterOfPlayedGame : 0f);
        RoundsFiredSpecialText.text = _playerManager.FiredSpecial.ToString();
        DestroyedBarrelsCount.text = _playerManager.DestroyedBarrelsCount.ToString();
        TrippleKillsCountText.text = _playerManager.TrippleKillsCount.ToString();

        DrawSlider(this.luckSlider, _playerManager.Luck);
        this.luckText.text = Mathf.RoundToInt(_playerManager.Luck) + " / " + 100;
        // Below 100 the boost button and its price are shown. At 100 or above they are hidden and
        // the upgraded marker shows instead.
        if (_playerManager.Luck < 100.0f)
        {
            this.luckUpgraded.gameObject.SetActive(false);
            this.luckBoostBtn.gameObject.SetActive(true);
            // The price step is the stat divided by 12.5 and rounded by Convert.ToInt32, so a luck
            // of 37.5 asks for step 3, the fourth purchase.
            _luckPrice.text = DrawCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Luck / 12.5f)));

        }
        else
        {
            this.luckUpgraded.gameObject.SetActive(true);
            this.luckBoostBtn.gameObject.SetActive(false);
        }

        // Stamina and accuracy follow the same display rules as luck.
        DrawSlider(this.staminaSlider, _playerManager.Stamina);
        this.staminaText.text = Mathf.RoundToInt(_playerManager.Stamina) + " / " + 100;
        if (_playerManager.Stamina < 100.0f)
        {
            this.staminaUpgraded.gameObject.SetActive(false);
            this.staminaBoostBtn.gameObject.SetActive(true);
            _staminaPrice.text = DrawCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Stamina / 12.5f)));
        }
        else
        {
            this.staminaUpgraded.gameObject.SetActive(true);
            this.staminaBoostBtn.gameObject.SetActive(false);
        }

        DrawSlider(this.accuracySlider, _playerManager.Accuracy);
        this.accuracyText.text = Mathf.RoundToInt(_playerManager.Accuracy) + " / " + 100;
        if (_playerManager.Accuracy < 100.0f)
        {
            this.accuracyUpgraded.gameObject.SetActive(false);
            this.accuracyBoostBtn.gameObject.SetActive(true);
            _accuracyPrice.text = DrawCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Accuracy / 12.5f)));
        }
        else
        {
            this.accuracyUpgraded.gameObject.SetActive(true);
            this.accuracyBoostBtn.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Charges the price for the current step before touching the stat. Only when MinusCash returns
    /// true is luck raised by 12.5 and the panel redrawn; otherwise the bucks object is shown.
    /// BoostStamina, BoostRecoil, BoostFireSpeed and BoostAccuracy repeat this with their own stat.
    /// </summary>
    public void BoostLuck()
    {
        if (PlayerStatsBehaviour.Instance.MinusCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Luck / 12.5f))))
        {
            if (_playerManager.Luck < 100.0f)
            {
                _playerManager.Luck = _playerManager.Luck + 12.5f;
            }
            RefreshPanel();
        }
        else
        {
            this.bucks.SetActive(true);
        }
    }

    public void BoostStamina()
    {
        if (PlayerStatsBehaviour.Instance.MinusCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Stamina / 12.5f))))
        {
            if (_playerManager.Stamina < 100.0f)
            {
                _playerManager.Stamina = _playerManager.Stamina + 12.5f;
            }
            RefreshPanel();
        }
        else
        {
            this.bucks.SetActive(true);
        }
    }

    public void BoostRecoil()
    {
        if (PlayerStatsBehaviour.Instance.MinusCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Recoil / 12.5f))))
        {
            if (_playerManager.Recoil < 100.0f)
            {
                _playerManager.Recoil = _playerManager.Recoil + 12.5f;
            }
            RefreshPanel();
        }
        else
        {
            this.bucks.SetActive(true);
        }
    }

    public void BoostFireSpeed()
    {
        if (PlayerStatsBehaviour.Instance.MinusCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.FireSpeed / 12.5f))))
        {
            if (_playerManager.FireSpeed < 100.0f)
            {
                _playerManager.FireSpeed = _playerManager.FireSpeed + 12.5f;
            }
            RefreshPanel();
        }
        else
        {
            this.bucks.SetActive(true);
        }
    }

    public void BoostAccuracy()
    {
        if (PlayerStatsBehaviour.Instance.MinusCash(_playerManager.GetProfileUpgradePrice(Convert.ToInt32(_playerManager.Accuracy / 12.5f))))
        {
            if (_playerManager.Accuracy < 100.0f)
            {
                _playerManager.Accuracy = _playerManager.Accuracy + 12.5f;
            }
            RefreshPanel();
        }
        else
        {
            this.bucks.SetActive(true);
        }
    }



    /// <summary>
    /// Saves profile data whenever the screen is disabled. It then removes the listeners added in
    /// OnEnable, so enabling the screen again does not register them twice.
    /// </summary>
    void OnDisable()
    {
        // Saving data
        PlayerDataManager.Instance.SavePlayersProfileData();

        BackButton.onClick.RemoveListener(BackButtonClicked);
        editedButton.onClick.RemoveListener(OpenEditNickNameButtonClicked);

    }

    private void AchievementsButtonClicked()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.Achievements, false);
    }

    private void BackButtonClicked()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
        // The prefab array and the flag array line up by index, as the index comments mark. The
        // profile screen's own prefab is the one entry flagged false.
        UIStateManager.Instance.AddToHistory(new[]{
            UIResources.Instance.MainMenuScreenPrefab, //0
            UIResources.Instance.PlayerPrefab, //1
            UIResources.Instance.ProfileScreenPrefab, //2
            UIResources.Instance.TopMenuScreenPrefab //3
        }, new[]{
            true, //0
            true, //1
            false, //2
            true  //3
        },
            UIStateManager.Instance.CurrentState);
    }

    // for nick name
    private void OpenEditNickNameButtonClicked()
    {
        // Only opens the popup; Update then shows whatever name it sets.
        UIResources.Instance.PressNamePopUp.SetActive(true);
    }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        this.PreviousState = prevState;
    }
}
