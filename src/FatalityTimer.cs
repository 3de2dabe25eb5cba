/*
 * Tracks the timing of kills to show multi-kill and weapon-combo texts and to update the player's
 * records. For each time passed to AddToTimer, it updates the longest-gap record and the
 * achievement gap list, adds the gap to a sliding list of recent gaps and starts a delayed check.
 * After 0.1 seconds that check runs CheckWeaponCount, which counts the kill per weapon and may
 * play a combo text, then CheckTimerEnd, which picks a double, triple or bloody-mess text from the
 * list length unless a combo text already played. The gap lists, the wCount counters and
 * hasImportant carry state from one call to the next.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FatalityTimer : MonoBehaviour
{
    /// <summary>
    /// Running per-weapon kill counts for the combo texts; ClearWeaponStat zeroes the three used
    /// here.
    /// </summary>
    [SerializeField]
    public WeaponConut wCount;

    private float currTime;
    /// <summary>
    /// Holds the time of the previous AddToTimer call; the gap to it feeds the TimeWihtoutKilling
    /// record.
    /// </summary>
    private float timeWithoutKilling;
    /// <summary>
    /// Percent chance, compared with a whole roll from 0 to 99: a value of 25 passes on 25 of the
    /// 100 possible rolls.
    /// </summary>
    public int HookerOnFireChanse;
    /// <summary>
    /// Set when CheckWeaponCount plays a combo text; CheckTimerEnd then skips its multi-kill text
    /// and clears the flag.
    /// </summary>
    private bool hasImportant;
    public int killsNumber;
    /// <summary>
    /// Time windows: timeB for the bloody-mess streak and for ending a streak, timeT for triple
    /// kills and the fishing pole and flamethrower combos, timeD for double kills and the rail gun
    /// combo.
    /// </summary>
    public float timeB;
    public float timeT;
    public float timeD;
    /// <summary>
    /// Gaps between recent kills; after a reset or a slide the first entry is 0, marking the start
    /// of the window.
    /// </summary>
    private List<float> bloody = new List<float>();
    /// <summary>
    /// Gaps between successive AddToAchiveTimer calls, emptied after a gap over 60.
    /// </summary>
    private List<float> achTimeList = new List<float>();
    private float currTimeAchive;

    private WeaponConfig weapon;
    private WeaponController wController;
    private int[] weaponsKillsCount;
    private static Dictionary<string, int> ul;
    private bool IEnAccess = true;

    [Serializable]
    public class WeaponConut
    {
        public int FlameTrowerCount;
        public int RailGunCount;
        public int FishingPoleCount;
        public int ARXCount;
        
    }

    void OnEnable()
    {
        Clear();
        ClearWeaponStat();
        IEnAccess = true;
        weapon = WeaponConfig.Instance;
        wController = FindObjectOfType<WeaponController>();
    }

    public void AddToTimer(float Time)
    {
        AddToAchiveTimer(Time);
        // Keeps the longest gap between calls; e.g. calls at 12 and 20 store 8 if the record was
        // below 8.
        if (PlayerDataManager.Instance.TimeWihtoutKilling < Time - timeWithoutKilling)
            PlayerDataManager.Instance.TimeWihtoutKilling = Time - timeWithoutKilling;
        timeWithoutKilling = Time;

		// A gap longer than timeB ends the streak: the window restarts at this call, so the gap
		// added below is 0.
		if (Time - currTime > timeB)
		{
			currTime = Time;
			Clear();
			ClearWeaponStat();
		}
		// Once the list holds more than killsNumber entries, calls add nothing until a long gap or
		// a BLOODY_MESS empties it.
		if (bloody.Count <= killsNumber)
		{
			bloody.Add(Time-currTime);
			currTime = Time;
			float timeSum = 0;
			for (int i = 0; i < bloody.Count; i++)
			{
				timeSum += bloody[i];
			}
			// A window longer than timeB drops its oldest gap and zeroes the next, so it starts at
			// the second kill. Example with timeB 3: kills at 10, 12 and 14 give [0, 2, 2] with
			// sum 4, which becomes [0, 2] with sum 2.
			if(timeSum > timeB)
			{
				timeSum = 0;
				bloody.RemoveAt(0);
				bloody[0] = 0;
				for(int i = 0; i < bloody.Count; i++)
				{
					timeSum += bloody[i];
				}
			}
			// The weapon name is read now, at the time of the call, while the checks run 0.1
			// seconds later.
			StartCoroutine(CheckGoodTimes(timeSum, weapon._Weapons[wController.weaponId].name));
		}
    }

    IEnumerator CheckGoodTimes(float Time, string WName)
    {
        // While one check is waiting, further calls return without doing anything. The weapon
        // check runs first because it sets hasImportant, which the multi-kill check reads and then
        // clears.
        if (IEnAccess == true)
        {
            IEnAccess = false;
            yield return new WaitForSeconds(0.1f);
            CheckWeaponCount(WName,Time);
            CheckTimerEnd(Time);
            IEnAccess = true;
        }
    }

    /// <summary>
    /// The text is chosen by list length and window sum. Example: kills at 10, 11 and 12.5 give [0,
    /// 1, 1.5], three entries summing to 2.5, so TRIPPLE_KILL plays if timeT is at least 2.5.
    /// </summary>
    public void CheckTimerEnd(float Time)
    {
        if(Time <= timeB && bloody.Count == 4)
        {
            if (!hasImportant)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.BLOODY_MESS);
                // Of these texts only BLOODY_MESS empties the streak list, so the next call starts
                // a new count.
                Clear();
            }
        }
        else if (Time <= timeT && bloody.Count == 3)
        {
            if (!hasImportant)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.TRIPPLE_KILL);
                PlayerStatsBehaviour.Instance.tripleKillInGame++;
                var neededTrippel = PlayerStatsBehaviour.Instance.tripleKillInGame;
                if (neededTrippel > PlayerDataManager.Instance.tripleKillRecord)
                {
                    PlayerDataManager.Instance.tripleKillRecord = neededTrippel;
                    Debug.Log("tripleKill - "+PlayerDataManager.Instance.tripleKillRecord);
                }
            }
        }
        else if (Time <= timeD && bloody.Count == 2 )
        {
            if (!hasImportant)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.DOUBLE_KILL);
                var neededTrippel = PlayerStatsBehaviour.Instance.tripleKillInGame;
                if (neededTrippel > PlayerDataManager.Instance.tripleKillRecord)
                    PlayerDataManager.Instance.tripleKillRecord = neededTrippel;
            }
        }
        hasImportant = false;
    }

    public void CheckWeaponCount(string weaponName, float Time)
    {
        // Each check that runs counts one kill overall and, for the listed weapon names, one per
        // weapon; only three weapons also feed the combo counters.
        PlayerDataManager.Instance.wholeGameKill++;
        switch (weaponName)
        {
            case "FLAME THROWER":
                wCount.FlameTrowerCount++;
                PlayerDataManager.Instance.FlameThrowerKills++;
                break;
            case "FISHING POLE":
                wCount.FishingPoleCount++;
                PlayerDataManager.Instance.FishingPoleKills++;
                break;
            case "RAIL GUN":
                wCount.RailGunCount++;
                PlayerDataManager.Instance.RailGunKills++;
                break;
            case "HOLY WATER LAUNCHER":
                PlayerDataManager.Instance.SodaCanKills++;
                break;
            case "ROCKET LAUNCHER":
                PlayerDataManager.Instance.RocketKills++;
                break;
            case "POKER CHIP GUN":
                PlayerDataManager.Instance.PockerChipKills++;
                break;
            default:
                break;
        }
        // Clearing comes after the increment above, so the current kill is wiped too and neither
        // the combos nor HOOKER_ON_FIRE below can fire for it.
        if (Time > timeD)
        {
            ClearWeaponStat();

        }

        if (Time <= timeD && wCount.RailGunCount == 2 )
        {
            gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.PULVERISED);
            wCount.RailGunCount = 0;
            hasImportant = true;
        }
        if (Time <= timeT )
        {
            if (wCount.FishingPoleCount == 2)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.HEAD_TWISTER);
                wCount.FishingPoleCount = 0;
                hasImportant = true;
            }
            // FIREBALL leaves the count at 2, so a third flamethrower kill in the window can reach
            // BARBACUE_TIME, which resets it.
            if (wCount.FlameTrowerCount == 2)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.FIREBALL);
                hasImportant = true;
            }
            else if (wCount.FlameTrowerCount == 3)
            {
                gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.BARBACUE_TIME);
                wCount.FlameTrowerCount = 0;
                hasImportant = true;
            }
        }
        var roll = UnityEngine.Random.Range(0, 100);
        if (roll < HookerOnFireChanse && wCount.FlameTrowerCount > 0)
        {
            gameObject.GetComponent<FatalityTextEvents>().AddAnimation(FatalityTextEvents.AnimState.HOOKER_ON_FIRE);
            hasImportant = true;
        }
    }

    public void Clear()
    {
        bloody.Clear();
    }

    public void ClearWeaponStat()
    {
        wCount.RailGunCount = 0;
        wCount.FlameTrowerCount = 0;
        wCount.FishingPoleCount = 0;
    }

    public void AddToAchiveTimer(float Time)
    {
        // A gap over 60 restarts the list, so its first entry is that whole gap.
        if (Time - currTimeAchive > 60)
        {
            achTimeList.Clear();
        }
        achTimeList.Add(Time - currTimeAchive);
        currTimeAchive = Time;
        for (int i = 0; i < achTimeList.Count; i++)
        {
            // Each call pairs a kill count with a time limit: three kills within 2, five within 3,
            // ten within 7, fifty within 60.
            CheckIt(3, 2, AchieveManager.StatisticsProperties.Kills3InOneGame);
            CheckIt(5, 3, AchieveManager.StatisticsProperties.Kills5InOneGame);
            CheckIt(10, 7, AchieveManager.StatisticsProperties.Kills10InOneGame);
            CheckIt(50, 60, AchieveManager.StatisticsProperties.Kills50InOneGame);
        }
    }

    /// <summary>
    /// Takes the last kills gaps, or all of them if there are fewer, skips any gap of time or more,
    /// and counts gaps while their running total stays below time; the first gap is subtracted up
    /// front so the window starts at that kill. Example with kills 3 and time 2: gaps [1, 0.5, 0.8]
    /// give totals 0, 0.5 and 1.3, so k reaches 3 and is stored if above the record.
    /// </summary>
    public void CheckIt(int kills, int time, AchieveManager.StatisticsProperties prop)
    {
        // Only records up to kills are updated, and k cannot pass the number of gaps looked at, so
        // the stored value stays at most kills.
        if (PDataKills(prop) <= kills)
        {
            if (achTimeList.Count >= kills)
            {
                float f = -achTimeList[achTimeList.Count - kills];
                int k = 0;
                for (int j = (achTimeList.Count - kills); j < achTimeList.Count; j++)
                {
                    if (achTimeList[j] < time)
                    {
                        f += achTimeList[j];
                        if (f < time)
                        {
                            k++;
                        }
                        if (k > PDataKills(prop))
                        {
                            PDataSetKills(prop, k);
                        }
                    }
                }
            }
            else
            {
                float f = -achTimeList[0];
                int k = 0;
                for (int j = 0; j < achTimeList.Count; j++)
                {
                    if (achTimeList[j] < time)
                    {
                        f += achTimeList[j];
                        if (f < time)
                        {
                            k++;
                        }
                        if (k > PDataKills(prop))
                        {
                            PDataSetKills(prop, k);
                        }
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Reads the record matching each of the four properties; any other property reads as 0.
    /// </summary>
    int PDataKills(AchieveManager.StatisticsProperties property)
    {
        switch (property)
        {
            case AchieveManager.StatisticsProperties.Kills3InOneGame:
                return PlayerDataManager.Instance.KillsIn3Secs;
            case AchieveManager.StatisticsProperties.Kills50InOneGame:
                return PlayerDataManager.Instance.KillsIn50Secs;
            case AchieveManager.StatisticsProperties.Kills5InOneGame:
                return PlayerDataManager.Instance.KillsIn5Secs;
            case AchieveManager.StatisticsProperties.Kills10InOneGame:
                return PlayerDataManager.Instance.KillsIn10Secs;
        }
        return 0;
    }

    /// <summary>
    /// Writes the record matching the property; any other property is ignored.
    /// </summary>
    void PDataSetKills(AchieveManager.StatisticsProperties property, int value)
    {
        switch (property)
        {
            case AchieveManager.StatisticsProperties.Kills3InOneGame:
                PlayerDataManager.Instance.KillsIn3Secs = value;
                break;
            case AchieveManager.StatisticsProperties.Kills50InOneGame:
                PlayerDataManager.Instance.KillsIn50Secs = value;
                break;
            case AchieveManager.StatisticsProperties.Kills5InOneGame:
                PlayerDataManager.Instance.KillsIn5Secs = value;
                break;
            case AchieveManager.StatisticsProperties.Kills10InOneGame:
                PlayerDataManager.Instance.KillsIn10Secs = value;
                break;
        }
    }
}
