/*
 * Shows the end-of-round results, pays the round's cash, updates personal bests, then reports the
 * round and saves. OnEnable does this in one pass. It fetches the round stats array, computes and
 * adds cash, and fills the weapon and stat texts. It then counts unclaimed achievement steps,
 * activates and spawns pop-up prefabs, and updates records and the per-level best time. Last, it
 * sends analytics and a leaderboard score, saves player data and clears RoundsFired. Button
 * listeners added on enable are removed on disable, and the cick flag stops the main menu and
 * restart buttons from acting twice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameSDK;

public class GameOverScreen : MonoBehaviour, IScreen
{
    public Text TimeToBlizzareText;
    public GameObject TimeRecordmage;
    public Text EarnedCashText;
    public Text EarnedAchivesCount;
    public GameObject ClaimButton;
    public Text ActivatedBeaconsText;
    public Text HeadshotsText;
    public Text RoundKillsText;
    public GameObject BeaconRecordImage;
    public GameObject HeadshotsRecordImage;
    public GameObject KillsRecordImage;
    public Image PrimaryWeaponImage;
    public Text PrimaryWeaponText;
    public Text PrimaryWeaponTextShooted;
    public Image SecondWeaponImage;
    public Text SecondWeaponText;
    public Text SecondWeaponTextShooted;
    public GameObject MainMenuButton;
    public GameObject RestartButton;
    public GameObject ShareToFacebookButton;
    public GameObject AmountOfRewardForFacebookShareText;
    public GameObject ShareToTwitterButton;
    public GameObject AmountOfRewardForTwitterShareText;
    public GameObject ShareToEveryplayButton;
    public GameObject facebookPanel;
    public GameObject twitterPanel;
	private PlayerDataManager PDM;
    public GameObject Congradulations;
    
    public GameObject[] levelPrefabs;
	private Achievement _achievs;
    /// <summary>
    /// Round results from PlayerStatsBehaviour.GameOverStats, read by index: 0 base cash, 3
    /// beacons, 4 shown in the headshots text, 5 kills, 6 and 7 primary shots and hits, 8 and 9
    /// secondary shots and hits.
    /// </summary>
    private int[] stats;
    /// <summary>
    /// Set by the first press of main menu or restart so later presses do nothing; cleared each
    /// time the screen is enabled.
    /// </summary>
    private bool cick;
    
    /// <summary>
    /// Cash returned by AddCash, kept so SendPlayerData can report it; zero when AddCash pays
    /// nothing.
    /// </summary>
    private  int earnedCash;

    [HideInInspector]
    public UIStateManager.UIState PreviousState;

    /// <summary>
    /// Unity runs Awake before the first OnEnable, which reads PDM right away, so the singleton
    /// must be cached here.
    /// </summary>
    private void Awake()
    {
		PDM = PlayerDataManager.Instance;
    }
    public bool IsNeedToShowPlayerStats
    {
        get { return false; }
        set { }
    }

    private void OnEnable()
	{
        // The congratulations panel appears only while GetCongr is false and Level is at least 69;
        // GetCongradulations sets the flag, so the panel keeps appearing until that is called.
        if (!PDM.GetCongr && PDM.Level >= 69)
        {
            Congradulations.SetActive(true);
        }
        // Resets the pitch of every AudioSource on the object tagged Human, and then the time
        // scale; if no object has that tag, FindGameObjectWithTag returns null and this line
        // throws.
        foreach (AudioSource snd in GameObject.FindGameObjectWithTag("Human").GetComponents<AudioSource>())
        {
            snd.pitch = 1f;
        }
        Time.timeScale = 1;
        PowerUpsManager.Instance.isAudio = true;
        cick = false;
        // stats must be filled before AddCash, the weapon texts, CheckKillsRecord and
        // SendPlayerData, because they all index it.
        stats = PlayerStatsBehaviour.Instance.GameOverStats();
        // Listeners are added on each enable and removed in OnDisable, so showing the screen again
        // does not stack duplicate handlers.
        MainMenuButton.GetComponent<Button>().onClick.AddListener(MainMenuButtonClicked);
        RestartButton.GetComponent<Button>().onClick.AddListener(RestartButtonClicked);
        // Both branches compute cash the same way; AddCash pays only when _fali is true, so the
        // else branch shows its zero result in red.
        if (UIGameResources.Instance.FatalityTextPrefab._fali)
        {
            earnedCash = AddCash();
            EarnedCashText.text = "$ " + earnedCash;
        }
        else
        {
            earnedCash = AddCash();
            EarnedCashText.text = "$ " + earnedCash;
            EarnedCashText.color = Color.red;
        }
        PrimaryWeaponImage.sprite =  WeaponConfig.Instance._Weapons[PlayerDataManager.Instance.NumPrimaryWeapon].ImageWeapon;
        // The second weapon row is shown only when two weapons are carried and the secondary index
        // is not 0; otherwise its image and both texts are hidden.
        if (PlayerDataManager.Instance.weaponCount == 2)
        {
            
            if (PlayerDataManager.Instance.NumSecondaryWeapon == 0)
            {
                SecondWeaponImage.gameObject.SetActive(false);
                SecondWeaponText.gameObject.SetActive(false);
                SecondWeaponTextShooted.gameObject.SetActive(false);
            }
            else
            {
                SecondWeaponImage.sprite = WeaponConfig.Instance._Weapons[PlayerDataManager.Instance.NumSecondaryWeapon].ImageWeapon;
                // This subtracts the round's secondary shots (stats[8]) from the stored stats of
                // that weapon, so it must run exactly once per round: RoundsFired, reset at the end
                // of the first OnEnable, keeps a later OnEnable of the same round from running it.
                if (PlayerDataManager.Instance.RoundsFired > 0)
                    PlayerDataManager.Instance.WeaponsShopStats[PlayerDataManager.Instance.NumSecondaryWeapon][1] -= stats[8];
                SecondWeaponText.text = stats[9].ToString();
                SecondWeaponTextShooted.text = "/" + stats[8];
            }
        }

        else
        {
            SecondWeaponImage.gameObject.SetActive(false);
            SecondWeaponText.gameObject.SetActive(false);
            SecondWeaponTextShooted.gameObject.SetActive(false);
        }
        ActivatedBeaconsText.text = stats[3].ToString();
        HeadshotsText.text = stats[4].ToString();
        RoundKillsText.text = stats[5].ToString();
        PrimaryWeaponText.text = stats[7].ToString();
        PrimaryWeaponTextShooted.text = "/" + stats[6];


        // Counts achievement steps that are closed, opened in this level and not yet looted; a
        // nonzero count shows the claim button and activates pop-up 0.
        int compleateAchivs = 0;
        foreach (var item in GameManager.Instance.AchieveManager.Achivments)
        {
            foreach (var ach in item.Value)
            {
                foreach (var achStep in ach.Property.Steps)
                {
                    if (achStep.closed && !achStep.lootReceived && achStep.openInLevel)
                    {
                        compleateAchivs++;
                    }
                }
            }
        }

        EarnedAchivesCount.text = compleateAchivs.ToString();
        // ActivatePopUp and the pop-up 0 activation below run before CheckLvlPopUp, so pop-ups
        // activated here are spawned in the same pass.
        ActivatePopUp();
        if (compleateAchivs > 0)
        {
            ClaimButton.SetActive(true);
            if (!PlayerDataManager.Instance.PopUpList[0].PopUpActivate)
            {
                PlayerDataManager.Instance.PopUpList[0].PopUpActivate = true;
            }
        }     
        CheckLvlPopUp();
        TimeToBlizzareText.text = PlayerDataManager.Instance.Timer;
        CheckRecords();
        // LevelsTime keeps the longest time per MenuNum. The current time is stored when the level
        // has no entry or beats the stored one strictly, e.g. 180 replaces 150 but not 200.
        if (!PlayerDataManager.Instance.LevelsTime.ContainsKey(PlayerDataManager.Instance.MenuNum) || PlayerDataManager.Instance.TimeNumberValue > PlayerDataManager.Instance.LevelsTime[PlayerDataManager.Instance.MenuNum])
        {
            PlayerDataManager.Instance.LevelsTime[PlayerDataManager.Instance.MenuNum] = PlayerDataManager.Instance.TimeNumberValue;
        }

        PlayerStatsBehaviour.Instance.cashReward = 0;
        ShareToFacebookButton.GetComponent<Button>().onClick.AddListener(ShareToFacebookButtonClicked);
        ShareToTwitterButton.GetComponent<Button>().onClick.AddListener(ShareToTwitterButtonClicked);
        // Reporting and saving come after the records, best time and pop-up flags are updated, so
        // the saved data includes them.
        SendPlayerData();
        PlayerDataManager.Instance.SavePlayersGameData();
        PlayerDataManager.Instance.RoundsFired = 0;
    }

    /// <summary>
    /// Builds one GameplayData record from stats, the PlayerStatsBehaviour counters and
    /// PlayerDataManager, passes it to Monitor.RegisterGamePlay, and reports gameLength as the
    /// score on the leaderboard id looked up in achievementsIds.
    /// </summary>
    private void SendPlayerData()
    {
        GameplayData gameData;
        gameData = new GameplayData();
        gameData.beacons = stats[3];
        gameData.powerZeus = PlayerStatsBehaviour.Instance.zeusUse;
        gameData.powerSmush = PlayerStatsBehaviour.Instance.SmushballUse;
        gameData.powerSlow = PlayerStatsBehaviour.Instance.BulletTimeUse;
        gameData.cashEarned = earnedCash;
        gameData.cashTotal = PlayerDataManager.Instance.Money;
        gameData.barrels = PlayerDataManager.Instance.DestroyedBarrelsCount;
        gameData.gameLength = PlayerDataManager.Instance.TimeNumberValue;
        gameData.gameStartEnergy = PlayerDataManager.Instance.Energy;
        gameData.playerLevel = PlayerStatsBehaviour.Instance.playerLvlAtStart;
        gameData.primWeapon = WeaponConfig.Instance._Weapons[PlayerDataManager.Instance.NumPrimaryWeapon].name;
        gameData.secWeapon = WeaponConfig.Instance._Weapons[PlayerDataManager.Instance.NumSecondaryWeapon].name;
        gameData.bulletsHitPri = stats[7];
        gameData.bulletsHitSec = stats[9];
        gameData.bulletsShotPri = stats[6];
        gameData.bulletsShotSec = stats[8];
        gameData.crates = stats[4];
        gameData.headShots = PlayerStatsBehaviour.Instance.headshotInGame;
        // killDan is the inverse of _fali, the same flag that decides whether AddCash pays.
        gameData.killDan = !UIGameResources.Instance.FatalityTextPrefab._fali;
        gameData.killEasy = PlayerStatsBehaviour.Instance.killsEasy;
        gameData.killMid = PlayerStatsBehaviour.Instance.killsMedium;
        gameData.killHard = PlayerStatsBehaviour.Instance.killsHard;
        gameData.spawnEasy = PlayerStatsBehaviour.Instance.spawnedEasy;
        gameData.spawnMid = PlayerStatsBehaviour.Instance.spawnedMedium;
        gameData.spawnHard = PlayerStatsBehaviour.Instance.spawnedHard;

        Monitor.Instance.RegisterGamePlay(gameData);
        ProfileController.Instance.ReportScore(gameData.gameLength, ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.leaderboard_android]);
       
    }

	
	/// <summary>
	/// Starts at index 1 because each pop-up is triggered by the one before it. Pop-up i activates
	/// when the games played since pop-up i-1 was shown equal its GamePlayed. Example: previous
	/// lastGame 3, CounterOfPlayedGame 5 and GamePlayed 2 give 5 - 3 = 2, so it activates. A
	/// previous lastGame of 0 blocks activation.
	/// </summary>
	private void ActivatePopUp()
	{
	    for (int i = 1; i < PlayerDataManager.Instance.PopUpList.Count; i++)
	    {
	        if (!PlayerDataManager.Instance.PopUpList[i].PopUpActivate && 
                PlayerDataManager.Instance.PopUpList[i].GamePlayed == PlayerDataManager.Instance.CounterOfPlayedGame - PlayerDataManager.Instance.PopUpList[i - 1].lastGame && 
                PlayerDataManager.Instance.PopUpList[i - 1].lastGame != 0)
	        {
	            PlayerDataManager.Instance.PopUpList[i].PopUpActivate = true;
	        }
	    }
    }
    
	/// <summary>
	/// Spawns pop-ups that are already activated first. Then, only if the player's level rose
	/// during the round, it spawns those tied to the new level. CreateLvlPopUp marks each one
	/// complete, so the second pass skips any the first one spawned.
	/// </summary>
	public void CheckLvlPopUp()
	{

        CheckPlayedPopUp();
        if (PlayerStatsBehaviour.Instance.playerLvlAtStart < PlayerDataManager.Instance.Level)
        {
            CheckLevelPopUp();
        }
    }

    private void CheckPlayedPopUp()
    {
        for (int i = 0; i < PlayerDataManager.Instance.PopUpList.Count; i++)
        {
            if (PlayerDataManager.Instance.PopUpList[i].PopUpActivate && !PlayerDataManager.Instance.PopUpList[i].PopUpComplete)
            {
                CreateLvlPopUp(i);
            }
        }
    }

    private void CheckLevelPopUp()
	{
	    var lvl = PlayerDataManager.Instance.Level;
	    if (lvl > 0)
	    {
	        // Only pop-ups whose LevelActivated equals the current level qualify, so a jump over
	        // several levels in one round spawns just the ones for the final level.
	        for (int i = 0; i < PlayerDataManager.Instance.PopUpList.Count; i++)
	        {
	            if (!PlayerDataManager.Instance.PopUpList[i].PopUpComplete && PlayerDataManager.Instance.PopUpList[i].LevelActivated == lvl)
	            {
	                CreateLvlPopUp(i);
	            }
            }

	    }
	}

	/// <summary>
	/// Stores the current game count as lastGame, which ActivatePopUp uses to time the next pop-up,
	/// and marks the pop-up complete before spawning so it is not spawned again. levelPrefabs is
	/// indexed by pop-up id, so it needs an entry at every id that can reach here.
	/// </summary>
	private void CreateLvlPopUp(int id)
	{
        PlayerDataManager.Instance.PopUpList[id].lastGame = PlayerDataManager.Instance.CounterOfPlayedGame;
	    PlayerDataManager.Instance.PopUpList[id].PopUpComplete = true;
	    
        GameObject popUp = Instantiate(levelPrefabs[id], Vector3.zero, Quaternion.identity);
        // SetParent with worldPositionStays false keeps the prefab's local layout under this
        // screen instead of keeping its world position.
        popUp.transform.SetParent(this.gameObject.transform, false);
        popUp.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Pays the congratulations reward and sets GetCongr so the panel is not shown on later
	/// game-over screens.
	/// </summary>
	public void GetCongradulations(int cash)
    {
        PlayerStatsBehaviour.Instance.AddCash(cash);
        PDM.GetCongr = true;
    }

    /// <summary>
    /// Saves achievement data and hides the claim button before switching to the achievements
    /// state.
    /// </summary>
    public void Claim()
	{
        PlayerDataManager.Instance.SavePlayersAchieveData();
	    ClaimButton.SetActive(false);
        GameStateManager.Instance.ChangeState(GameStateManager.GameState.Achievments);
	}
	
    private void OnDisable()
    {
        MainMenuButton.GetComponent<Button>().onClick.RemoveListener(MainMenuButtonClicked);
        RestartButton.GetComponent<Button>().onClick.RemoveListener(RestartButtonClicked);
        ShareToFacebookButton.GetComponent<Button>().onClick.RemoveListener(ShareToFacebookButtonClicked);
        ShareToTwitterButton.GetComponent<Button>().onClick.RemoveListener(ShareToTwitterButtonClicked);
    }

    private void MainMenuButtonClicked()
    {
        // Guarded by cick, so only the first press leaves for the main menu; the button is also
        // made non-interactable.
        if (!cick)
        {
            Time.timeScale = 1;
            cick = true;
            MainMenuButton.GetComponent<Button>().interactable = false;
            GameStateManager.Instance.StateMainMenu();
        }
    }

    private void RestartButtonClicked()
    {
        if (!cick)
        {
            Time.timeScale = 1;
            cick = true;
            MainMenuButton.GetComponent<Button>().interactable = false;
            PlayerStatsBehaviour.Instance.GetCurrParam();
            // A restart needs at least 10 energy; with less, the player is sent to the main menu
            // instead.
            if (PDM.Energy >= 10)
            {
                // The adrenaline counter wraps. Once it exceeds 5, it resets to 0 and
                // AdrenalineShot is cleared, and the increment below then makes it 1; for example,
                // 6 becomes 0 and then 1.
                if (PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline > 5)
                {
                    PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline = 0;
                    PlayerDataManager.Instance.AdrenalineShot = false;
                }
                PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline++;
                PlayerDataManager.Instance.CounterOfPlayedGame++;
                // The scene name is built from MenuNum, e.g. MenuNum 3 loads "Level3".
                GameStateManager.Instance.ChangeState(GameStateManager.GameState.Game, "Level" + (PlayerDataManager.Instance.MenuNum));
            }
            else
            {
                GameStateManager.Instance.StateMainMenu();
            }


        }
    }

    private void ShareToFacebookButtonClicked()
    {
        // Passes the screenshot callback to TryShare, then hides the Facebook panel; the Twitter
        // handler below does the same with its own panel.
        SocialManager.Instance.TryShare(SocialType.FB, "Help me save Max Harlow in his official game - Save Max", "www.savethegame.example", SaveScreenAndDoSmt.Screenshot);
        facebookPanel.SetActive(false);
    }

    private void ShareToTwitterButtonClicked()
    {
        SocialManager.Instance.TryShare(SocialType.TWITTER, "Help me save Max Harlow in his official game - Save Max", "www.savethegame.example", SaveScreenAndDoSmt.Screenshot);
        twitterPanel.SetActive(false);
    }

    private void ShareToEveryplayButtonClicked()
    {

    }

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        PreviousState = prevState;
    }

    private void CheckRecords()
    {
        // Each record check hides its badge first, then shows it and stores the new best only for
        // a strictly greater value, so a tie is not a record.
        CheckTimerRecord();
        CheckBeaconRecord();
        CheckHeadshotsRecord();
        CheckKillsRecord();
    }

    /// <summary>
    /// Pays only when _fali is true. The sum is base cash stats[0], plus TimeNumberValue, plus
    /// fourMinReward when that value exceeds 240, plus 10 per secondary hit when a secondary is
    /// equipped. The sum is multiplied by the primary weapon's AddCashWeapon factor and added
    /// through PlayerStatsBehaviour.AddCash. Example: 100 + 300 + 50 + 5 * 10 = 500, times 1.5
    /// gives 750. Otherwise it returns 0 and adds nothing.
    /// </summary>
    private int AddCash()
    {
        int earnedCash = 0;
        if (UIGameResources.Instance.FatalityTextPrefab._fali)
        {
            earnedCash += stats[0];
            earnedCash += PlayerDataManager.Instance.TimeNumberValue;
            if (PlayerDataManager.Instance.TimeNumberValue > 240) earnedCash += PlayerStatsBehaviour.Instance.reward.fourMinReward;
            if (PlayerDataManager.Instance.NumSecondaryWeapon != 0) earnedCash += (stats[9] * 10);
            // The Int32 cast drops any fraction of the product, e.g. 333 * 1.5 = 499.5 becomes
            // 499.
            earnedCash = (Int32)((earnedCash) * WeaponConfig.Instance.AddCashWeapon(WeaponConfig.Instance.weaponName(PlayerDataManager.Instance.Primary)));
			PlayerStatsBehaviour.Instance.AddCash (earnedCash);
        }
        return earnedCash;
    }

    public void CheckTimerRecord()
    {
        TimeRecordmage.SetActive(false);
        int timerRec = PlayerDataManager.Instance.TimerRec;
        int currTimer = PlayerDataManager.Instance.TimeNumberValue;
        if (currTimer > timerRec)
        {
            timerRec = currTimer;
            PlayerDataManager.Instance.TimerRec = currTimer;
            TimeRecordmage.SetActive(true);
        }
    }

    public void CheckBeaconRecord()
    {
        BeaconRecordImage.SetActive(false);
        int beaconsRecord = PlayerDataManager.Instance.beaconsRecord;
        // The beacon and headshot records read the live PlayerStatsBehaviour counters, while the
        // kill record uses stats[5].
        int currBeacons = PlayerStatsBehaviour.Instance.beacons;
        if (currBeacons > beaconsRecord)
        {
            beaconsRecord = currBeacons;
            PlayerDataManager.Instance.beaconsRecord = currBeacons;
            BeaconRecordImage.SetActive(true);
        }
    }

    public void CheckHeadshotsRecord()
    {
        HeadshotsRecordImage.SetActive(false);
        int headshotsRecord = PlayerDataManager.Instance.headshotsRecord;
        int currHeadshots = PlayerStatsBehaviour.Instance.headshots;
        if (currHeadshots > headshotsRecord)
        {
            headshotsRecord = currHeadshots;
            PlayerDataManager.Instance.headshotsRecord = currHeadshots;
            HeadshotsRecordImage.SetActive(true);
        }
    }

    public void CheckKillsRecord()
    {
        KillsRecordImage.SetActive(false);
        int killsRecord = PlayerDataManager.Instance.killsRecord;
        int currentkill = stats[5];
        if (currentkill > killsRecord)
        {
            killsRecord = currentkill;
            PlayerDataManager.Instance.killsRecord = currentkill;
            KillsRecordImage.SetActive(true);
        }
    }
}
