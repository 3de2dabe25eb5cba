using UnityEngine;

/// <summary>
/// Wraps an AchieveProperty with a name and a display format, and walks its steps one at a time.
/// </summary>
public class Achievement
{
	public Achievement()
	{
		
	}
	
	/// <summary>
	/// step is where progress resumes. If it is the last index, the achievement counts as complete
	/// even when that last step is not closed.
	/// </summary>
	public Achievement(string name, string displayName, AchieveProperty prop, int step)
	{
		Name = name;
		DisplayName = displayName;
		Property = prop;
		// Must run before the check below, which reads Property.Step.
		Property.SetStep(step);
		if(Property.Step == Property.Steps.Length - 1)
		{
			AchievmentComplete = true;
		}
	}
	
	// Name of the achievement
	public string Name {get; set;}
	// Indicate wheather the achieve openned on last level
	public bool AchievmentComplete{get;set;}
	// Steps Count
	public int StepsCount
	{
		get
		{
			return Property.Steps.Length;
		}
	}
	// Additional achievement logick prop
	public AchieveProperty Property{get; set;}
	// The name of achievement - for Gamer
	private string DisplayName{get;set;}
	// Receive the additional loot by achievement step
	public void ReceiveLoot(int step)
	{
		// A step that is not closed adds 0 cash and 0 gold.
		PlayerStatsBehaviour.Instance.AddCash(Property.Steps[step].ReceiveStepLootLoot());
		PlayerStatsBehaviour.Instance.AddGold(Property.Steps[step].ReceiveStepLootGold());
	}
	
	/// <summary>
	/// Check the achievement for comlete. 
	/// </summary>
	/// <returns>Open the achievement and return true if completed and false if not.</returns>
	public bool CheckAchieve()
	{
		// Each successful call closes at most one step. A statistic that already meets several
		// targets needs one call per step. On the last step Step no longer moves, so later calls
		// keep returning true while the condition holds.
		if(Property.CheckProperty())
		{
			// Close the achieve step
			Property.Steps[Property.Step].closed = true;
			// openInLevel marks steps that were closed while a game was running.
			if(PlayerDataManager.Instance.isGameStarted == true)
			{
				Property.Steps[Property.Step].openInLevel = true;
			}
			if(Property.Step + 1 < Property.Steps.Length)
			{
				Property.SetStep(Property.Step + 1);
			}
			else
			{
				AchievmentComplete = true;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Indicate wheater the achievement step loot received.
	/// </summary>
	/// <returns><c>true</c>, if achieve loot received, <c>false</c> otherwise.</returns>
	/// <param name="step">Step.</param>
	public bool StepLootReceived(int step)
	{
		return Property.Steps[step].lootReceived;
	}
	
	/// <summary>
	/// Stpes the status.
	/// </summary>
	/// <returns><c>true</c>, if steps status closed, <c>false</c> otherwise.</returns>
	/// <param name="step">Step.</param>
	public bool StepStatus(int step)
	{
		return Property.Steps[step].closed;
	}
	
	/// <summary>
	/// Gets the description that contain a Secondatry name.
	/// </summary>
	/// <returns>The description.</returns>
	/// <param name="step">Step.</param>
	public string GetDescription(int step)
	{
		// DisplayName is a format string: {0} gets SecondaryName when set, otherwise the target
		// value.
		if(Property.Steps[step].SecondaryName != null)
			return string.Format(DisplayName, Property.Steps[step].SecondaryName);
		return string.Format(DisplayName, Property.Steps[step].value);
	}
	
	/// <summary>
	/// Gets the description of achievement that contain seconds.
	/// </summary>
	/// <returns>The description of achievement that contain seconds.</returns>
	/// <param name="step">Step.</param>
	public string GetOtherDescription(int step)
	{
		if(Property.Steps[step].SecondaryName != null)
			return string.Format(DisplayName, Property.Steps[step].SecondaryName);
		// Here {1} receives the step's seconds.
		return string.Format(DisplayName, Property.Steps[step].value, Property.Steps[step].seconds);
	}
	
	/// <summary>
	/// Gets the diff name.
	/// </summary>
	/// <returns>The diff name.</returns>
	/// <param name="step">Step.</param>
	public string GetDiffName(int step)
	{
		// Only an empty MainName returns Name unchanged; a null MainName still goes through
		// Format.
		if(Property.Steps[step].MainName != string.Empty)
			return string.Format(Name, Property.Steps[step].MainName);
		return Name;
	}
	
	/// <summary>
	/// Gets the loot.
	/// </summary>
	/// <returns>The loot.</returns>
	/// <param name="step">Step.</param>
	public int GetLoot(int step)
	{
		return Property.Steps[step].loot;
	}
	
	/// <summary>
	/// Gets the gold.
	/// </summary>
	/// <returns>The gold.</returns>
	/// <param name="step">Step.</param>
	public int GetGold(int step)
	{
		return Property.Steps[step].gold;
	}
	
	/// <summary>
	/// Gets the target value.
	/// </summary>
	/// <returns>Target value.</returns>
	/// <param name="step">Step.</param>
	public int GetTargetValue(int step)
	{
		return Property.Steps[step].value;
	}
	
	/// <summary>
	/// Gets the statistics value.
	/// </summary>
	/// <returns>The statistics value.</returns>
	public int GetStatisticsValue()
	{
		return Property.GetStatisticsValue();
	}
}
