/// <summary>
/// Relic stat modifiers; position sets each value, so add new ones last.
/// </summary>
public enum RelicModifierType
{
	DAMAGE,
	HP,
	MVSPEED,
	ASPEED,
	ARMOR,
	DODGE,
	CCHANCE
}
