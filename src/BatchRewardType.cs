/// <summary>
/// Determine the type of enemy rewards
/// </summary>
public enum BatchRewardType
{
	/// <summary>
	/// NORMAL is 0, so an unset BatchRewardType reads as NORMAL.
	/// </summary>
	NORMAL,
	EVENT
}
