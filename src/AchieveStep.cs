/// <summary>
/// Holds one threshold of an achievement: the target value, the cash and gold reward, optional name
/// texts and seconds, and its progress flags. The constructor overloads differ only in which
/// optional fields they fill. closed marks the threshold as reached. The two ReceiveStepLoot
/// methods return a reward only while closed is true and set lootReceived when they pay out.
/// </summary>
public class AchieveStep
{
	
	public AchieveStep()
	{
		
	}
	
	public AchieveStep(int value, int loot, int gold, string achievementId)
	{
		this.value = value;
		this.loot = loot;
		this.gold = gold;
		this.AchievementId = achievementId;
	}
	
	public AchieveStep(int value, int loot, int gold, int seconds,string achievementId)
	{
		this.value = value;
		this.loot = loot;
		this.gold = gold;
		this.seconds = seconds;
		this.AchievementId = achievementId;
	}
	
	public AchieveStep(int value, int loot, int gold, string mainName,string achievementId)
	{
		this.value = value;
		this.loot = loot;
		this.gold = gold;
		this.MainName = mainName;
		this.AchievementId = achievementId;
	}
	
	public AchieveStep(int value, int loot, int gold, string mainName, string secondaryName,string achievementId)
	{
		this.value = value;
		this.loot = loot;
		this.gold = gold;
		this.MainName = mainName;
		this.SecondaryName = secondaryName;
		this.AchievementId = achievementId;
	}
	
	
	public int value{get; set;}
	public int loot{get; set;} 
	public int gold{get; set;}
	public bool closed{get; set;}
	public bool openInLevel{get; set;}
	public int seconds{get; set;}
	public string MainName{get; set;}
	public string SecondaryName{get; set;}
	
	public bool lootReceived{get;set;}
	
	public string AchievementId{get;set;}
	
	/// <summary>
	/// Returns 0 while the step is not closed. Calling it twice pays the loot twice, because
	/// lootReceived is set but never checked here.
	/// </summary>
	public int ReceiveStepLootLoot()
	{
		if(closed)
		{
			lootReceived = true;
			return loot;
		}
		return 0;
	}
	
	public int ReceiveStepLootGold()
	{
		if(closed)
		{
			lootReceived = true;
			return gold;
		}
		return 0;
	}
}
