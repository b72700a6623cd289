/// <summary>
/// A list of currencies that are used as special cases in code.
/// For instance, if the game has a display that always shows the Soft Currency, this list was made (initially) for that.
/// </summary>
public enum KnownCurrency 
{ 
	/// <summary>
	/// Lower camel-case names unlike CurrencyType, so ToString gives "softCurrency".
	/// </summary>
	softCurrency, // Scraps
	playingEnergy, // Energy
	EPBoost,
	asc
}
