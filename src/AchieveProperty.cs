/*
 * Links one player statistic to an ordered list of achievement thresholds and tests whether the
 * current threshold has been met. GetStatisticsProperty maps each StatisticsProperties value to a
 * counter read live from the PlayerDataManager singleton, rounding the float-based ones to int.
 * CheckProperty compares that reading with Steps[Step].value using the comparison chosen by
 * activate. The caller is expected to move Step forward after a success. Step is a plain index, so
 * it must lie within Steps before GetStep or CheckProperty is called.
 */
using System;

public class AchieveProperty
{
	/// <summary>
	/// Leaves Steps null and Step at 0, so prop, activate and Steps must all be assigned before any
	/// check or lookup runs.
	/// </summary>
	public AchieveProperty()
	{
		
	}
	
	public AchieveProperty(AchieveManager.StatisticsProperties property, AchieveManager.ActivateType activ, AchieveStep[] steps)
	{
		prop = property;
		activate = activ;
		Steps = steps;
	}
	
	public AchieveManager.StatisticsProperties prop{get; set;}
	public AchieveManager.ActivateType activate{get; set;}
	public AchieveStep[] Steps{get; set;}
	/// <summary>
	/// Index of the threshold currently being tested, starting at 0; nothing here clamps it to the
	/// bounds of Steps.
	/// </summary>
	public int Step{get; set;}
	
	public void SetStep(int step)
	{
		Step = step;
	}
	
	/// <summary>
	/// Throws IndexOutOfRangeException when Step is negative or not below Steps.Length, for example
	/// Step 3 with three steps.
	/// </summary>
	public AchieveStep GetStep()
	{
		return Steps[Step];
	}
	
	public int GetStatisticsValue()
	{
		return GetStatisticsProperty(prop);
	}
	
	/// <summary>
	/// Any activate value outside the three cases below leaves result false, so such an achievement
	/// never passes.
	/// </summary>
	public bool CheckProperty()
	{
		bool result = false;
		switch(activate)
		{
		case AchieveManager.ActivateType.EQUALS:
			// EQUALS passes only on an exact match: a reading of 10 against a target of 10 passes,
			// and 11 fails.
			result = GetStatisticsProperty(prop) == Steps[Step].value;
			break;
		case AchieveManager.ActivateType.LESS:
			// LESS is strict: a reading of 9 against a target of 10 passes, while 10 fails.
			result = GetStatisticsProperty(prop) < Steps[Step].value;
			break;
		case AchieveManager.ActivateType.GRATHER:
			// GRATHER also passes on equality, so a target of 10 is met at 10 and at any higher
			// reading.
			result = GetStatisticsProperty(prop) >= Steps[Step].value;
			break;
		
		}
		return result;
	}
	
	/// <summary>
	/// Nothing is cached, so each call reflects the PlayerDataManager values at that moment.
	/// </summary>
	private static int GetStatisticsProperty(AchieveManager.StatisticsProperties property)
	{
		switch(property)
		{
		    case AchieveManager.StatisticsProperties.NastyBadger:
			    return PlayerDataManager.Instance.NASTY;
		    case AchieveManager.StatisticsProperties.Liberator:
			    return PlayerDataManager.Instance.LIBERATOR;
	        case AchieveManager.StatisticsProperties.Tzar:
			    return PlayerDataManager.Instance.TZAR;
		    case AchieveManager.StatisticsProperties.WildBoar:
			    return PlayerDataManager.Instance.WILD_BOAR;
		    case AchieveManager.StatisticsProperties.GoldenRussian:
			    return PlayerDataManager.Instance.GOLDEN_RUSSIAN;
		    case AchieveManager.StatisticsProperties.Destructor:
			    return PlayerDataManager.Instance.DESTRUCTOR;
	        case AchieveManager.StatisticsProperties.Shark:
			    return PlayerDataManager.Instance.SHARK;
		    case AchieveManager.StatisticsProperties.Beast:
			    return PlayerDataManager.Instance.BEAST;
		    case AchieveManager.StatisticsProperties.King:
			    return PlayerDataManager.Instance.KING;
		    case AchieveManager.StatisticsProperties.FullyNastyBadger:
			    return PlayerDataManager.Instance.FullyNASTY;
		    case AchieveManager.StatisticsProperties.FullyDirtyDiana:
			    return PlayerDataManager.Instance.FullyDIRTYDIANA;
		    case AchieveManager.StatisticsProperties.FullyLiberator:
			    return PlayerDataManager.Instance.FullyLIBERATOR;
	        case AchieveManager.StatisticsProperties.FullyTzar:
			    return PlayerDataManager.Instance.FullyTZAR;
		    case AchieveManager.StatisticsProperties.FullyWildBoar:
			    return PlayerDataManager.Instance.FullyWILD_BOAR;
		    case AchieveManager.StatisticsProperties.FullyGoldenRussian:
			    return PlayerDataManager.Instance.FullyGOLDEN_RUSSIAN;
		    case AchieveManager.StatisticsProperties.FullyDestructor:
			    return PlayerDataManager.Instance.FullyDESTRUCTOR;
	        case AchieveManager.StatisticsProperties.FullyShark:
			    return PlayerDataManager.Instance.FullySHARK;
		    case AchieveManager.StatisticsProperties.FullyBeast:
			    return PlayerDataManager.Instance.FullyBEAST;
		    case AchieveManager.StatisticsProperties.FullyKing:
			    return PlayerDataManager.Instance.FullyKING;
		    case AchieveManager.StatisticsProperties.TotalBullets:
			    return PlayerDataManager.Instance.AllFired;
		    case AchieveManager.StatisticsProperties.SecondsWithoutKilling:
			    // Math.Round with no mode rounds halves to the even neighbour, so 2.5 seconds
			    // counts as 2 and 3.5 counts as 4.
			    return (int)Math.Round(PlayerDataManager.Instance.TimeWihtoutKilling);
		    case AchieveManager.StatisticsProperties.SecondsWithoutBeaconActivating:
			    return (int)Math.Round(PlayerDataManager.Instance.TimeWihtoutBeaconActivating);
		    case AchieveManager.StatisticsProperties.SecondsInGameCount:
			    return PlayerDataManager.Instance.TimeInGameSeconds;
		    case AchieveManager.StatisticsProperties.BeaconsInOneGame:
			    return PlayerDataManager.Instance.beaconsRecord;
		    case AchieveManager.StatisticsProperties.Kills3InOneGame:
			    return PlayerDataManager.Instance.KillsIn3Secs;
		    case AchieveManager.StatisticsProperties.Kills5InOneGame:
			    return PlayerDataManager.Instance.KillsIn5Secs;
	        case AchieveManager.StatisticsProperties.Kills10InOneGame:
			    return PlayerDataManager.Instance.KillsIn10Secs;
		    case AchieveManager.StatisticsProperties.Kills50InOneGame:
			    return PlayerDataManager.Instance.KillsIn50Secs;
		    case AchieveManager.StatisticsProperties.HeadshotsInOneGame:
			    return PlayerDataManager.Instance.headshotRecord;
		    case AchieveManager.StatisticsProperties.TriplekillsInOneGame:
			    return PlayerDataManager.Instance.tripleKillRecord; 
		    case AchieveManager.StatisticsProperties.PockerChipKills:
			    return PlayerDataManager.Instance.PockerChipKills;   
		    case AchieveManager.StatisticsProperties.FishingPoleKills:
			    return PlayerDataManager.Instance.FishingPoleKills;
	        case AchieveManager.StatisticsProperties.SodaCanKills:
			    return PlayerDataManager.Instance.SodaCanKills;
		    case AchieveManager.StatisticsProperties.WholeGameKill:
			    return PlayerDataManager.Instance.wholeGameKill;
		    case AchieveManager.StatisticsProperties.FlameThrowerKills:
			    return PlayerDataManager.Instance.FlameThrowerKills;
		    case AchieveManager.StatisticsProperties.RocketKills:
			    return PlayerDataManager.Instance.RocketKills;
		    case AchieveManager.StatisticsProperties.RailGunKills: 
			    return PlayerDataManager.Instance.RailGunKills;   
		    case AchieveManager.StatisticsProperties.UseZeus:
			    return PlayerDataManager.Instance.UseZeus;
		    case AchieveManager.StatisticsProperties.UseSmushball:
			    return PlayerDataManager.Instance.UseSmushball;
		    case AchieveManager.StatisticsProperties.UseBuletTime:
			    return PlayerDataManager.Instance.UseBulletTime; 
		    case AchieveManager.StatisticsProperties.UseAllPowerUps:
			    return PlayerDataManager.Instance.UseAllPowerUps;   
		    case AchieveManager.StatisticsProperties.AccuracyInRounds:
			    return (int)Math.Round(PlayerDataManager.Instance.AccuracyWholeGame);
		    case AchieveManager.StatisticsProperties.UseZeusCommon:
			    return PlayerDataManager.Instance.UseZeusCommon;
	        case AchieveManager.StatisticsProperties.UseSmushballCommon:
			    return PlayerDataManager.Instance.UseSmushballCommon;
		    case AchieveManager.StatisticsProperties.UseBuletTimeCommon:
			    return PlayerDataManager.Instance.UseBulletTimeCommon;
		    case AchieveManager.StatisticsProperties.ActivateBeaconsCommon:
			    return PlayerDataManager.Instance.ActivateBeaconsCommon;
		    case AchieveManager.StatisticsProperties.CommonKills:
			    return PlayerDataManager.Instance.CommonKills;   
		    case AchieveManager.StatisticsProperties.TotalHoursInTheGame:
			    // Unlike the rounded entries, this uses a plain cast, which drops any fraction, so
			    // 1.9 hours counts as 1.
			    return (int)PlayerDataManager.Instance.TotalHoursInTheGame;
		    case AchieveManager.StatisticsProperties.FireBulletsInGame:
			    return PlayerDataManager.Instance.FiredInOneGameReccord;
			    
		   // A property with no case here reads as 0, and CheckProperty compares that 0 like any
		   // real reading.
		   default:
			    return 0;
		}
	}
}
