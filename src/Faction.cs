/// <summary>
/// The different Alliance which the player is working for Mobage
/// </summary>
public enum Faction
{
	/// <summary>
	/// REPUBLIC is 0, the default for unset Faction fields.
	/// </summary>
	REPUBLIC,
	SEPARATISTS,
	REBELS,
	EMPIRE
}
