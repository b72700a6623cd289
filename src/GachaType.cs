/// <summary>
/// The pod a gacha of the old hero store draws from.
/// </summary>
public enum GachaType
{
	BASIC,
	PREMIUM
}
