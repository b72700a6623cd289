/// <summary>
/// Reward kinds; CURRENCY at zero is what an unset field holds.
/// </summary>
public enum RewardType
{
    CURRENCY,
    RELICS,
	EVENT_POINTS,
	CHAMPION
}
