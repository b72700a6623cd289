/// <summary>
/// The trophy of an achievement, from the lowest to the highest.
/// </summary>
public enum TrophyType
{
	BRONZE,
	SILVER,
	GOLD,
	PLATINUM
}
