using UnityEngine;

/// <summary>
/// An interface for offer data model.
/// </summary>
public interface BaseOfferDM {
	/// <summary>
	/// Gets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	string baseId { get; }
    int baseSortIndex { get; }
    ForceSide baseForceSide { get; }
	OfferCategory baseCategory { get; }
	bool hasExpired { get; }
	string baseAssetName { get; }
	int baseBundleId { get; }
	/// <summary>
	/// Prices are looked up by currency id string, so one offer can have several prices.
	/// </summary>
	int GetPriceFromCurrency(string currencyId);
}
