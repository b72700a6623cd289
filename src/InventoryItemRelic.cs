/*
 * Wraps a relic definition as an inventory item: one owned copy that is always sellable, never
 * usable, and always offers how-to-get.
 */
using BridaFen.Common.Singleton;

public class InventoryItemRelic : InventoryItem
{
	public RelicDM relicDM;

	public InventoryItemRelic(string _id, InventoryController.InventoryItemType _type, RelicDM _relicDM)
	{
		id = _id;
		type = _type;
		relicDM = _relicDM;
	}

	public override string name { get { return relicDM.name; } }
	public override string description { get { return relicDM.description; } }
	public override string assetName { get { return relicDM.assetName; } }
	public override int bundleId { get { return relicDM.bundleId; } }
	public override int amount { get { return 1; } }
	public override bool isSellable { get { return true; } }
	public override bool isUsable { get { return false; } }

	public override int sellAmount
	{
		get
		{
			// The sale price is the price of the relic's rarity from the rarity table, paid in the
			// soft currency given by sellCurrencyDM.
			var relicRarity = ClientDataModel.current.relicRaritiesDM[relicDM.relicRarity];
			return relicRarity.price;
		}
	}

	public override CurrencyDM sellCurrencyDM
	{
		get { return ClientDataModel.current.currenciesDM[KnownCurrency.softCurrency.ToString()]; }
	}
	
	public override bool showHowToGet { get { return true; } }
}
