/*
 * Shows the achievements screen as six category tabs, each backed by a normal button and a "Dis"
 * button, and keeps one category panel visible at a time. Each time the screen is enabled it
 * counts, per category, the steps that are closed but whose loot is not yet received, and shows
 * those counts on badges. When it is disabled it asks PlayerDataManager to save achievement data.
 * A tab click moves the arrow under that tab, swaps the button pair through SetLastSelected, sets
 * the heading text and swaps the panel through SetLastPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsScreen : MonoBehaviour, IScreen
{
    public GameObject BackButton;

    public GameObject AmmunitionButton;

    public GameObject BoxButton;

    public GameObject RadarButton;

    public GameObject GirlButton;

    public GameObject WatchButton;

    public GameObject WeaponButton;

    /// <summary>
    /// The Dis buttons are wired in Start to the same handlers as their normal counterparts. For
    /// the selected tab, SetLastSelected shows the Dis button and hides the normal one.
    /// </summary>
    public GameObject AmmunitionButtonDis;

    public GameObject BoxButtonDis;

    public GameObject RadarButtonDis;

    public GameObject GirlButtonDis;

    public GameObject WatchButtonDis;

    public GameObject WeaponButtonDis;

    /// <summary>
    /// Only one of these panels is shown at a time. SetLastPanel treats AmmunitionPanel as the one
    /// that may be visible before any tab has been clicked.
    /// </summary>
    public GameObject AmmunitionPanel;

    public GameObject BoxPanel;

    public GameObject RadarPanel;

    public GameObject GirlPanel;

    public GameObject WatchPanel;

    public GameObject WeaponPanel;

    public GameObject Arrow;

    /// <summary>
    /// These hold the button pair of the selected tab. They stay null until the first tab click, so
    /// the first SetLastSelected call has no previous pair to restore.
    /// </summary>
    private GameObject CurrentElement;

    private GameObject CurrentElementDis;

    /// <summary>
    /// The panel shown by the last tab click. While it is null, SetLastPanel falls back to hiding
    /// AmmunitionPanel.
    /// </summary>
    private GameObject LastPanel;

    /// <summary>
    /// Indexed by the same slots as achievCounts (0 SPECIAL_WEAPONS, 1 BONUS_CRATES, 2 BEACONS, 3
    /// HOW_I_KILLED_ZOMBIES, 4 GAME_TIME, 5 WEAPONS). DrawCount reads six entries, so it needs at
    /// least six.
    /// </summary>
    public System.Collections.Generic.List<GameObject> AchivePanelScrolls;

    public Text TextOfPanel;

    /// <summary>
    /// Cached in Start. The click handlers read only anchoredPosition.x from these, to place the
    /// arrow.
    /// </summary>
    private RectTransform RTAmmunitionButton;

    private RectTransform RTBoxButton;

    private RectTransform RTRadarButton;

    private RectTransform RTGirlButton;

    private RectTransform RTWatchButton;

    private RectTransform RTWeaponButton;

    private RectTransform RTArrow;

    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    /// <summary>
    /// Replaced with a fresh six-slot array on every GetAchiementsCount call. It stays null until
    /// the first OnEnable.
    /// </summary>
    private int[] achievCounts;

    private void Start()
    {
        // Both buttons of a pair call the same handler, so clicking either one selects that tab.
        BackButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(BackButtonClicked));
        AmmunitionButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(AmmunitionButtonClicked));
        BoxButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(BoxButtonClicked));
        RadarButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(RadarButtonClicked));
        GirlButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(GirlButtonClicked));
        WatchButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(WatchButtonClicked));
        WeaponButton.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(WeaponButtonClicked));
        AmmunitionButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(AmmunitionButtonClicked));
        BoxButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(BoxButtonClicked));
        RadarButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(RadarButtonClicked));
        GirlButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(GirlButtonClicked));
        WatchButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(WatchButtonClicked));
        WeaponButtonDis.GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(WeaponButtonClicked));
        RTAmmunitionButton = AmmunitionButton.GetComponent<RectTransform>();
        RTBoxButton = BoxButton.GetComponent<RectTransform>();
        RTRadarButton = RadarButton.GetComponent<RectTransform>();
        RTGirlButton = GirlButton.GetComponent<RectTransform>();
        RTWatchButton = WatchButton.GetComponent<RectTransform>();
        RTWeaponButton = WeaponButton.GetComponent<RectTransform>();
        RTArrow = Arrow.GetComponent<RectTransform>();
    }

    /// <summary>
    /// The getter always returns true, and the setter ignores any value given to it.
    /// </summary>
    public bool IsNeedToShowPlayerStats
    {
        get
        {
            return true;
        }
        set
        {
        }
    }

    /// <summary>
    /// Walks every category, every achievement and every step, then hands the totals to DrawCount.
    /// </summary>
    public void GetAchiementsCount()
    {
        // The slot order matches AchivePanelScrolls; a category not tested below adds to no slot.
        achievCounts = new int[6];
        foreach (KeyValuePair<AchieveManager.AchieveCategory, System.Collections.Generic.List<Achievement>> achivment in GameManager.Instance.AchieveManager.Achivments)
        {
            foreach (Achievement item in achivment.Value)
            {
                foreach (AchieveStep achieveStep in item.Property.Steps)
                {
                    // Only steps that are finished but not yet claimed are counted. For example, a
                    // category with three steps, two closed and one of those already looted, adds
                    // 1.
                    if (achieveStep.closed && !achieveStep.lootReceived)
                    {
                        if (achivment.Key == AchieveManager.AchieveCategory.SPECIAL_WEAPONS)
                        {
                            achievCounts[0]++;
                        }
                        else if (achivment.Key == AchieveManager.AchieveCategory.BONUS_CRATES)
                        {
                            achievCounts[1]++;
                        }
                        else if (achivment.Key == AchieveManager.AchieveCategory.BEACONS)
                        {
                            achievCounts[2]++;
                        }
                        else if (achivment.Key == AchieveManager.AchieveCategory.HOW_I_KILLED_ZOMBIES)
                        {
                            achievCounts[3]++;
                        }
                        else if (achivment.Key == AchieveManager.AchieveCategory.GAME_TIME)
                        {
                            achievCounts[4]++;
                        }
                        else if (achivment.Key == AchieveManager.AchieveCategory.WEAPONS)
                        {
                            achievCounts[5]++;
                        }
                    }
                }
            }
        }
        DrawCount();
    }

    public void SetData()
    {
        // Flattens each category's steps into one row of AchivmentsNew. flagIndex restarts at 0
        // per category, so two achievements with 3 and 2 steps fill slots 0 to 4 in order. Casting
        // i to the category enum assumes the dictionary keys are the enum values 0 to Count-1.
        int flagIndex = 0;
        for (int i = 0; i < GameManager.Instance.AchieveManager.Achivments.Count; i++)
        {
            flagIndex = 0;
            AchieveManager.AchieveCategory key = (AchieveManager.AchieveCategory)i;
            for (int k = 0; k < GameManager.Instance.AchieveManager.Achivments[key].Count; k++)
            {
                for (int j = 0; j < GameManager.Instance.AchieveManager.Achivments[key][k].Property.Steps.Length; j++)
                {
                    // Convert.ToInt32 turns true into 1 and false into 0.
                    PlayerDataManager.Instance._achieveData.AchivmentsNew[i][flagIndex] = System.Convert.ToInt32(GameManager.Instance.AchieveManager.Achivments[key][k].Property.Steps[j].lootReceived);
                    flagIndex++;
                }
            }
        }
    }

    private void OnEnable()
    {
        // Recounting here keeps the badges current each time the screen reopens.
        GetAchiementsCount();
    }

    private void OnDisable()
    {
        // SetData is not called here, so this saves whatever PlayerDataManager holds at the
        // moment.
        PlayerDataManager.Instance.SavePlayersAchieveData();
    }

    public void DrawCount()
    {
        for (int i = 0; i < achievCounts.Length; i++)
        {
            // A count of zero hides the badge instead of showing "0".
            if (achievCounts[i] > 0)
            {
                AchivePanelScrolls[i].SetActive(true);
                AchivePanelScrolls[i].GetComponentInChildren<Text>().text = achievCounts[i].ToString();
            }
            else
            {
                AchivePanelScrolls[i].SetActive(false);
            }
        }
    }

    private void BackButtonClicked()
    {
        // Switches to the main menu, then records a history entry of four prefabs with one flag
        // each; the achievements prefab alone is flagged false. CurrentState is read after the
        // ChangeState call.
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
        UIStateManager.Instance.AddToHistory(new GameObject[4]
        {
            UIResources.Instance.MainMenuScreenPrefab,
            UIResources.Instance.PlayerPrefab,
            UIResources.Instance.AchievementsScreenPrefab,
            UIResources.Instance.TopMenuScreenPrefab
        }, new bool[4] { true, true, false, true }, UIStateManager.Instance.CurrentState);
    }

    private void AmmunitionButtonClicked()
    {
        // Only x comes from the tab, so the arrow slides sideways and keeps its own height.
        RTArrow.anchoredPosition = new Vector2(RTAmmunitionButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(AmmunitionButton, AmmunitionButtonDis);
        TextOfPanel.text = "SPECIAL WEAPONS";
        SetLastPanel(AmmunitionPanel);
    }

    private void BoxButtonClicked()
    {
        RTArrow.anchoredPosition = new Vector2(RTBoxButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(BoxButton, BoxButtonDis);
        TextOfPanel.text = "BONUS CRATES";
        SetLastPanel(BoxPanel);
    }

    private void RadarButtonClicked()
    {
        RTArrow.anchoredPosition = new Vector2(RTRadarButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(RadarButton, RadarButtonDis);
        TextOfPanel.text = "BEACONS";
        SetLastPanel(RadarPanel);
    }

    private void GirlButtonClicked()
    {
        RTArrow.anchoredPosition = new Vector2(RTGirlButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(GirlButton, GirlButtonDis);
        TextOfPanel.text = "HOW I KILLED ZOMBIES";
        SetLastPanel(GirlPanel);
    }

    private void WatchButtonClicked()
    {
        RTArrow.anchoredPosition = new Vector2(RTWatchButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(WatchButton, WatchButtonDis);
        TextOfPanel.text = "TIME IN GAME";
        SetLastPanel(WatchPanel);
    }

    private void WeaponButtonClicked()
    {
        RTArrow.anchoredPosition = new Vector2(RTWeaponButton.anchoredPosition.x, RTArrow.anchoredPosition.y);
        SetLastSelected(WeaponButton, WeaponButtonDis);
        TextOfPanel.text = "WEAPONS";
        SetLastPanel(WeaponPanel);
    }

    /// <summary>
    /// Only stores the value; this class does not read PreviousState anywhere.
    /// </summary>
    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        PreviousState = prevState;
    }

    /// <summary>
    /// Restores the previous pair to normal (normal shown, Dis hidden), then marks the new pair as
    /// selected. Clicking the same tab twice restores it and then marks it again, so it ends up
    /// selected.
    /// </summary>
    private void SetLastSelected(GameObject Last, GameObject LastDis)
    {
        if (CurrentElement != null)
        {
            CurrentElement.SetActive(true);
            CurrentElementDis.SetActive(false);
        }
        CurrentElement = Last;
        CurrentElementDis = LastDis;
        CurrentElement.SetActive(false);
        CurrentElementDis.SetActive(true);
    }

    private void SetLastPanel(GameObject Last)
    {
        // On the first call no panel has been recorded, so AmmunitionPanel is hidden if it happens
        // to be showing.
        if (LastPanel != null)
        {
            LastPanel.SetActive(false);
        }
        else
        {
            if (AmmunitionPanel.activeSelf)
            {
                AmmunitionPanel.SetActive(false);
            }
        }
        LastPanel = Last;
        LastPanel.SetActive(true);
    }
}
