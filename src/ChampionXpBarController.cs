/*
 * Adapts the shared xp bar to champions. Level and xp conversions use the hero progression
 * formulas, and the level cap comes from the assigned champion instance. Each level refresh also
 * writes that champion's attack or hp into the configured labels.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections.Generic;

public class ChampionXpBarController : XpBarController 
{ 
	public List<Stat> customStats;
	/// <summary>
	/// Must be assigned before GetMaxLevel or RefreshLevel runs, because both read it. It is not
	/// serialized with the component.
	/// </summary>
	[System.NonSerialized]
	public ChampionInstance championInstance;
	
	[System.Serializable]
	public struct Stat
	{
		public UserProfile.StatType type;
		public UILabel Label;
	}

    public override int GetLevelFromXp(int xp)
    {
        return UserProgressionUtils.HeroXpToLevel(xp);
    }
    
    public override int GetXpFromLevel(int level)
    {
        return UserProgressionUtils.HeroLevelToXp(level);
    }

    public override int GetDeltaXpFromLevel(int level)
    {
        return UserProgressionUtils.HeroXpDelta(level);
    }

	public override int GetMaxLevel()
	{
		return championInstance.currentMaxLevel;
	}

	protected override void RefreshLevel(int tempLevel, int currentXp)
	{
		base.RefreshLevel(tempLevel, currentXp);
		if(customStats == null || customStats.Count == 0)
		{
			return;
		}
		
		foreach(var stat in customStats)
		{
			// Stat types other than Attack and Hp leave their label untouched.
			switch(stat.type)
			{
			case UserProfile.StatType.Attack:
				stat.Label.text = championInstance.attack.ToString();
				break;
			case UserProfile.StatType.Hp:
				stat.Label.text = championInstance.hp.ToString();
				break;
			}
		}
	}
}
