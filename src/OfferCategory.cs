/// <summary>
/// Types of offers
/// </summary>
public enum OfferCategory
{
	/// <summary>
	/// SPECIAL is 0, the default category of an unset offer.
	/// </summary>
	SPECIAL,
	HERO,
	ITEM,
	SOFT_CURRENCY,
	HARD_CURRENCY,
	ENERGY
}
