/// <summary>
/// Tier Rank / Bracket where the user is
/// </summary>
public enum Bracket
{
    /// <summary>
    /// The bronze tier
    /// </summary>
    BRONZE,

    /// <summary>
    /// The silver tier
    /// </summary>
    SILVER,

    /// <summary>
    /// The gold tier
    /// </summary>
    GOLD,

    /// <summary>
    /// The platinum tier
    /// </summary>
    PLATINUM,

    /// <summary>
    /// The diamond tier
    /// </summary>
    DIAMOND,

	/// <summary>
	/// The bronze bracket for brand new players
	/// </summary>
	FIRST_DAY_BRONZE
}
