/*
 * Wraps a currency definition as an inventory item. Display and sale values come from the
 * definition, and the owned amount is read live from the user profile by id.
 */
using BridaFen.Common.Singleton;

public class InventoryItemCurrency : InventoryItem
{
	public CurrencyDM currencyDM;

	public InventoryItemCurrency(string _id, InventoryController.InventoryItemType _type, CurrencyDM _currencyDM)
	{
		id = _id;
		type = _type;
		currencyDM = _currencyDM;
	}

	public override string name { get { return currencyDM.name; } }
	public override string description { get { return currencyDM.description; } }
	public override string assetName { get { return currencyDM.assetName; } }
	public override int bundleId { get { return currencyDM.bundleId; } }
	public override int amount { get { return Singleton<UserProfileManager>.instance.userProfile.currencies.TryGetValue(id); } }
	public override bool isSellable { get { return currencyDM.isSellable; } }
	/// <summary>
	/// Only champion XP and rank XP item currencies are usable; the detail popup sends the first to
	/// the champion selector and the second to the player rank dialog.
	/// </summary>
	public override bool isUsable { get { return currencyDM.currencyType == CurrencyType.CHAMPION_XP || currencyDM.currencyType == CurrencyType.RANK_XP_ITEM; } }
	public override int sellAmount { get { return currencyDM.sellAmount; } }

	public override CurrencyDM sellCurrencyDM
	{
		// Looked up on every access from the definition's sell currency id.
		get { return ClientDataModel.current.currenciesDM[currencyDM.sell_CurrencyId]; }
	}
	
	public override bool showHowToGet { get { return currencyDM.showHowToGet; } }
}
