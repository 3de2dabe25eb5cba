/*
 * Runs the daily-bonus box pick and the timed cheat and end-game panels. StartTimeBonus is the
 * entry point. With _isGameEnd it goes straight to the Cheat state and EndGameCountdown.
 * Otherwise, at most once while isDailyBonusReceived is false, TimeBonus checks elapsed time
 * against a clock from GetRealDateTime to choose between the bonus, the Cheat path or the main
 * menu. Update registers one click on a "Box" mesh, ChooseRandomBonus shuffles four gold amounts
 * onto slots and credits the picked one plus a weighted extra bonus, and coroutines run the box
 * effects and countdowns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DaylyOffer : MonoBehaviour
{
    /// <summary>
    /// Holds bounds for UnityEngine.Random.Range(int, int), whose max is exclusive. GoldCounts is
    /// read by index 0 to 3 as four reward tiers.
    /// </summary>
    [Serializable]
    public class ColdRand
    {
        public int goldMin;

        public int goldMax;
    }

    /// <summary>
    /// chance is a relative weight, not a percentage. ChooseRandomBonus sums the chance values of
    /// all entries and rolls against that sum.
    /// </summary>
    [Serializable]
    public class BonusConfig
    {
        public int chance;

        public GameObject model;

        public BonusConfig(int chance, GameObject model)
        {
            this.chance = chance;
            this.model = model;
        }
    }

    public GameObject dailyBonusPanel;

    public GameObject Boxes;

    public GameObject Models;

    public GameObject bonusPanel;

    public GameObject CheatPanel;

    public Text bonusPanelText;

    public Text Countdown;

    public Text CountdownCheat;

    private WeaponConfig _weaponConfig;

    private PlayerDataManager _playerManager;

    private DateTime currentDate;

    private DateTime oldDate;

    /// <summary>
    /// Length, in hours, of DailyBonusTimeSpan.
    /// </summary>
    public int hoursToBonus;

    public TimeSpan DailyBonusTimeSpan;

    public TimeSpan DailyCheatTimeSpan;

    /// <summary>
    /// Seconds shown by BonusCountdown before the box pick times out.
    /// </summary>
    public int TimeForDBonus;

    public int TimeForCheat;

    public Material _mat;

    /// <summary>
    /// Set once a box is picked. It blocks further raycasts in Update and ends BonusCountdown.
    /// </summary>
    private bool checkClick;

    private RaycastHit hit;

    private Ray _myRay;

    public DateTime RealTime;

    public GameObject DestroyBox;

    /// <summary>
    /// The index in goldObj of the model used for the picked box; that entry is removed from
    /// goldObj after use.
    /// </summary>
    private int NumGoldRemove;

    [SerializeField]
    public List<ColdRand> GoldCounts = new List<ColdRand>();

    [SerializeField]
    private List<BonusConfig> _Bonuses;

    /// <summary>
    /// CountGold holds four labels filled with random amounts. EndCountGold holds the four slots
    /// those amounts are shuffled into. goldNum is a working copy of EndCountGold that GetText
    /// empties.
    /// </summary>
    public List<GameObject> CountGold = new List<GameObject>();

    public List<GameObject> EndCountGold = new List<GameObject>();

    public List<GameObject> goldObj = new List<GameObject>();

    /// <summary>
    /// One local position per slot. A gold model is moved to the position of the slot it is
    /// assigned to.
    /// </summary>
    public List<Vector3> GoldPos = new List<Vector3>();

    private List<GameObject> goldNum = new List<GameObject>();

    private bool haveInternetConnection;

    public void StartTimeBonus(bool isConnect, bool _isGameEnd)
    {
        // Turning off multitouch means a single touch feeds Input.mousePosition for the box
        // raycast.
        Input.multiTouchEnabled = false;
        _playerManager = PlayerDataManager.Instance;
        if (_isGameEnd)
        {
            // The end-game path stamps LastDailyBonus without running any elapsed-time check.
            _playerManager.LastDailyBonus = DateTime.Now;
            MainAudioManager.Instance.PlayBackgroundMusic("MainMenu", true);
            UIStateManager.Instance.ChangeState(UIStateManager.UIState.Cheat, false);
            StartCoroutine(EndGameCountdown(TimeForCheat));
        }
        else
        {
            // The flag is set immediately, so later calls skip the daily check until something
            // else resets it.
            if (!_playerManager.isDailyBonusReceived)
            {
                _playerManager.isDailyBonusReceived = true;
                if (UIStateManager.Instance.CurrentState != UIStateManager.UIState.GameOver)
                {
                    DailyBonusTimeSpan = new TimeSpan(hoursToBonus, 0, 0);
                    DailyCheatTimeSpan = new TimeSpan(23, 0, 0);
                    TimeBonus(isConnect);
                }
                _weaponConfig = WeaponConfig.Instance;
            }
            // goldNum is refilled on every call because GetText removes each slot as it fills it.
            for (int i = 0; i < EndCountGold.Count; i++)
            {
                goldNum.Add(EndCountGold[i]);
            }
            // The labels are filled even when no bonus scene is shown.
            GetRamdomGoldToPanel();
        }
    }

    private void GetRamdomGoldToPanel()
    {
        // Uses exactly four entries of CountGold and GoldCounts. For example, goldMin 10 and
        // goldMax 20 yield a value from 10 to 19.
        for (int i = 0; i < 4; i++)
        {
            CountGold[i].GetComponent<Text>().text = UnityEngine.Random.Range(GoldCounts[i].goldMin, GoldCounts[i].goldMax).ToString();
        }
    }

    private void GetText(string goldText)
    {
        // Picks a random unfilled slot, writes the amount and removes that slot. Four calls
        // therefore place the four amounts into the four slots in random order.
        int index = UnityEngine.Random.Range(0, goldNum.Count);
        goldNum[index].transform.GetChild(0).GetComponent<Text>().text = goldText;
        goldNum.RemoveAt(index);
    }

    private void GetRamdomGold()
    {
        int index = UnityEngine.Random.Range(0, 4);
    }

    private void Update()
    {
        // checkClick limits the pick to one box.
        if (Input.GetKeyDown(KeyCode.Mouse0) && !checkClick)
        {
            _myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(_myRay.origin, _myRay.direction * 10f, Color.yellow);
            if (Physics.Raycast(_myRay, out hit, 100f))
            {
                MeshFilter meshFilter = hit.collider.GetComponent(typeof(MeshFilter)) as MeshFilter;
                // Box names must be 1-based numbers. The name "1" selects child 0 of Boxes and
                // EndCountGold[0].
                if ((bool)meshFilter && meshFilter.CompareTag("Box"))
                {
                    dailyBonusPanel.SetActive(false);
                    StartCoroutine(DestroyBoxes(int.Parse(meshFilter.name) - 1));
                    Models.SetActive(true);
                    ChooseRandomBonus(int.Parse(meshFilter.name) - 1);
                    // ChooseRandomBonus has already removed the picked model from goldObj, so this
                    // loop hides only the other models and the picked one stays visible.
                    // DestroyBoxes shows the others again after 0.5 s.
                    for (int i = 0; i < goldObj.Count; i++)
                    {
                        goldObj[i].SetActive(false);
                    }
                    checkClick = true;
                }
            }
        }
    }

    private IEnumerator DestroyBoxes(int numClickBox)
    {
        // The clicked box is replaced by the DestroyBox effect at once; the others follow after
        // half a second.
        UnityEngine.Object.Instantiate(DestroyBox, Boxes.transform.GetChild(numClickBox).position, Boxes.transform.GetChild(numClickBox).rotation);
        Boxes.transform.GetChild(numClickBox).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < Boxes.transform.childCount; i++)
        {
            if (numClickBox != i)
            {
                UnityEngine.Object.Instantiate(DestroyBox, Boxes.transform.GetChild(i).position, Boxes.transform.GetChild(i).rotation);
                Boxes.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        for (int k = 0; k < goldObj.Count; k++)
        {
            goldObj[k].SetActive(true);
        }

        // The boxes stay up for 5 s after the reveal, then the whole group is hidden.
        yield return new WaitForSeconds(5f);
        Boxes.SetActive(false);
    }

    private void TimeBonus(bool haveInternetConnection)
    {
        currentDate = DateTime.Now;
        TimeSpan timeSpan = currentDate - _playerManager.LastDailyBonus;
        if (haveInternetConnection)
        {
            // The bonus is due once elapsed time exceeds the span. For example, with hoursToBonus
            // 24, 25 h since the last bonus qualifies. The local clock is then compared with
            // dateReal: a gap under the span grants the bonus, while a local clock 30 h ahead
            // takes the Cheat path, which resets player data.
            if (timeSpan > DailyBonusTimeSpan)
            {
                TimeSpan timeSpan2 = currentDate - base.gameObject.GetComponent<GetRealDateTime>().dateReal;
                if (timeSpan2 < DailyBonusTimeSpan)
                {
                    _playerManager.LastDailyBonus = DateTime.Now;
                    AddDailyAmmoToSpecial();
                    MainAudioManager.Instance.PlayBackgroundMusic("MainMenu", true);
                    UIStateManager.Instance.ChangeState(UIStateManager.UIState.DailyBonus, false);
                    StartCoroutine(BonusCountdown(TimeForDBonus));
                    Boxes.SetActive(true);
                    _playerManager.FirstStartGame = true;
                }
                else
                {
                    _playerManager.LastDailyBonus = DateTime.Now;
                    MainAudioManager.Instance.PlayBackgroundMusic("MainMenu", true);
                    UIStateManager.Instance.ChangeState(UIStateManager.UIState.Cheat, false);
                    PlayerDataManager.Instance.ResetPlayersData();
                    StartCoroutine(CheatCountdown(TimeForCheat));
                }
            }
            else
            {
                // If the bonus is not yet due, or there is no connection, the player goes straight
                // to the main menu.
                UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
                MainAudioManager.Instance.PlayBackgroundMusic("MainMenu", true);
            }
        }
        else
        {
            UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
            MainAudioManager.Instance.PlayBackgroundMusic("MainMenu", true);
        }
    }

    /// <summary>
    /// Built from _Bonuses on every access, in the same order as model, so chance[i] matches the
    /// i-th model.
    /// </summary>
    private List<int> chance
    {
        get
        {
            List<int> chances = new List<int>();
            foreach (BonusConfig bonus in _Bonuses)
            {
                chances.Add(bonus.chance);
            }
            return chances;
        }
    }

    private List<GameObject> model
    {
        get
        {
            List<GameObject> models = new List<GameObject>();
            foreach (BonusConfig bonus in _Bonuses)
            {
                models.Add(bonus.model);
            }
            return models;
        }
    }

    private void ChooseRandomBonus(int numBox)
    {
        // Four calls shuffle the CountGold amounts into the EndCountGold slots.
        for (int i = 0; i < 4; i++)
        {
            GetText(CountGold[i].GetComponent<Text>().text);
        }
        // Darkens the picked slot.
        EndCountGold[numBox].GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        // Sorts each slot into a model: an amount up to GoldCounts[0].goldMax-1 gets model 0, up
        // to GoldCounts[1].goldMax-1 gets model 1, the first larger amount gets model 2 and any
        // later one gets model 3. For example, with bounds 10..20 and 20..50, amounts 15, 42, 60
        // and 80 get models 0, 1, 2 and 3.
        int tier2Count = 0;
        for (int j = 0; j < 4; j++)
        {
            if (int.Parse(EndCountGold[j].transform.GetChild(0).GetComponent<Text>().text) <= GoldCounts[0].goldMax - 1)
            {
                goldObj[0].transform.localPosition = GoldPos[j];
                if (j == numBox)
                {
                    goldObj[0].SetActive(true);
                    for (int k = 0; k < goldObj[0].transform.childCount; k++)
                    {
                        // Only the picked slot's model is shown and re-skinned with _mat.
                        goldObj[0].transform.GetChild(k).GetComponent<MeshRenderer>().material = _mat;
                    }
                    NumGoldRemove = 0;
                }
            }
            else if (int.Parse(EndCountGold[j].transform.GetChild(0).GetComponent<Text>().text) <= GoldCounts[1].goldMax - 1)
            {
                goldObj[1].transform.localPosition = GoldPos[j];
                if (j == numBox)
                {
                    goldObj[1].SetActive(true);
                    for (int l = 0; l < goldObj[1].transform.childCount; l++)
                    {
                        goldObj[1].transform.GetChild(l).GetComponent<MeshRenderer>().material = _mat;
                    }
                    NumGoldRemove = 1;
                }
            }
            else if (tier2Count == 0)
            {
                goldObj[2].transform.localPosition = GoldPos[j];
                if (j == numBox)
                {
                    goldObj[2].SetActive(true);
                    for (int m = 0; m < goldObj[2].transform.childCount; m++)
                    {
                        goldObj[2].transform.GetChild(m).GetComponent<MeshRenderer>().material = _mat;
                    }
                    NumGoldRemove = 2;
                }
                tier2Count++;
            }
            else
            {
                goldObj[3].transform.localPosition = GoldPos[j];
                if (j == numBox)
                {
                    goldObj[3].SetActive(true);
                    for (int n = 0; n < goldObj[3].transform.childCount; n++)
                    {
                        goldObj[3].transform.GetChild(n).GetComponent<MeshRenderer>().material = _mat;
                    }
                    NumGoldRemove = 3;
                }
            }
        }
        // Taking the picked model out of goldObj keeps the hide loop in Update and the reveal in
        // DestroyBoxes from acting on it.
        goldObj.RemoveAt(NumGoldRemove);
        bonusPanelText.text = EndCountGold[numBox].transform.GetChild(0).GetComponent<Text>().text;
        // The picked amount is always credited as gold.
        AddDayliGold(int.Parse(EndCountGold[numBox].transform.GetChild(0).GetComponent<Text>().text), true);
        int totalChance = 0;
        foreach (int item in chance)
        {
            totalChance += item;
        }
        // A weighted pick. Range(0, total) gives 0 to total-1, and the first cumulative sum above
        // the roll wins. For example, with weights 50, 30 and 20, a roll of 65 passes 50, stops at
        // 80 and selects the second bonus. If all weights are 0, nothing is chosen.
        int roll = UnityEngine.Random.Range(0, totalChance);
        int bonusIndex = 0;
        int cumulativeChance = 0;
        foreach (GameObject item2 in model)
        {
            cumulativeChance += chance[bonusIndex];
            if (roll < cumulativeChance)
            {
                BonusData component = item2.GetComponent<BonusData>();
                if (component.bonusName == BonusData.BonusType.Weapon)
                {
                    // A weapon bonus is applied only when weaponCount is 2. The weapon is matched
                    // by object name, and its model is shown only if flag 12 or flag 11 was 1 and
                    // is now cleared.
                    if (_playerManager.weaponCount == 2)
                    {
                        for (int k = 0; k < _weaponConfig._Weapons.Count; k++)
                        {
                            if (component.WpObject.name == _weaponConfig._Weapons[k].Object.name)
                            {
                                if (_playerManager.WeaponsShopStats[k][12] == 1)
                                {
                                    _playerManager.WeaponsShopStats[k][12] = 0;
                                    _playerManager.WeaponsShopStats[k][11] = 0;
                                    item2.SetActive(true);
                                }
                                else if (_playerManager.WeaponsShopStats[k][11] == 1)
                                {
                                    _playerManager.WeaponsShopStats[k][11] = 0;
                                    item2.SetActive(true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    int amount = 0;
                    // Range(0, 100) gives 0 to 99. Rolls 4–9 use tier 3, 10–20 use tier 2, 21–50
                    // use tier 1, and 0–3 or 51–99 use tier 0. The amount goes to gold for a Gold
                    // bonus and to cash otherwise.
                    int tierRoll = UnityEngine.Random.Range(0, 100);
                    if (tierRoll <= 9 && tierRoll > 3)
                    {
                        amount = UnityEngine.Random.Range(GoldCounts[3].goldMin, GoldCounts[3].goldMax);
                    }
                    else if (tierRoll <= 20 && tierRoll > 9)
                    {
                        amount = UnityEngine.Random.Range(GoldCounts[2].goldMin, GoldCounts[2].goldMax);
                    }
                    else if (tierRoll <= 50 && tierRoll > 20)
                    {
                        amount = UnityEngine.Random.Range(GoldCounts[1].goldMin, GoldCounts[1].goldMax);
                    }
                    else
                    {
                        amount = UnityEngine.Random.Range(GoldCounts[0].goldMin, GoldCounts[0].goldMax);
                    }
                    AddDayliGold(amount, component.bonusName == BonusData.BonusType.Gold);
                    item2.SetActive(true);
                }
                // Shown only when the roll matched an entry.
                bonusPanel.SetActive(true);
                break;
            }
            bonusIndex++;
        }
    }

    /// <summary>
    /// The pick is checked after each one-second wait, so picking a box stops the countdown within
    /// a second. On timeout it returns to the main menu and disables this component, which also
    /// stops Update.
    /// </summary>
    private IEnumerator BonusCountdown(int lenth)
    {
        int i = lenth;
        while (i > 0)
        {
            Countdown.text = i.ToString();
            yield return new WaitForSeconds(1f);
            if (checkClick)
            {
                break;
            }
            i--;
        }
        if (!checkClick)
        {
            UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
            Boxes.SetActive(false);
            Models.SetActive(false);
            base.enabled = false;
        }
    }

    /// <summary>
    /// After the countdown, the panel's Main_menu_Bth button gets a listener that returns to the
    /// main menu.
    /// </summary>
    private IEnumerator CheatCountdown(int lenth)
    {
        int i = lenth;
        while (i > 0)
        {
            CountdownCheat.text = i.ToString();
            yield return new WaitForSeconds(1f);
            i--;
        }
        CheatPanel.SetActive(true);
        Button btnExit = CheatPanel.transform.FindChild("Main_menu_Bth").GetComponent<Button>();
        btnExit.onClick.AddListener(delegate
        {
            OnClickCheatButton();
        });
    }

    /// <summary>
    /// Uses the same panel as CheatCountdown, but relabels its texts and makes the button quit the
    /// application.
    /// </summary>
    private IEnumerator EndGameCountdown(int lenth)
    {
        int i = lenth;
        while (i > 0)
        {
            CountdownCheat.text = i.ToString();
            yield return new WaitForSeconds(1f);
            i--;
        }
        CheatPanel.SetActive(true);
        Button btnExit = CheatPanel.transform.FindChild("Main_menu_Bth").GetComponent<Button>();
        btnExit.transform.FindChild("Text").GetComponent<Text>().text = "EXIT";
        btnExit.onClick.AddListener(delegate
        {
            Exit();
        });
        Text text = CheatPanel.transform.FindChild("Text").GetComponent<Text>();
        text.text = "TEST VERSION HAS ENDED";
        Text text2 = CheatPanel.transform.FindChild("Text1").GetComponent<Text>();
        text2.text = "IF YOU WANT TO CONTINUE SAVE DAN PLEASE DOWNLOAD THE FULL VERSION OF THE GAME";
    }

    private void OnClickCheatButton()
    {
        UIStateManager.Instance.StateMainMenu();
    }

    private void Exit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Performs the same teardown as a BonusCountdown timeout.
    /// </summary>
    public void Close()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
        Boxes.SetActive(false);
        Models.SetActive(false);
        base.enabled = false;
    }

    /// <summary>
    /// true adds gold and false adds cash through PlayerStatsBehaviour.
    /// </summary>
    public void AddDayliGold(int goldCount, bool isGold)
    {
        if (isGold)
        {
            PlayerStatsBehaviour.Instance.AddGold(goldCount);
        }
        else
        {
            PlayerStatsBehaviour.Instance.AddCash(goldCount);
        }
    }

    public void AddDailyAmmoToSpecial()
    {
        // Starts at index 10 and tops up only entries whose flag 12 and slot 1 are both 0.
        for (int i = 10; i < PlayerDataManager.Instance.WeaponsShopStats.Count; i++)
        {
            if (PlayerDataManager.Instance.WeaponsShopStats[i][12] == 0 && PlayerDataManager.Instance.WeaponsShopStats[i][1] == 0)
            {
                PlayerDataManager.Instance.WeaponsShopStats[i][1] += GetDailyAmmo(i);
            }
        }
    }

    public int GetDailyAmmo(int numWeapon)
    {
        int result = 0;
        // The shift by 10 maps shop index 13 to case 3, which gives 50. Index 16 and above gives
        // 0.
        numWeapon -= 10;
        switch (numWeapon)
        {
            case 0:
                result = 25;
                break;
            case 1:
                result = 10;
                break;
            case 2:
                result = 10;
                break;
            case 3:
                result = 50;
                break;
            case 4:
                result = 10;
                break;
            case 5:
                result = 30;
                break;
            default:
                result = 0;
                break;
        }
        return result;
    }
}
