/*
 * Base row: Configure keeps the offer, and a click sends it to onClickAction with no currency id.
 * Subclasses override OnClickAction to pass one.
 */
using System;
using UnityEngine;

public class CurrencyPurchasePopupListItemController : MonoBehaviour
{
	public Action<BaseOfferDM, string> onClickAction;

	protected BaseOfferDM offerDM;

	public virtual void Configure(BaseOfferDM offer)
	{
		offerDM = offer;
	}

	public virtual void OnClickAction()
	{
		if (onClickAction != null)
		{
			onClickAction(offerDM, null);
		}
	}
}
