/*
 * Holds the game's achievement definitions grouped by category. It restores each step's
 * lootReceived flag from a saved per-category list of ints, or fills that list from the current
 * flags, and it polls the active achievements on a timer. SetAchievments must run first: it fills
 * Achivments, syncs the flags and copies every category into currentAchievments. After that the
 * owner calls Update each frame, and every half second CheckAchievements asks each achievement to
 * check itself, then moves finished ones from currentAchievments to UnlockedList. The class is not
 * a MonoBehaviour, so Update runs only when its owner calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchieveManager
{
    /// <summary>
    /// Category keys. The flag sync in SetAchievments casts loop indices 0..Count-1 to this enum
    /// and uses the same int as the saved-map key, so values must stay contiguous from 0 and every
    /// value needs an entry in Achivments.
    /// </summary>
    public enum AchieveCategory
    {
        SPECIAL_WEAPONS=0,//count SPECIAL_WEAPONS 
        BONUS_CRATES = 1, //count BONUS_CRATES 
        BEACONS = 2, //count BEACONS 
        HOW_I_KILLED_ZOMBIES = 3, //count HOW_I_KILLED_ZOMBIES 
        GAME_TIME = 4, //count GAME_TIME 
        WEAPONS=5, //count WEAPONS 
    }

    /// <summary>
    /// Definitions by category, null until SetAchievments assigns it. Within each list, the order
    /// of achievements and of their steps fixes where each step's flag sits in the saved int list,
    /// so inserting or reordering entries shifts every later flag of that category.
    /// </summary>
    public Dictionary<AchieveCategory, List<Achievement>> Achivments;

    /// <summary>
    /// Comparison mode handed to each AchieveProperty; every definition built in SetAchievments
    /// uses GRATHER.
    /// </summary>
    public enum ActivateType
    {
        GRATHER,
        LESS,
        EQUALS
    }
    /// <summary>
    /// Statistic that an AchieveProperty is bound to; SetAchievments pairs each default achievement
    /// with one of these values.
    /// </summary>
    public enum StatisticsProperties
    {
        UnlockedWeapons,
        SecondsWithoutKilling,
        SecondsWithoutBeaconActivating,
        DontActivateBeacons,
        ActivateBeaconsCommon,
        TotalBullets,
        SecondsInGameCount,
        BeaconsInOneGame,
        PockerChipKills,
        FishingPoleKills,
        SodaCanKills,
        FlameThrowerKills,
        RocketKills,
        RailGunKills,
        WholeGameKill,

        UseZeus,
        UseZeusCommon,
        UseSmushball,
        UseSmushballCommon,
        UseBuletTime,
        UseBuletTimeCommon,
        UseAllPowerUps,
        Kills3InOneGame,
        Kills5InOneGame,
        Kills10InOneGame,
        Kills50InOneGame,
        HeadshotsInOneGame,
        TriplekillsInOneGame,
        CommonKills,
        AccuracyInRounds,
        TotalHoursInTheGame,
        FireBulletsInGame,

        NastyBadger,
        Liberator,
        Tzar,
        Shark,
        WildBoar,
        GoldenRussian,
        Destructor,
        Beast,
        King,
        FullyDirtyDiana,
        FullyNastyBadger,
        FullyLiberator,
        FullyTzar,
        FullyShark,
        FullyWildBoar,
        FullyGoldenRussian,
        FullyDestructor,
        FullyBeast,
        FullyKing,
    }

    /// <summary>
    /// Achievements that CheckAchievements found complete. Entries are only appended here and never
    /// cleared in this class, so the list keeps growing across checks.
    /// </summary>
    public System.Collections.Generic.List<Achievement> UnlockedList = new System.Collections.Generic.List<Achievement>();
    /// <summary>
    /// Achievements still being checked; SetAchievments appends every category's list in a fixed
    /// order and CheckAchievements removes finished ones.
    /// </summary>
    public List<Achievement> currentAchievments = new List<Achievement>();
    /// <summary>
    /// Seconds accumulated since the last check, compared against _updateDelay in Update.
    /// </summary>
    float _currentTime = 0f;
    float _updateDelay = 0.5f;
    
    private void CheckLevelUp()
    {
    }

    #region Checking
    public void Update()
    {
        // Time.deltaTime is scaled by Time.timeScale, so checks pause while time is frozen. The
        // timer resets to 0 instead of subtracting the delay, so overshoot is dropped: with 0.2 s
        // frames the total reads 0.2, 0.4, 0.6, the check runs at 0.6 and counting restarts from
        // 0, giving one check every three frames.
        _currentTime += Time.deltaTime;
        if (_currentTime>_updateDelay)
        {
            CheckAchievements();
            _currentTime = 0;
        }
    }
    bool startCheck = false;
    /// <summary>
    /// _achieve and _count are fields reused as loop state by CheckAchievements rather than locals,
    /// and both of its loops share _count.
    /// </summary>
    Achievement _achieve;
    int _count;
    /// <summary>
    /// Checks every active achievement once. Those whose current step ProfileController already
    /// reports complete are skipped, the rest run CheckAchieve, and any that then report
    /// AchievmentComplete are queued in UnlockedList. Removal happens in a second pass because
    /// removing inside the index loop would shift the list and skip the achievement after each
    /// removed one.
    /// </summary>
    public void CheckAchievements()
    {
        for (_count = 0; _count < currentAchievments.Count; _count++)
        {
            _achieve = currentAchievments[_count];
            // The lookup uses the id of the step at Property.Step, so the skip test follows the
            // achievement's current step, not its first one; Step must be a valid index into
            // Steps.
            if(ProfileController.Instance.IsAchievementComplete(_achieve.Property.Steps[_achieve.Property.Step].AchievementId))
            {
                continue;
            }
            // A true result alone does not move the achievement: it is queued only when
            // AchievmentComplete is also set, otherwise it stays in currentAchievments and is
            // checked again on the next pass.
            if (currentAchievments[_count].CheckAchieve())
            {
                if (currentAchievments[_count].AchievmentComplete)
                {
                    UnlockedList.Add(currentAchievments[_count]);
                }
            }
        }
        // The Contains test limits Remove to entries still present; achievements queued in earlier
        // passes are already gone from currentAchievments.
        for (_count = 0; _count < UnlockedList.Count; _count++)
        {
            if (currentAchievments.Contains(UnlockedList[_count]))
                currentAchievments.Remove(UnlockedList[_count]);
        }
    }
    #endregion

    /// <summary>
    /// Installs the definitions and syncs the loot flags. An empty achievments dictionary triggers
    /// the built-in defaults, which go into a new dictionary, so the caller's dictionary stays
    /// empty. achievmentsNew is the flag map keyed by category int: when it is empty this method
    /// fills it in place from the current flags so the caller can store it, and when it has entries
    /// the flags are read back instead. Achievements are appended to currentAchievments, not
    /// replaced.
    /// </summary>
    public void SetAchievments(Dictionary<AchieveManager.AchieveCategory, List<Achievement>> achievments, Dictionary<int, List<int>> achievmentsNew)
    {
        Achivments = achievments;
        if (Achivments.Count == 0)
        {
            Achivments = new Dictionary<AchieveCategory, List<Achievement>>();
            // With these defaults WEAPONS holds 29 steps: 7 bullet tiers, 9 single-step unlocks,
            // 10 single-step full upgrades and 3 in-game bullet tiers. Its saved list therefore
            // needs 29 ints.
            Achivments.Add(AchieveManager.AchieveCategory.WEAPONS, new List<Achievement>() {
                new Achievement("FIRE {0}", "Fired {0} bullets", new AchieveProperty(StatisticsProperties.TotalBullets, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(100, 100, 0,"100", "achievement_id"), new AchieveStep(1000, 250, 0,"1000", "achievement_id"), new AchieveStep(5000, 0, 5,"5000", "achievement_id"),
                new AchieveStep(15000, 0, 10,"15000", "achievement_id"), new AchieveStep(40000, 0, 20,"40000", "achievement_id"), new AchieveStep(100000, 0, 50,"100000", "achievement_id"),
                new AchieveStep(500000, 0, 400,"500000", "achievement_id") }), 0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.NastyBadger, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 500, 5, "2ND", "5BK-MS", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.Liberator, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 1000, 7,"3RD", "PHANTOM R5", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.Tzar, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 1500, 10,"4TH", "VITALY SVD", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.WildBoar, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 2000, 12,"5TH", "WILD BOAR", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.Beast, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 2500, 15,"6TH", "BEAST", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.Destructor, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 4000, 18,"7TH", "MFR-21", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.Shark, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 7000, 20,"8TH", "KRS TOR", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.GoldenRussian, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 10000, 25,"9TH", "RX 47", "achievement_id") }),0),
                new Achievement("UNLOCK {0}", "Unlock {0}", new AchieveProperty(StatisticsProperties.King, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 25000, 30,"10TH", "GXR-160", "achievement_id") }),0),

                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyDirtyDiana, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 1500, 0,"1ST", "BLADE 92", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyNastyBadger, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 2200, 0,"2ND", "5BK-MS", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyLiberator, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 3000, 0,"3RD", "PHANTOM R5", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyTzar, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 4000, 0,"4TH", "VITALY SVD", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyWildBoar, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 8500, 0,"5TH", "WILD BOAR", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyBeast, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 10000, 0,"6TH", "BEAST", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyDestructor, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 12000, 0,"7TH", "MFR-21", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyShark, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 16000, 0,"8TH", "KRS TOR", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyGoldenRussian, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 18000, 0,"9TH", "RX 47", "achievement_id") }),0),
                new Achievement("FULLY UPGRADE {0}", "Fully upgrade {0}", new AchieveProperty(StatisticsProperties.FullyKing, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(1, 25000, 0,"10TH", "GXR-160", "achievement_id") }),0),

                new Achievement("FIRE {0} IN 1", "Fire {0} bullets in one game", new AchieveProperty(StatisticsProperties.FireBulletsInGame, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(400, 750, 0,"400", "achievement_id"), new AchieveStep(600, 2500, 0,"600", "achievement_id"), new AchieveStep(800, 5000, 0,"800", "achievement_id") }),0),
            });
            // Several GAME_TIME steps read their id from
            // ProfileController.Instance.achievementsIds, so ProfileController.Instance and those
            // ids must be ready before the defaults are built. The category has 9 steps.
            // Categories are added in a different order from their enum values, which does not
            // matter because the sync loops look them up by enum value.
            Achivments.Add(AchieveManager.AchieveCategory.GAME_TIME, new List<Achievement>() {
                new Achievement("{0} SECONDS", "Last for {0} seconds in the game", new AchieveProperty(StatisticsProperties.SecondsInGameCount, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(60, 200,0,"60", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_60_seconds_android]),
                new AchieveStep(90, 450,0,"90", "achievement_id"),new AchieveStep(180, 1500,0,"180", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_120_seconds_android]),
                new AchieveStep(240, 5000,0,"240", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_240_seconds_android]),
                new AchieveStep(300, 25000,0,"300", "achievement_id") }), 0),
                new Achievement("{0} HOURS", "Keep Dan alive more than {0} hours", new AchieveProperty(StatisticsProperties.TotalHoursInTheGame, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(10, 5000, 50,"10", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_10_hours_android]),
                new AchieveStep(20, 10000, 100,"20", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_20_hours_android]),
                new AchieveStep(50, 50000, 200,"50", ProfileController.Instance.achievementsIds[ProfileController.GameCenterIDs.achievement_50_hours_android]),
                new AchieveStep(100, 100000, 500,"100", "achievement_id") }), 0),
            });
            // BEACONS has 9 default steps: 5 for beacons in one game and 4 for total beacons.
            Achivments.Add(AchieveManager.AchieveCategory.BEACONS, new List<Achievement>() {
                new Achievement("ACTIVATE {0} IN 1", "Activate {0} beacons in 1 game", new AchieveProperty(StatisticsProperties.BeaconsInOneGame, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(6, 300,0,"6", "achievement_id"), new AchieveStep(9, 800,0,"9", "achievement_id"),
                new AchieveStep(12, 1200,0,"12", "achievement_id"), new AchieveStep(15, 3000,0,"15", "achievement_id"), new AchieveStep(20, 20000,20,"20", "achievement_id") }), 0),
                new Achievement("ACTIVATE {0}","Activate {0} beacons", new AchieveProperty(StatisticsProperties.ActivateBeaconsCommon, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(100, 500,0,"100", "achievement_id"),new AchieveStep(250,2500,0,"250", "achievement_id"),new AchieveStep(500, 5000,0,"500", "achievement_id"), new AchieveStep(1000, 15000,0,"1000", "achievement_id") }), 0),
            });
            // These SPECIAL_WEAPONS steps use the overload with three numbers and an id and no
            // label string. Each of the six achievements has two steps, giving 12 flags.
            Achivments.Add(AchieveManager.AchieveCategory.SPECIAL_WEAPONS, new List<Achievement>() {
                new Achievement("POKER CHIP GUN", "Took pot from {0} zombies ", new AchieveProperty(StatisticsProperties.PockerChipKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(250, 10000, 10, "achievement_id") }), 0),
                new Achievement("FISHING POLE", "Hooked {0} zombies", new AchieveProperty(StatisticsProperties.FishingPoleKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(250, 10000, 10, "achievement_id") }), 0),
                new Achievement("HOLY WATER LAUNCHER", "Purificated {0} zombies", new AchieveProperty(StatisticsProperties.SodaCanKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(250, 10000, 10, "achievement_id") }), 0),
                new Achievement("FLAME THROWER", "Burned {0} zombies ", new AchieveProperty(StatisticsProperties.FlameThrowerKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(250, 10000, 10, "achievement_id") }), 0),
                new Achievement("ROCKET LAUNCHER", "Blow up {0} zombies", new AchieveProperty(StatisticsProperties.RocketKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(100, 10000, 10, "achievement_id") }), 0),
                new Achievement("RAILGUN", "Pulverized {0} zombies", new AchieveProperty(StatisticsProperties.RailGunKills, ActivateType.GRATHER,
                new AchieveStep[] {new AchieveStep(50, 2000, 0, "achievement_id"), new AchieveStep(100, 10000, 10, "achievement_id") }), 0),
            });
            // Each bonus has two achievements: the first passes an extra text string after the
            // label in its steps, and the second uses the label-only form. With the final
            // single-step achievement the category has 13 flags.
            Achivments.Add(AchieveManager.AchieveCategory.BONUS_CRATES, new List<Achievement>() {
                new Achievement("USE ZEUS {0}X", "{0}",new AchieveProperty(StatisticsProperties.UseZeus, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(1, 300, 0, "1", "Use Zeus once in one game","achievement_id"), new AchieveStep(3, 2500, 0, "3", "Use Zeus 3 times in one game", "achievement_id") }), 0),
                new Achievement("USE ZEUS {0}X", "Use Zeus {0} times", new AchieveProperty(StatisticsProperties.UseZeusCommon, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(10, 500, 0, "10", "achievement_id"), new AchieveStep(100, 10000, 0, "100", "achievement_id") }), 0),
                new Achievement("USE SMUSHBALL {0}X", "Use Smushball once in one game", new AchieveProperty(StatisticsProperties.UseSmushball, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(1, 300, 0, "1","Use Smushball once in one game", "achievement_id"), new AchieveStep(3, 2500, 0, "3", "Use Smushball 3 times in one game", "achievement_id") }), 0),
                new Achievement("USE SMUSHBALL {0}X", "Use Smushball {0} times", new AchieveProperty(StatisticsProperties.UseSmushballCommon, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(10, 500, 0, "10","achievement_id"), new AchieveStep(100, 10000, 0, "100", "achievement_id") }), 0),
                new Achievement("USE BULLET TIME {0}X", "Use bullet time once in one game", new AchieveProperty(StatisticsProperties.UseBuletTime, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(1, 300, 0, "1","Use bullet time once in one game", "achievement_id"), new AchieveStep(3, 2500, 0, "3", "Use bullet time 3 times in one game", "achievement_id") }), 0),
                new Achievement("USE BULLET TIME {0}X", "Use bullet time {0} times", new AchieveProperty(StatisticsProperties.UseBuletTimeCommon, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(10, 500, 0, "10","achievement_id"), new AchieveStep(100, 10000, 0, "100", "achievement_id") }), 0),
                new Achievement("USE ALL 3 BONUSES", "Use bullet time, Zeus and Smushball in one game", new AchieveProperty(StatisticsProperties.UseAllPowerUps, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(1, 2500, 0, "achievement_id") }), 0),
            });
            // HOW_I_KILLED_ZOMBIES mixes the four-number step overload with the labelled form.
            // With these defaults it holds 1+1+1+2+4+8+2+4 = 23 flags.
            Achivments.Add(AchieveManager.AchieveCategory.HOW_I_KILLED_ZOMBIES, new List<Achievement>() {
                new Achievement("KILLS BY TIME","Achieve {0} kills in {1} seconds", new AchieveProperty(StatisticsProperties.Kills3InOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(3, 300, 0, 2,"achievement_id")}), 0),
                new Achievement("KILLS BY TIME", "Achieve {0} kills in {1} seconds", new AchieveProperty(StatisticsProperties.Kills5InOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(5, 800, 0, 3, "achievement_id") }), 0),
                new Achievement("KILLS BY TIME", "Achieve {0} kills in {1} seconds", new AchieveProperty(StatisticsProperties.Kills10InOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(10, 1000, 0, 7, "achievement_id") }), 0),
                new Achievement("KILLS BY TIME", "Achieve {0} kills in {1} seconds", new AchieveProperty(StatisticsProperties.Kills50InOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(30, 500, 0, 60, "achievement_id"),new AchieveStep(50, 3500, 0, 60, "achievement_id")  }), 0),

                new Achievement("{0} HEADSHOTS", "Achieve {0} headshots in one game", new AchieveProperty(StatisticsProperties.HeadshotsInOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(5, 250, 0,"5","achievement_id"), new AchieveStep(15, 500, 0,"15", "achievement_id"),
                    new AchieveStep(30, 1250, 0,"30", "achievement_id"),new AchieveStep(60, 5000, 0,"60","achievement_id") }), 0),
                new Achievement("KILLS {0}", "Kill {0} zombies in the whole game", new AchieveProperty(StatisticsProperties.CommonKills, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(100, 100, 0,"100", "achievement_id"), new AchieveStep(500, 800, 0,"500", "achievement_id"),
                    new AchieveStep(1000, 1500, 0,"1000", "achievement_id"),new AchieveStep(2500, 2500, 5,"2500", "achievement_id"),new AchieveStep(7500, 10000, 10,"7500", "achievement_id"),new AchieveStep(15000, 20000, 15,"15000", "achievement_id"),new AchieveStep(50000, 50000, 30,"50000", "achievement_id"),new AchieveStep(100000, 100000, 100,"100000", "achievement_id") }), 0),
                new Achievement("{0} TRIPLE KILLS IN 1", "Achieve {0} triple kills in one game", new AchieveProperty(StatisticsProperties.TriplekillsInOneGame, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(2, 400, 0,"2","achievement_id"), new AchieveStep(4, 800, 0,"4", "achievement_id") }), 0),
                new Achievement("{0}% ACCURACY ", "Achieve at least {0}% accuracy in one game",new AchieveProperty(StatisticsProperties.AccuracyInRounds, ActivateType.GRATHER,
                new AchieveStep[] { new AchieveStep(50, 300, 0,"50", "achievement_id"), new AchieveStep(75, 1000, 0,"75", "achievement_id"),new AchieveStep(95, 3000, 5,"95","achievement_id"),new AchieveStep(99, 5000, 20,"99", "achievement_id"),}),0),
            });
        }

        // Calculating Achievement Instances from data
        if (achievmentsNew.Count > 0)
        {
            // A non-empty map means saved flags exist: each category's steps are walked in
            // definition order and take flag number flagIndex from that category's list. Example:
            // with the first achievement having 7 steps, the second achievement's single step
            // reads index 7.
            int flagIndex = 0;
            // Categories are visited by enum value 0..Count-1, and a category missing from
            // Achivments makes the indexer throw KeyNotFoundException.
            for (int i = 0; i < GameManager.Instance.AchieveManager.Achivments.Count; i++)
            {
                // Each category's saved list is indexed from 0, so the counter restarts for every
                // category.
                flagIndex = 0;
                AchieveManager.AchieveCategory category = (AchieveManager.AchieveCategory)i;
                for (int j = 0; j < GameManager.Instance.AchieveManager.Achivments[category].Count; j++)
                {
                    for (int k = 0; k < GameManager.Instance.AchieveManager.Achivments[category][j].Property.Steps.Length; k++)
                    {
                        // Flags are read from
                        // PlayerDataManager.Instance._achieveData.AchivmentsNew, with the list for
                        // category i. Convert.ToBoolean maps 0 to false and any other int to true.
                        // A saved list shorter than the category's step count throws
                        // ArgumentOutOfRangeException.
                        GameManager.Instance.AchieveManager.Achivments[category][j].Property.Steps[k].lootReceived = System.Convert.ToBoolean(PlayerDataManager.Instance._achieveData.AchivmentsNew[i][flagIndex]);
                        flagIndex++;
                    }
                }
            }
        }
        else
        {
            // With no saved flags, the parameter is filled in place with one int per step. It uses
            // the same category, then achievement, then step order as the read branch, so a later
            // load lines up.
            for (int i = 0; i < GameManager.Instance.AchieveManager.Achivments.Count; i++)
            {
                AchieveManager.AchieveCategory category = (AchieveManager.AchieveCategory)i;
                for (int j = 0; j < GameManager.Instance.AchieveManager.Achivments[category].Count; j++)
                {
                    for (int k = 0; k < GameManager.Instance.AchieveManager.Achivments[category][j].Property.Steps.Length; k++)
                    {
                        // The first step of a category creates its list and later steps append, so
                        // a category with no steps gets no key.
                        if (!achievmentsNew.ContainsKey(i))
                        {
                            // Convert.ToInt32 stores true as 1 and false as 0.
                            achievmentsNew.Add(i,new List<int>() { System.Convert.ToInt32(GameManager.Instance.AchieveManager.Achivments[category][j].Property.Steps[k].lootReceived) });
                        }
                        else
                        {
                            achievmentsNew[i].Add(System.Convert.ToInt32(GameManager.Instance.AchieveManager.Achivments[category][j].Property.Steps[k].lootReceived));
                        }
                    }
                }
            }
        }
        // After the default fallback Achivments is never empty here, and the indexers throw if any
        // of the six categories is absent.
        if (Achivments.Count > 0)
        {
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.WEAPONS]);
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.GAME_TIME]);
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.BEACONS]);
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.SPECIAL_WEAPONS]);
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.BONUS_CRATES]);
            currentAchievments.AddRange(Achivments[AchieveManager.AchieveCategory.HOW_I_KILLED_ZOMBIES]);
        }
    }
}
