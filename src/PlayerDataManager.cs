/*
 * Keeps one persistent store of the player's profile, weapon, game-statistics and achievement
 * data, exposed through pass-through properties and saved as JSON text files under
 * Application.persistentDataPath. Awake keeps a single instance alive across scene loads and
 * creates default data objects. Update then reads the four files one per 0.2-second tick, and once
 * loading is done it keeps the whole-game accuracy figure current. Sessions are timed with
 * wall-clock DateTime values: StartGameTime stamps the start, Update moves _currentTime forward
 * only while unpaused, Pause and OnApplicationPause shift the start past pauses, and StopGameTime
 * adds the session to the stored total. Saves run on application pause, on quit and on explicit
 * calls, and each save does nothing until loading has finished.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class PlayerDataManager : MonoBehaviour
{
    /// <summary>
    /// Counts consecutive qualifying fishing-pole calls in CheckFireReccord, so that weapon updates
    /// the shots-in-one-game record only on every tenth call.
    /// </summary>
    private int fishCount;
    /// <summary>
    /// Minimum number of total rounds fired before SetAccur starts recording accuracy. At or below
    /// this count the stored accuracy is left alone, so a few lucky early shots cannot set a
    /// near-100% figure.
    /// </summary>
    public int NumberOfShotsForStartAccuracyRate;
    /// <summary>
    /// True while a game session is paused through Pause. It stops Update from moving _currentTime
    /// forward, and OnApplicationPause uses it to decide whether to save.
    /// </summary>
    private  bool _paused;
    /// <summary>
    /// Index of the next load step passed to LoadPlayersData: 0 to 3 read one file each, and 4
    /// finishes loading. It is reset to 0 when loading completes.
    /// </summary>
    private int _numData;
    /// <summary>
    /// Accumulates frame time between load steps. It is reset to zero each time a step runs, so
    /// steps are spaced at least 0.2 seconds apart.
    /// </summary>
    private float _timer;

    /// <summary>
    /// Indexed directly by GetColor, so a step outside 0..Length-1 throws.
    /// </summary>
    public Color[] sliderColors;
    //Variables-------------------
    private PlayerGameData _gameData;
    /// <summary>
    /// Holds every property below that is backed by _weaponData, which SavePlayersWeaponData writes
    /// to playerWeaponData.txt.
    /// </summary>
    private PlayerWeaponData _weaponData;
    /// <summary>
    /// Holds every property below that is backed by _profileData, which is saved to
    /// playerProfileData.txt.
    /// </summary>
    private PlayerProfileData _profileData;

    /// <summary>
    /// Static, so it survives scene reloads. Awake creates fresh data objects only the first time
    /// in a process, which keeps a later Awake from wiping data already loaded.
    /// </summary>
    public static bool _isStart;

    public bool isDailyBonusReceived;

    /// <summary>
    /// Set by OnLevelWasLoaded from the scene index.
    /// </summary>
    public  string CurrentLevelNameByIndex = string.Empty;

    /// <summary>
    /// Per-level amounts that the Level getter adds up in order and compares against half the
    /// stored total play time in seconds.
    /// </summary>
    public  List<int> LevelsList = new List<int>();

    /// <summary>
    /// Like nearly all properties in this class, this reads and writes one member of a data object
    /// directly. A change is kept in memory and reaches disk only with the next save of the file
    /// that object belongs to.
    /// </summary>
    public string PlayerName
    {
        get { return _profileData.playerName; }
        set { _profileData.playerName = value; }
    }
    /// <summary>
    /// Walks LevelsList adding entries until the running sum passes half the total play seconds,
    /// and returns that index. Example: LevelsList [60, 120, 300] and 400 s played gives a
    /// threshold of 200. The sums are 60, 180 and 480, so the result is 2. If the sum never passes
    /// the threshold it returns the last index, or -1 for an empty list.
    /// </summary>
    public  int Level
    {
        get
        {
            double time = AvarageGameTime.TotalSeconds/2;
            int totalTime = 0;
            for (int i = 0; i < LevelsList.Count; i++)
            {
                totalTime += LevelsList[i];
                if (totalTime > time)
                {
                    return i;
                }
            }
            return LevelsList.Count-1;
        }
    }
    public int CounterOfPlayedGameToAdrenaline
    {
        get
        {
            return _gameData.CounterOfPlayedGameToAdrenaline;
        }
        set
        {
            _gameData.CounterOfPlayedGameToAdrenaline = value;
        }
    }
    public int CounterOfPlayedGame
    {
        get
        {
            return _gameData.CounterOfPlayedGame;
        }
        set
        {
            _gameData.CounterOfPlayedGame = value;
        }
    }
    public bool AdrenalineShot
    {
        get
        {
            return _gameData.AdrenalineShot;
        }
        set
        {
            _gameData.AdrenalineShot = value;
        }
    }
    public float Sencitivity
    {
        get
        {
            return _profileData.Sencitivity;
        }
        set
        {
            _profileData.Sencitivity = value;
        }
    }

    public bool StartSound
    {
        get
        {
            return _profileData.StartSound; ;
        }
        set
        {
            _profileData.StartSound = value;
        }
    }
    public bool FirstStartGame
    {
        get
        {
            return _profileData.FirstStartGame;
        }
        set
        {
            _profileData.FirstStartGame = value;
        }
    }
    public bool IsSeeFreeAmmoInfo
    {
        get
        {
            return _weaponData.IsSeeFreeAmmoInfo;
        }
        set
        {
            _weaponData.IsSeeFreeAmmoInfo = value;
        }
    }
    public int LevelProgress
    {
        get
        {
            return _gameData.LevelProgress;
        }
        set
        {
            _gameData.LevelProgress = value;
        }
    }
    public List<int> UpgradeProfilePrices = new List<int>();

    /// <summary>
    /// Starts as an empty lambda so it can be invoked without a null check.
    /// </summary>
    public Action KillsChanged = () => { };

    public int Energy
    {
        get
        {
            return _gameData.Energy;
        }
        set
        {
            _gameData.Energy = value;
        }
    }
    public int Gold
    {
        get
        {
            return _profileData.Gold;
        }
        set
        {
            _profileData.Gold = value;
        }
    }
    public int Money
    {
        get
        {
            return _gameData.Money;
        }
        set
        {
            _gameData.Money = value;
        }
    }
    public float Luck
    {
        get
        {
            return _profileData.Luck;
        }
        set
        {
            _profileData.Luck = value;
        }
    }
    public float Stamina
    {
        get
        {
            return _profileData.Stamina;
        }
        set
        {
            _profileData.Stamina = value;
        }
    }
    public float Recoil
    {
        get
        {
            return _profileData.Recoil;
        }
        set
        {
            _profileData.Recoil = value;
        }
    }
    public float FireSpeed
    {
        get
        {
            return _profileData.FireSpeed;
        }
        set
        {
            _profileData.FireSpeed = value;
        }
    }
    public float Accuracy
    {
        get
        {
            return _profileData.Accuracy;
        }
        set
        {
            _profileData.Accuracy = value;
        }
    }
    public int NumPrimaryWeapon
    {
        get
        {
            return _weaponData.numPrimaryWeapon;
        }
        set
        {
            _weaponData.numPrimaryWeapon = value;
        }
    }
    public int NumSecondaryWeapon
    {
        get
        {
            return _weaponData.numSecondaryWeapon;
        }
        set
        {
            _weaponData.numSecondaryWeapon = value;
        }
    }
    public  string Timer
    {
        get
        {
            return _profileData.lastTimer;
        }
        set
        {
            _profileData.lastTimer = value;
        }
    }
    public int TimeNumberValue
    {
        get
        {
            return _gameData.timerNumberCapacity;
        }
        set
        {
            _gameData.timerNumberCapacity = value;
        }
    }
    public int TimerRec
    {
        get
        {
            return _gameData.recordTimer;
        }
        set
        {
            _gameData.recordTimer = value;
        }
    }
    public int wholeGameKill
    {
        get
        {
            return _gameData.wholeGameKill;
        }
        set
        {
            _gameData.wholeGameKill = value;
        }
    }
    public int RailGunKills
    {
        get
        {
            return _gameData.railGunKills;
        }
        set
        {
            _gameData.railGunKills = value;
        }
    }
    public int FishingPoleKills
    {
        get
        {
            return _gameData.fishingPoleKills;
        }
        set
        {
            _gameData.fishingPoleKills = value;
        }
    }
    public int ak47kills
    {
        get
        {
            return _gameData.ak47kills;
        }
        set
        {
            _gameData.ak47kills = value;
        }
    }
    public int SodaCanKills
    {
        get
        {
            return _gameData.sodaKills;
        }
        set
        {
            _gameData.sodaKills = value;
        }
    }
    public int FlameThrowerKills
    {
        get
        {
            return _gameData.flameThrower;
        }
        set
        {
            _gameData.flameThrower = value;
        }
    }
    public int PockerChipKills
    {
        get
        {
            return _gameData.pockerChip;
        }
        set
        {
            _gameData.pockerChip = value;
        }
    }
    public int RocketKills
    {
        get
        {
            return _gameData.rocket;
        }
        set
        {
            _gameData.rocket = value;
        }
    }
    public int UseZeus
    {
        get
        {
            return _gameData.ZeusUse;
        }
        set
        {
            _gameData.ZeusUse = value;
        }
    }
    public int UseSmushball
    {
        get
        {
            return _gameData.SmushballUse;
        }
        set
        {
            _gameData.SmushballUse = value;
        }
    }
    public int UseBulletTime
    {
        get
        {
            return _gameData.BulletTimeUse;
        }
        set
        {
            _gameData.BulletTimeUse = value;
        }
    }
    public int UseAllPowerUps
    {
        get
        {
            return _gameData.AllPUUse;
        }
        set
        {
            _gameData.AllPUUse = value;
        }
    }
    public int RoundsFired
    {
        get
        {
            return _gameData.RoundsFired;
        }
        set
        {
            _gameData.RoundsFired = value;
        }
    }
    public int AllFired
    {
        get
        {
            return _gameData.AllFired;
        }
        set
        {
            _gameData.AllFired = value;
        }
    }
    public int beaconsRecord
    {
        get
        {
            return _gameData.beaconsActiveted;
        }
        set
        {
            _gameData.beaconsActiveted = value;
        }
    }
    public int headshotsRecord
    {
        get
        {
            return _gameData.headshotRecord;
        }
        set
        {
            _gameData.headshotRecord = value;
        }
    }
    public int killsRecord
    {
        get
        {
            return _gameData.killsRecord;
        }
        set
        {
            _gameData.killsRecord = value;
        }
    }
    public int RoundsHit
    {
        get
        {
            return _gameData.RoundsHit;
        }
        set
        {
            _gameData.RoundsHit = value;
        }
    }
    /// <summary>
    /// Rounds fired per minute of recorded play time. Example: 300 rounds over 90 minutes gives
    /// 3.33. It returns 0 while no play time has been recorded, which avoids dividing by zero.
    /// </summary>
    public double RateOfFire
    {
        get
        {
            if (AvarageGameTime.TotalMinutes > 0)
            {

                return RoundsFired / AvarageGameTime.TotalMinutes;
            }
            return 0;
        }
    }

    /// <summary>
    /// Reads the same stored total as AvarageGameTime, expressed in hours.
    /// </summary>
    public double TotalHoursInTheGame
    {
        get
        {
            return _gameData.AvarageGameTime.TotalHours;
        }
    }
    public int NASTY
    {
        get
        {
            return _weaponData.NASTY_BADGER;
        }
        set
        {
            _weaponData.NASTY_BADGER = value;
        }
    }
    public int LIBERATOR
    {
        get
        {
            return _weaponData.LIBERATOR;
        }
        set
        {
            _weaponData.LIBERATOR = value;
        }
    }
    public int TZAR
    {
        get
        {
            return _weaponData.TZAR;
        }
        set
        {
            _weaponData.TZAR = value;
        }
    }
    public int GOLDEN_RUSSIAN
    {
        get
        {
            return _weaponData.GOLDEN_RUSSIAN;
        }
        set
        {
            _weaponData.GOLDEN_RUSSIAN = value;
        }
    }
    public int DESTRUCTOR
    {
        get
        {
            return _weaponData.DESTRUCTOR;
        }
        set
        {
            _weaponData.DESTRUCTOR = value;
        }
    }
    public int SHARK
    {
        get
        {
            return _weaponData.SHARK;
        }
        set
        {
            _weaponData.SHARK = value;
        }
    }
    public int BEAST
    {
        get
        {
            return _weaponData.BEAST;
        }
        set
        {
            _weaponData.BEAST = value;
        }
    }
    public int WILD_BOAR
    {
        get
        {
            return _weaponData.WILD_BOAR;
        }
        set
        {
            _weaponData.WILD_BOAR = value;
        }
    }
    public int KING
    {
        get
        {
            return _weaponData.KING;
        }
        set
        {
            _weaponData.KING = value;
        }
    }
    public int FullyDIRTYDIANA
    {
        get
        {
            return _weaponData.FullyDIRTYDIANA;
        }
        set
        {
            _weaponData.FullyDIRTYDIANA = value;
        }
    }
    public int FullyNASTY
    {
        get
        {
            return _weaponData.FullyNASTY_BADGER;
        }
        set
        {
            _weaponData.FullyNASTY_BADGER = value;
        }
    }
    public int FullyLIBERATOR
    {
        get
        {
            return _weaponData.FullyLIBERATOR;
        }
        set
        {
            _weaponData.FullyLIBERATOR = value;
        }
    }
    public int FullyTZAR
    {
        get
        {
            return _weaponData.FullyTZAR;
        }
        set
        {
            _weaponData.FullyTZAR = value;
        }
    }
    public int FullyGOLDEN_RUSSIAN
    {
        get
        {
            return _weaponData.FullyGOLDEN_RUSSIAN;
        }
        set
        {
            _weaponData.FullyGOLDEN_RUSSIAN = value;
        }
    }
    public int FullyDESTRUCTOR
    {
        get
        {
            return _weaponData.FullyDESTRUCTOR;
        }
        set
        {
            _weaponData.FullyDESTRUCTOR = value;
        }
    }
    public int FullySHARK
    {
        get
        {
            return _weaponData.FullySHARK;
        }
        set
        {
            _weaponData.FullySHARK = value;
        }
    }
    public int FullyBEAST
    {
        get
        {
            return _weaponData.FullyBEAST;
        }
        set
        {
            _weaponData.FullyBEAST = value;
        }
    }
    public int FullyWILD_BOAR
    {
        get
        {
            return _weaponData.FullyWILD_BOAR;
        }
        set
        {
            _weaponData.FullyWILD_BOAR = value;
        }
    }
    public int FullyKING
    {
        get
        {
            return _weaponData.FullyKING;
        }
        set
        {
            _weaponData.FullyKING = value;
        }
    }
    public int FiredSpecial
    {
        get
        {
            return _gameData.FiredSpecial;
        }
        set
        {
            _gameData.FiredSpecial = value;
        }
    }
    public int TrippleKillsCount
    {
        get
        {
            return _gameData.TrippleKills;
        }
        set
        {
            _gameData.TrippleKills = value;
        }
    }
    public int DestroyedBarrelsCount
    {
        get
        {
            return _gameData.DestroyedBarrels;
        }
        set
        {
            _gameData.DestroyedBarrels = value;
        }
    }

    /// <summary>
    /// The setter is private; inside this class only StopGameTime adds to this total, one finished
    /// session at a time.
    /// </summary>
    public TimeSpan AvarageGameTime
    {
        get
        {
            return _gameData.AvarageGameTime;
        }
        private set{
            _gameData.AvarageGameTime = value;
        }
    }
    /// <summary>
    /// Picks the weapon with the highest count in FavoriteWeaponsDict. Because the comparison is
    /// strict, a tie keeps the entry enumerated first. It returns "none" when the dictionary is
    /// empty or every count is zero.
    /// </summary>
    public string FavoriteWeaponName
    {
        get
        {
            string favoriteWeaponName = "none";
            int usage = 0;
            foreach (var item in this.FavoriteWeaponsDict)
            {
                if (item.Value>usage)
                {
                    usage = item.Value;
                    favoriteWeaponName = item.Key;
                }
            }
            return favoriteWeaponName;
        }
    }
    public float AccuracyWholeGame
    {
        get { return _gameData.accuracyWholeGame; }
        set { _gameData.accuracyWholeGame = value; }
    }

    //Events---------------------
    private void Update()
    {
        // _currentTime freezes while paused. StopGameTime and Pause measure from it, so the pause
        // itself is not counted as play time.
        if (isGameStarted && !_paused)
        {
            _currentTime = System.DateTime.Now;
        }
        // The four files are read on separate ticks at least 0.2 s apart, through steps 0 to 4 of
        // LoadPlayersData. Accuracy tracking starts only after loading, so it works on loaded
        // totals rather than defaults.
        if (!_dataIsLoaded)
        {
            _timer += Time.deltaTime;
            if (_timer > 0.2f)
            {
                _timer = 0;
                LoadPlayersData(_numData);
                _numData++;
            }
        }
        else
        {
            SetAccur();
        }

    }

    /// <summary>
    /// Raises AccuracyWholeGame to hitsCountsP / RoundsFired × 100, truncated to an integer, and
    /// only when that is higher than the stored value. Example: 45 hits over 60 rounds gives 75.0,
    /// which is stored as 75. A later 70% is ignored. It does nothing until RoundsFired exceeds
    /// NumberOfShotsForStartAccuracyRate or while there are no hits.
    /// </summary>
    public void SetAccur()
    {
        if (NumberOfShotsForStartAccuracyRate < RoundsFired)
            if (PlayerStatsBehaviour.Instance.hitsCountsP > 0)
                if ((float)PlayerStatsBehaviour.Instance.hitsCountsP / (float)RoundsFired * 100 > AccuracyWholeGame)
                    AccuracyWholeGame = (int)(PlayerStatsBehaviour.Instance.hitsCountsP / (float)RoundsFired * 100);
    }
    public int Kills
    {
        get
        {
            return _gameData.Kills;
        }
        set
        {
            _gameData.Kills = value;
        }
    }

    public bool firstGame
    {
        get
        {
            return _gameData.firstGamePlayed;
        }
        set
        {
            _gameData.firstGamePlayed = value;
        }
    }

    public int FiredInOneGameReccord
    {
        get
        {
            return _gameData.FiredInGameRec;
        }
    }

    /// <summary>
    /// Compares this game's combined primary and secondary shot counts with the stored record. When
    /// the current weapon is the one named "FISHING POLE", only every tenth call that beats the
    /// record writes it: fishCount runs from 0 to 9, and the write happens on the call that finds
    /// it at 9. Any other weapon writes the new record at once.
    /// </summary>
    public void CheckFireReccord()
    {
        if ((PlayerStatsBehaviour.Instance.shotsCountsP + PlayerStatsBehaviour.Instance.shotsCountsS) > _gameData.FiredInGameRec)
        {
            // The current weapon is found through the first WeaponController in the scene and its
            // weaponId index into WeaponConfig's weapon list.
            if(WeaponConfig.Instance._Weapons[GameObject.FindObjectOfType<WeaponController>().weaponId].name == "FISHING POLE")
            {
                if(fishCount < 9)
                {
                    fishCount+=1;
                }
                else
                {
                    fishCount = 0;
                    _gameData.FiredInGameRec = (PlayerStatsBehaviour.Instance.shotsCountsP + PlayerStatsBehaviour.Instance.shotsCountsS);
                }
            }
            else
            {
                _gameData.FiredInGameRec = (PlayerStatsBehaviour.Instance.shotsCountsP + PlayerStatsBehaviour.Instance.shotsCountsS);
            }
        }
    }

    public int MenuNum
    {
        get
        {
            return _profileData.MenuNum;
        }
        set
        {
            _profileData.MenuNum = value;
        }
    }
    public float TimeWihtoutKilling
    {
        get
        {
            return _gameData.timeWithoutKilling;
        }
        set
        {
            _gameData.timeWithoutKilling = value;
        }
    }
    public float TimeWihtoutBeaconActivating
    {
        get
        {
            return _gameData.timeWithoutBActivating;
        }
        set
        {
            _gameData.timeWithoutBActivating = value;
        }
    }
    public int headshotRecord
    {
        get
        {
            return _gameData.headshotRecord;
        }
        set
        {
            _gameData.headshotRecord = value;
        }
    }
    public int headshots
    {
        get
        {
            return _gameData.headshot;
        }
        set
        {
            _gameData.headshot = value;
        }
    }
    public int tripleKillRecord
    {
        get
        {
            return _gameData.doublekillRecord;
        }
        set
        {
            _gameData.doublekillRecord = value;
        }
    }
    public Dictionary<string, int> FavoriteWeaponsDict
    {
        get
        {
            return _profileData.FavoriteWeaponsDict;
        }
        set
        {
            _profileData.FavoriteWeaponsDict = value;
        }
    }
    public string Primary
    {
        get
        {
            return _weaponData.Primary;
        }
        set
        {
            _weaponData.Primary = value;
        }
    }
    public int KillsIn3Secs
    {
        get
        {
            return _gameData.killsIn5Secs;
        }
        set
        {
            _gameData.killsIn5Secs = value;
        }
    }
    public int KillsIn5Secs
    {
        get
        {
            return _gameData.killsIn10Secs;
        }
        set
        {
            _gameData.killsIn10Secs = value;
        }
    }
    public int KillsIn10Secs
    {
        get
        {
            return _gameData.killsIn50Secs;
        }
        set
        {
            _gameData.killsIn50Secs = value;
        }
    }
    public int KillsIn50Secs
    {
        get
        {
            return _gameData.killsIn3Secs;
        }
        set
        {
            _gameData.killsIn3Secs = value;
        }
    }
    public string Secondary
    {
        get
        {
            return _weaponData.Secondary;
        }
        set
        {
            _weaponData.Secondary = value;
        }
    }
    public int weaponCount
    {
        get
        {
            return _weaponData.weaponCount;
        }
        set
        {
            _weaponData.weaponCount = value;
        }
    }
    public List<bool> firstPlayed
    {
        get
        {
            return _gameData.firstPlayed;
        }
        set
        {
            _gameData.firstPlayed = value;
        }
    }
    public List<PopUp> PopUpList
    {
        get
        {
            return _gameData.popUp;
        }
        set
        {
            _gameData.popUp = value;
        }
    }
    public int UseZeusCommon
    {
        get
        {
            return _gameData.UseZeusCommon;
        }
        set
        {
            _gameData.UseZeusCommon = value;
        }
    }
    public int UseSmushballCommon
    {
        get
        {
            return _gameData.UseSmushballCommon;
        }
        set
        {
            _gameData.UseSmushballCommon = value;
        }
    }
    public int UseBulletTimeCommon
    {
        get
        {
            return _gameData.UseBulletTimeCommon;
        }
        set
        {
            _gameData.UseBulletTimeCommon = value;
        }
    }
    public int ActivateBeaconsCommon
    {
        get
        {
            return _gameData.ActivateBeaconsCommon;
        }
        set
        {
            _gameData.ActivateBeaconsCommon = value;
        }
    }
    public int CommonKills
    {
        get
        {
            return _gameData.CommonKills;
        }
        set
        {
            _gameData.CommonKills = value;
        }
    }

    public Dictionary<int, List<int>> WeaponsShopStats
    {
        get
        {
            return _weaponData.WeaponsShopStats;
        }
        set
        {
            _weaponData.WeaponsShopStats = value;
        }
    }
    public Dictionary<int, int> LevelsTime
    {
        get
        {
            return _gameData.LevelsTime;
        }
        set
        {
            _gameData.LevelsTime = value;
        }
    }
    /// <summary>
    /// Adds 1 − Value[11] for every entry in WeaponsShopStats. An entry holding 0 at index 11
    /// counts as one, and an entry holding 1 counts as none. Example: three entries with 0, 1 and 0
    /// there give 2. Every list must have at least 12 elements, or the indexer throws.
    /// </summary>
    public int UnlockedWeaponsCount
    {
        get
        {
            int unlockedWeaponsCount = 0;
            foreach (KeyValuePair<int, List<int>> keyValue in WeaponsShopStats)
            {
                unlockedWeaponsCount +=(1 - keyValue.Value[11]);
            }
            return unlockedWeaponsCount;
        }
    }
    public System.DateTime LastDailyBonus
    {
        get
        {
            return _profileData.LastDailyBonus;
        }
        set
        {
            _profileData.LastDailyBonus = value;
        }
    }
    public System.DateTime LastEnergyBonus
    {
        get
        {
            return _profileData.LastEnergyBonus;
        }
        set
        {
            _profileData.LastEnergyBonus = value;
        }
    }

    /// <summary>
    /// While a session runs, this is the whole seconds between gameStarted and _currentTime;
    /// Convert.ToInt32 rounds to the nearest value, with halves going to the even number. When
    /// Time.timeScale is exactly 0.2, each read first moves gameStarted 1 ms later. Outside a
    /// session it returns TimerRec.
    /// </summary>
    public int TimeInGameSeconds
    {
        get {
            if (isGameStarted)
            {
                if (Time.timeScale == 0.2f)
                {
                    gameStarted = gameStarted.AddMilliseconds(1);
                    return System.Convert.ToInt32((_currentTime - gameStarted).TotalSeconds);
                }
                return System.Convert.ToInt32((_currentTime - gameStarted).TotalSeconds);
            }
            else
                return TimerRec;
        }
    }

    public bool GetCongr
    {
        get { return _gameData.GetCong; }
        set { _gameData.GetCong = value; }
    }

    /// <summary>
    /// Static access point to the one instance kept by Awake.
    /// </summary>
    public static PlayerDataManager Instance { get { return _instance; } set { _instance = value; } }
    private static PlayerDataManager _instance;
    /// <summary>
    /// Wall-clock start of the current session. It is moved forward after pauses so that
    /// _currentTime − gameStarted counts only unpaused time.
    /// </summary>
    private DateTime gameStarted;
    public bool isGameStarted;
    /// <summary>
    /// Last wall-clock time seen while the session was running and unpaused. Update refreshes it
    /// every frame, so it marks where a pause began.
    /// </summary>
    public DateTime _currentTime;
    private void Awake()
    {
        // A second copy, such as one in a scene loaded again, destroys itself so the first
        // instance and its in-memory data stay in charge.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        // Keeps this object, and the data it holds, alive across scene changes.
        DontDestroyOnLoad(this);
        if (!_isStart)
        {
            _isStart = true;
            _gameData = new PlayerGameData();
            _weaponData = new PlayerWeaponData();
            _profileData = new PlayerProfileData();
            _achieveData = new PlayerAchieveData();
            // Seeds pop-ups into the fresh game data. Once loading reads the game-data file, that
            // file's list replaces them.
            SetPopUp();
        }
    }
    private void SetPopUp()
    {
        // Seeds the five default pop-ups only when the list is empty, so a list restored from a
        // save is kept as it is. The last two entries use a PopUp constructor with one argument
        // fewer.
        if (PopUpList.Count <= 0)
        {
            PopUpList.Clear();
            PopUpList.Add(new PopUp("CLAIM", false, false, 1));
            PopUpList.Add(new PopUp("UPGRADE WEAPONS", false, false , 3));
            PopUpList.Add(new PopUp("BOOST PROFILE", false, false, 5));
            PopUpList.Add(new PopUp("SPECIAL WEAPONS", false, 10));
            PopUpList.Add(new PopUp("UNLOCK MAP", false, 5));
        }
    }
    public Color GetColor(int step)
    {
        return sliderColors[step];
    }

    /// <summary>
    /// currentValue is used directly as a list index, so it must be within 0..Count-1.
    /// </summary>
    public int GetProfileUpgradePrice(int currentValue)
    {
        return UpgradeProfilePrices[currentValue];
    }
    /// <summary>
    /// Scratch buffer each Get method uses to rebuild a file's JSON from its lines.
    /// </summary>
    private string allText;
    /// <summary>
    /// Static and set only at the end of loading. Every save method checks it, so no file is
    /// written before the stored data has been read in.
    /// </summary>
    public static bool _dataIsLoaded;
    /// <summary>
    /// Raises both RoundsFired and AllFired by one, so the two totals rise together through this
    /// method.
    /// </summary>
    public void Fire()
    {
        RoundsFired += 1;
        AllFired += 1;
    }
    public void HitEnemy()
    {
        RoundsHit += 1;
    }
    public void Kill()
    {
        Kills += 1;
    }
    /// <summary>
    /// Updates only the per-weapon tally that FavoriteWeaponName reads and leaves Kills unchanged.
    /// The first kill with a new name adds the entry with a count of 1.
    /// </summary>
    public void Kill(string weaponName)
    {
        if (FavoriteWeaponsDict.ContainsKey(weaponName))
            FavoriteWeaponsDict[weaponName] += 1;
        else FavoriteWeaponsDict.Add(weaponName, 1);
    }

    /// <summary>
    /// Both timestamps start at the same moment, so elapsed time begins at zero. The stats snapshot
    /// is taken and isGameStarted is set before GameManager.StartGame runs.
    /// </summary>
    public void StartGameTime()
    {

        _currentTime = System.DateTime.Now;
        gameStarted = System.DateTime.Now;
        PlayerStatsBehaviour.Instance.GetCurrParam();
        isGameStarted = true;
        GameManager.Instance.StartGame();
    }
    /// <summary>
    /// Adds the length of the session up to its last unpaused frame to the stored total, so a pause
    /// it ends in is not counted. The guard stops the same session from being counted twice when
    /// this is called again from SavePlayersGameData.
    /// </summary>
    public void StopGameTime()
    {
        if (isGameStarted)
        {
            isGameStarted = false;
            _paused = false;
            AvarageGameTime += _currentTime - gameStarted;
            GameManager.Instance.StopGame();
        }
    }
    /// <summary>
    /// On resume, moves gameStarted later by the gap since the last unpaused frame. Example: a
    /// session starts at t = 0, is paused at t = 30 and resumed at t = 50. gameStarted becomes t =
    /// 20, so at t = 60 the elapsed time reads 40 s.
    /// </summary>
    public void Pause(bool paused)
    {
        _paused = paused;
        if (!_paused)
        {
            gameStarted += System.DateTime.Now - _currentTime;
        }
    }
    /// <summary>
    /// When no in-game pause is active, returning to the app moves gameStarted past the time spent
    /// in the background, the same way Pause does, and nothing is saved. Only while an in-game
    /// pause is active does it save: the achievement, weapon and profile files in scene 0, and the
    /// game-data file in any other scene.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!_paused)
        {
            // Update does not run while the app is suspended, so _currentTime still holds the last
            // frame before suspension.
            if (isGameStarted && !pause)
            {
                gameStarted += System.DateTime.Now - _currentTime;
            }
            return;
        }
        if (Application.loadedLevel == 0)
        {
            SavePlayersAchieveData();
            SavePlayersWeaponData();
            SavePlayersProfileData();
        }
        else
        {
            SavePlayersGameData();
        }
    }
    /// <summary>
    /// Maps scene indices 1 and 4 to level names. Every other index, 0 included, becomes
    /// "Tutorial".
    /// </summary>
    private void OnLevelWasLoaded(int index) 
    {
        switch (index)
        {
            case 1:
                CurrentLevelNameByIndex = "NEVADA";
                break;
            case 4:
                CurrentLevelNameByIndex = "NEW YORK";
                break;
            default:
                CurrentLevelNameByIndex = "Tutorial";
                break;
        }
    }


    public bool _isAdrenaline;
    private static Action ui;

    /// <summary>
    /// The _isAdrenaline flag keeps the screen from being turned on more than once until the next
    /// game starts (GameManager.StartGame sets the flag back to false).
    /// </summary>
    public void AdrenalineShowScreen()
    {
        if (!_isAdrenaline)
        {
            _isAdrenaline = true;
            UIGameResources.Instance.AdrenalineScreen.SetActive(true);
        }
    }
    /// <summary>
    /// Filled from playerAchieveData.txt during loading. Its AchivmentsNew dictionary is handed to
    /// AchieveManager along with Achivments.
    /// </summary>
    public PlayerAchieveData _achieveData = new PlayerAchieveData();
    /// <summary>
    /// Steps 0 to 3 each read one file: profile, weapon, game, then achievement. Any higher step
    /// finishes loading: it refreshes the "PlayerStats" object's components, sets _dataIsLoaded so
    /// Update switches to accuracy tracking and saves are enabled, resets the step counter and
    /// tells GameManager the data is ready.
    /// </summary>
    private void LoadPlayersData(int step)
    {

        if (step == 0)
        {
            GetPlayersProfileData();
        }
        else if (step == 1)
        {
            GetPlayersWeaponData();
        }
        else if (step == 2)
        {
            GetPlayersGameData();
        }
        else if (step == 3)
        {
            GetPlayersAchieveData();
        }
        else
        {
            SavePlayersProfileData();
            SavePlayersWeaponData();
            SavePlayersGameData();
            SavePlayersAchieveData();
            GameObject.Find("PlayerStats").GetComponent<PlayerStatsBehaviour>().GetAllComponents();
            _dataIsLoaded = true;
            _numData = 0;
            GameManager.Instance.getData = true;
        }
    }
    /// <summary>
    /// A non-empty file has its lines joined without separators and deserialized with Json.NET,
    /// replacing _gameData completely. A missing or empty file is created empty and the in-memory
    /// defaults stay. The three other Get methods follow the same pattern for their own file and
    /// object.
    /// </summary>
    public void GetPlayersGameData()
    {
        if (File.Exists(Application.persistentDataPath + "/playerGameData.txt"))
        {
            string[] lines =
                System.IO.File.ReadAllLines(Application.persistentDataPath + "/playerGameData.txt");

            allText = string.Empty;
            if (lines.Length > 0)
            {
                foreach (var item in lines)
                {
                    allText += item;
                }
                _gameData =
                    JsonConvert.DeserializeObject<PlayerGameData>(allText);
            }
            else
            {
                using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerGameData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
            }
        }
        else
        {
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerGameData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
        }
    }
    public void GetPlayersWeaponData()
    {
        if (File.Exists(Application.persistentDataPath + "/playerWeaponData.txt"))
        {
            string[] lines =
                System.IO.File.ReadAllLines(Application.persistentDataPath + "/playerWeaponData.txt");

            allText = string.Empty;
            if (lines.Length > 0)
            {
                foreach (var item in lines)
                {
                    allText += item;
                }
                _weaponData =
                    JsonConvert.DeserializeObject<PlayerWeaponData>(allText);
            }
            else
            {
                using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerWeaponData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
            }
        }
        else
        {
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerWeaponData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
        }
    }
    public void GetPlayersProfileData()
    {
        if (File.Exists(Application.persistentDataPath + "/playerProfileData.txt"))
        {
            string[] lines =
                System.IO.File.ReadAllLines(Application.persistentDataPath + "/playerProfileData.txt");

            allText = string.Empty;
            if (lines.Length > 0)
            {
                foreach (var item in lines)
                {
                    allText += item;
                }
                _profileData =
                    JsonConvert.DeserializeObject<PlayerProfileData>(allText);
            }
            else
            {
                using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerProfileData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
            }
        }
        else
        {
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerProfileData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
        }
    }
    /// <summary>
    /// Passed to AchieveManager when achievements load and replaced with AchieveManager's
    /// dictionary before each achievement save. The achievement file itself is written from
    /// _achieveData.
    /// </summary>
    public Dictionary<AchieveManager.AchieveCategory, List<Achievement>> Achivments = new Dictionary<AchieveManager.AchieveCategory, List<Achievement>>();
    public void GetPlayersAchieveData()
    {

        if (File.Exists(Application.persistentDataPath + "/playerAchieveData.txt"))
        {
            string[] lines =
                System.IO.File.ReadAllLines(Application.persistentDataPath + "/playerAchieveData.txt");

            allText = string.Empty;
            if (lines.Length > 0)
            {
                foreach (var item in lines)
                {
                    allText += item;
                }
                _achieveData =
                    JsonConvert.DeserializeObject<PlayerAchieveData>(allText);
            }
            else
            {
                using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerAchieveData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
            }
        }
        else
        {
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/playerAchieveData.txt", FileMode.OpenOrCreate, FileAccess.ReadWrite)) { };
        }
        // Runs whether or not a file was read, so AchieveManager is always given the current
        // Achivments and AchivmentsNew objects.
        GameManager.Instance.AchieveManager.SetAchievments(Achivments, _achieveData.AchivmentsNew);
    }
    public void SavePlayersGameData()
    {
        if (_dataIsLoaded)
        {
            // Outside the Game UI state, a running session is closed first so that its time is in
            // the total being written. StopGameTime's own guard keeps it from being added twice.
            if (UIStateManager.Instance.CurrentState != UIStateManager.UIState.Game)
            {
                StopGameTime();
            }
            string json = JsonConvert.SerializeObject(_gameData, Formatting.None);

            // FileMode.Create truncates an existing file, so each save replaces the whole file
            // with one line of JSON.
            FileStream FS = new FileStream(Application.persistentDataPath + "/playerGameData.txt", FileMode.Create);
            byte[] gameData = Encoding.UTF8.GetBytes(json);
            FS.Write(gameData, 0, gameData.Length);
            FS.Close();
        }
    }
    public void SavePlayersWeaponData()
    {
        if (_dataIsLoaded)
        {
            string json = JsonConvert.SerializeObject(_weaponData, Formatting.None);

            FileStream FS = new FileStream(Application.persistentDataPath + "/playerWeaponData.txt", FileMode.Create);
            byte[] weaponData = Encoding.UTF8.GetBytes(json);
            FS.Write(weaponData, 0, weaponData.Length);
            FS.Close();
        }
    }
    public void SavePlayersProfileData()
    {
        if (_dataIsLoaded)
        {
            string json = JsonConvert.SerializeObject(_profileData, Formatting.None);

            using (FileStream FS = new FileStream(Application.persistentDataPath + "/playerProfileData.txt", FileMode.Create))
            {
                byte[] profileData = Encoding.UTF8.GetBytes(json);
                FS.Write(profileData, 0, profileData.Length);
            }
        }
    }
    public void SavePlayersAchieveData()
    {
        if (_dataIsLoaded)
        {
            // The field is refreshed from AchieveManager, but what gets serialized is
            // _achieveData.
            Achivments = GameManager.Instance.AchieveManager.Achivments;
            string json = JsonConvert.SerializeObject(_achieveData, Formatting.None);
            FileStream FS = new FileStream(Application.persistentDataPath + "/playerAchieveData.txt", FileMode.Create);
            byte[] achieveData = Encoding.UTF8.GetBytes(json);
            FS.Write(achieveData, 0, achieveData.Length);
            FS.Close();
        }
    }
    /// <summary>
    /// Deletes the save files and puts the data in memory back to the defaults of a new start (the
    /// pop-ups and weapon records seeded again), so that later saves and the next load start from
    /// them. The achievement file is not among them, so achievements stay.
    /// </summary>
    public void ResetPlayersData()
    {
        File.Delete(Application.persistentDataPath + "/playerGameData.txt");
        File.Delete(Application.persistentDataPath + "/playerMainData.txt");
        File.Delete(Application.persistentDataPath + "/playerWeaponData.txt");
        File.Delete(Application.persistentDataPath + "/playerProfileData.txt");
        _gameData = new PlayerGameData();
        _weaponData = new PlayerWeaponData();
        _profileData = new PlayerProfileData();
        SetPopUp();
        // These two calls let other components pick up the new data objects just created here.
        WeaponConfig.Instance.AddWeaponDataManager();
        PlayerStatsBehaviour.Instance.GetAllComponents();
    }
    /// <summary>
    /// Writes all four files on quit. Before loading has finished, each call does nothing.
    /// </summary>
    private void OnApplicationQuit()
    {
        SavePlayersProfileData();
        SavePlayersWeaponData();
        SavePlayersGameData();
        SavePlayersAchieveData();
    }
    //Structures-----------------
    public class PlayerGameData
    {
        /// <summary>
        /// Json.NET runs this constructor before filling in values from the file, so a member the
        /// file lacks keeps these defaults, such as Energy 60.
        /// </summary>
        public PlayerGameData()
        {
            Money = 0;
            Energy = 60;
        }
        [JsonProperty]
        public int LevelProgress { get; set; }

        [JsonProperty]
        public bool AdrenalineShot { get; set; }
        [JsonProperty]
        public int CounterOfPlayedGameToAdrenaline { get; set; }
        [JsonProperty]
        public int CounterOfPlayedGame { get; set; }
        [JsonProperty]
        public int Energy { get; set; }
        [JsonProperty]
        public int Money { get; set; }
        [JsonProperty]
        public int RoundsFired { get; set; }
        [JsonProperty]
        public int AllFired { get; set; }
        [JsonProperty]
        public int RoundsHit { get; set; }
        [JsonProperty]
        public TimeSpan AvarageGameTime { get; set; }
        [JsonProperty]
        public int Kills { get; set; }
        [JsonProperty]
        public int recordTimer { get; set; }
        [JsonProperty]
        public int timerNumberCapacity { get; set; }
        [JsonProperty]
        public int beaconsActiveted { get; set; }
        [JsonProperty]
        public int boxesActiveted { get; set; }
        [JsonProperty]
        public int killsRecord { get; set; }
        [JsonProperty]
        public int wholeGameKill { get; set; }
        [JsonProperty]
        public int railGunKills { get; set; }
        [JsonProperty]
        public int sodaKills { get; set; }
        [JsonProperty]
        public int ak47kills { get; set; }
        [JsonProperty]
        public int fishingPoleKills { get; set; }
        [JsonProperty]
        public int flameThrower { get; set; }
        [JsonProperty]
        public int pockerChip { get; set; }
        [JsonProperty]
        public int rocket { get; set; }
        [JsonProperty]
        public int ZeusUse { get; set; }
        [JsonProperty]
        public int SmushballUse { get; set; }
        [JsonProperty]
        public int BulletTimeUse { get; set; }
        [JsonProperty]
        public int AllPUUse { get; set; }
        [JsonProperty]
        public float accuracyWholeGame { get; set; }
        [JsonProperty]
        public int headshotRecord { get; set; }
        [JsonProperty]
        public int headshot { get; set; }
        [JsonProperty]
        public int doublekillRecord { get; set; }
        [JsonProperty]
        public int killsIn3Secs { get; set; }
        [JsonProperty]
        public int killsIn5Secs { get; set; }
        [JsonProperty]
        public int killsIn10Secs { get; set; }
        [JsonProperty]
        public int killsIn50Secs { get; set; }
        [JsonProperty]
        public float timeWithoutKilling { get; set; }
        [JsonProperty]
        public float timeWithoutBActivating { get; set; }
        [JsonProperty]
        public bool firstGamePlayed { get; set; }
        [JsonProperty]
        public bool GetCong { get; set; }
        [JsonProperty]
        public int UseZeusCommon { get; set; }
        [JsonProperty]
        public int UseSmushballCommon { get; set; }
        [JsonProperty]
        public int UseBulletTimeCommon { get; set; }
        [JsonProperty]
        public int ActivateBeaconsCommon { get; set; }
        [JsonProperty]
        public int CommonKills { get; set; }
        [JsonProperty]
        public int FiredInGameRec { get; set; }
        /// <summary>
        /// Public fields without JsonProperty are still written and read, because Json.NET includes
        /// public fields by default.
        /// </summary>
        public List<bool> firstPlayed = new List<bool>();
        public List<PopUp> popUp = new List<PopUp>();
        [JsonProperty]
        public int FiredSpecial { get; set; }
        [JsonProperty]
        public int TrippleKills { get; set; }
        [JsonProperty]
        public int DestroyedBarrels { get; set; }
        public Dictionary<int, int> LevelsTime = new Dictionary<int, int>();
    }
    /// <summary>
    /// Holds achievement progress as lists of integers keyed by integer, which
    /// GetPlayersAchieveData passes to AchieveManager.
    /// </summary>
    public class PlayerAchieveData
    {
        public PlayerAchieveData()
        {

        }
        public Dictionary<int, List<int>> AchivmentsNew = new Dictionary<int, List<int>>();
    }
    public class PlayerProfileData
    {
        /// <summary>
        /// These values apply to a new player and to any member missing from a loaded profile file.
        /// </summary>
        public PlayerProfileData()
        {
            playerName = "NICKNAME112";
            Sencitivity = 0.49f;
            Gold = 0;
        }
        [JsonProperty]
        public string playerName { get; set; }
        [JsonProperty]
        public bool StartSound { get; set; }
        [JsonProperty]
        public bool FirstStartGame { get; set; }

        [JsonProperty]
        public float Sencitivity { get; set; }
        [JsonProperty]
        public int Gold { get; set; }
        [JsonProperty]
        public float Luck { get; set; }
        [JsonProperty]
        public float Stamina { get; set; }
        [JsonProperty]
        public float Recoil { get; set; }
        [JsonProperty]
        public float FireSpeed { get; set; }
        [JsonProperty]
        public float Accuracy { get; set; }
        [JsonProperty]
        public int MenuNum { get; set; }
        [JsonProperty]
        public string lastTimer { get; set; }
        [JsonProperty]
        public System.DateTime LastDailyBonus { get; set; }
        [JsonProperty]
        public System.DateTime LastEnergyBonus { get; set; }
        /// <summary>
        /// The per-weapon kill tally behind FavoriteWeaponName, saved with the profile.
        /// </summary>
        public Dictionary<string, int> FavoriteWeaponsDict = new Dictionary<string, int>();
    }
    public class PlayerWeaponData
    {
        /// <summary>
        /// Defaults a new player to a named starting primary weapon and an empty secondary name.
        /// </summary>
        public PlayerWeaponData()
        {
            Primary = "ARX 160";
            Secondary = string.Empty;
        }
        [JsonProperty]
        public int NASTY_BADGER { get; set; }
        [JsonProperty]
        public int LIBERATOR { get; set; }
        [JsonProperty]
        public int TZAR { get; set; }
        [JsonProperty]
        public int WILD_BOAR { get; set; }
        [JsonProperty]
        public int GOLDEN_RUSSIAN { get; set; }
        [JsonProperty]
        public int DESTRUCTOR { get; set; }
        [JsonProperty]
        public int SHARK { get; set; }
        [JsonProperty]
        public int BEAST { get; set; }
        [JsonProperty]
        public int KING { get; set; }
        [JsonProperty]
        public int FullyDIRTYDIANA { get; set; }
        [JsonProperty]
        public int FullyNASTY_BADGER { get; set; }
        [JsonProperty]
        public int FullyLIBERATOR { get; set; }
        [JsonProperty]
        public int FullyTZAR { get; set; }
        [JsonProperty]
        public int FullyWILD_BOAR { get; set; }
        [JsonProperty]
        public int FullyGOLDEN_RUSSIAN { get; set; }
        [JsonProperty]
        public int FullyDESTRUCTOR { get; set; }
        [JsonProperty]
        public int FullySHARK { get; set; }
        [JsonProperty]
        public int FullyBEAST { get; set; }
        [JsonProperty]
        public int FullyKING { get; set; }
        [JsonProperty]
        public int weaponCount { get; set; }
        [JsonProperty]
        public int numPrimaryWeapon { get; set; }
        [JsonProperty]
        public int numSecondaryWeapon { get; set; }
        [JsonProperty]
        public string Primary { get; set; }
        [JsonProperty]
        public string Secondary { get; set; }
        [JsonProperty]
        public bool IsSeeFreeAmmoInfo { get; set; }
        /// <summary>
        /// Each entry's list is read at index 11 by UnlockedWeaponsCount.
        /// </summary>
        public Dictionary<int, List<int>> WeaponsShopStats = new Dictionary<int, List<int>>();
    }
}
