/*
 * Row for a hard-currency item taken from the platform SDK's item list. ConfigureWithAction fills
 * the inherited itemData from that item and from its offer in hardCurrencyStoreDM, then runs
 * Initialize. The overrides load the offer's asset, label the price with the item's currency label
 * and use their own sale display. A click passes the SDK item to onClick.
 */
using UnityEngine;
using System;

public class HardCurrencyListItemController : SoftCurrencyListItemController {

	public Action<Mobage.ItemData> onClick;
	private Mobage.ItemData mobageItemData;
	private HardCurrencyOfferDM hardCurrencyOfferDM;

	public GameObject noSaleAmountContainer;
	public GameObject saleAmountContainer;
	public UILabel saleQuantityLabel;
	public UILabel saleOldQuantityLabel;

	public void ConfigureWithAction(Mobage.ItemData _itemData, Action<Mobage.ItemData> _onClick) {
		mobageItemData = _itemData;
		onClick = _onClick;
		// The indexer needs the id to be present; the purchase controller passes only items whose
		// id is in this map.
		hardCurrencyOfferDM = ClientDataModel.current.hardCurrencyStoreDM[_itemData.itemId];
		itemData.id = _itemData.itemId;
		itemData.name = Singleton<AppLocalization>.instance.Get(_itemData.itemId + "_name");
		itemData.price = _itemData.originPrice;

		// Quantity comes from the item's price field, which GetQuantity also returns, while the
		// displayed price is originPrice.
		itemData.quantity = _itemData.price;
		itemData.bonus = hardCurrencyOfferDM.bonus;
		itemData.originCurrencyLabel = mobageItemData.originCurrencyLabel;
		if (!String.IsNullOrEmpty(hardCurrencyOfferDM.endTime) && !String.IsNullOrEmpty(hardCurrencyOfferDM.endTime.Trim())) {
			DateTime endTime = DateTime.MinValue;
			// A failed parse leaves MinValue, which the base timer logic treats as invalid, so
			// purchase is disabled.
			DateTime.TryParseExact(hardCurrencyOfferDM.endTime, dateTimeFormat, null, System.Globalization.DateTimeStyles.AssumeUniversal, out endTime);
			itemData.endTime = endTime;
		} else {
			itemData.endTime = DateTime.MaxValue;
		}
		Initialize();
		bool sale = hardCurrencyOfferDM.sale;
		saleAmountContainer.SetActive(sale);
		noSaleAmountContainer.SetActive(!sale);
		if (sale) {
			saleOldQuantityLabel.SetLocalizationParameters(new object[]{ string.Format("{0:N0}", hardCurrencyOfferDM.saleOldQuantity) });
			saleQuantityLabel.SetLocalizationParameters(new object[]{ string.Format("{0:N0}", itemData.quantity) });
		}
	}

	public override void OnItemClick () {
		if (onClick != null) {
			onClick(mobageItemData);
		}
	}

	protected override void Initialize() {
		base.Initialize();
		// ConfigureWithAction sets no storeOffer, so the base skips noSaleContainer and it is
		// turned on here instead.
		noSaleContainer.SetActive (true);
		priceLabel.text = itemData.originCurrencyLabel + " " + itemData.price;
	}

	/// <summary>
	/// Left empty so the base sale-price step, which reads storeOffer, is skipped; sales are shown
	/// through saleAmountContainer.
	/// </summary>
	protected override void AfterInitialize() {}

	protected override int GetQuantity() {
		return mobageItemData.price;
	}

	protected override System.Collections.IEnumerator ChangeAssetCoroutine() {
		yield return StartCoroutine(
			prefabProxy.ChangeAssetCoroutine(
				hardCurrencyOfferDM.assetName, 
				hardCurrencyOfferDM.bundleId, 
				-1, 
				true)
		);
	}
}
