/// <summary>
/// Roulette reward kinds; SKILL at zero is the default value here.
/// </summary>
public enum RouletteRewardType
{
	SKILL,
	RELIC,
	FRENZY,
	REWARDSET,
	EVENT_TICKET_REWARDSET
}
