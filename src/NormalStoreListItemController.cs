/*
 * Row for a normal store offer. It shows the name, bonus, remaining purchase limit, an end-time
 * countdown that disables the buy button once the offer expires, the price or sale price with a
 * discount percentage, currency icons and an optional token badge. The limit, purchase count and
 * end time come from virtual getters that a subclass can replace.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class NormalStoreListItemController : StoreListItemController
{
	public UILabel nameLabel;

	public GameObject bonusContainer;

	public GameObject limitContainer;

	public UILabel limitLabel;

	public GameObject priceContainer;

	public UILabel[] priceLabels;

	public CurrencyProxy[] currencyProxies;

	public GameObject saleContainer;

	public UILabel saleLabel;

	public UILabel discountLabel;

	public GameObject tokenContainer;

	public CurrencyProxy tokenProxy;

	public GameObject timerContainer;

	public GameObject offTimerContainer;

	public GameObject onTimerContainer;

	public TimerController timer;

	public UIButton button;

	public override void Configure(BaseOfferDM offer, UIDraggableCamera dCamera)
	{
		base.Configure(offer, dCamera);
		StoreOfferDM storeOfferDM = offer as StoreOfferDM;
		if (storeOfferDM == null)
		{
			Log.Warning("NormalStoreListItemController: Offer {0} is not a normal store offer!!!", offer.baseId);
			return;
		}
		if (nameLabel != null)
		{
			nameLabel.text = storeOfferDM.name;
		}
		if (bonusContainer != null)
		{
			bonusContainer.SetActive(storeOfferDM.bonus);
		}
		ConfigureLimitContainer(storeOfferDM);
		UpdateTimer(storeOfferDM);
		List<CurrencyAlternativeDM> list = new List<CurrencyAlternativeDM>(storeOfferDM.currencyAlternatives);
		if (list.Count == 0)
		{
			Log.Warning("NormalStoreListItemController: No currency alternative for offerId {0}", storeOfferDM.id);
			return;
		}
		// Takes the first available alternative and falls back to the first in the list.
		CurrencyAlternativeDM currencyAlternativeDM = list.Find((CurrencyAlternativeDM a) => a.IsAvailable(storeOfferDM.saleCurrencyId == a.currencyId));
		if (currencyAlternativeDM == null)
		{
			currencyAlternativeDM = list[0];
		}
		if (priceContainer != null)
		{
			priceContainer.SetActive(currencyAlternativeDM.currencyId != storeOfferDM.saleCurrencyId);
		}
		UILabel[] array = priceLabels;
		foreach (UILabel uILabel in array)
		{
			uILabel.text = currencyAlternativeDM.amount.ToString();
		}
		if (saleContainer != null)
		{
			saleContainer.SetActive(currencyAlternativeDM.currencyId == storeOfferDM.saleCurrencyId);
		}
		if (saleLabel != null)
		{
			saleLabel.text = currencyAlternativeDM.saleAmount.ToString();
		}
		if (discountLabel != null)
		{
			// Example: amount 200 and saleAmount 150 give 100*50/200 = 25. The ceiling turns 12.5
			// into 13.
			float val = 100f * ((float)currencyAlternativeDM.amount - (float)currencyAlternativeDM.saleAmount) / (1f * (float)currencyAlternativeDM.amount);
			discountLabel.SetLocalizationParameters(val.CeilToInt());
		}
		CurrencyProxy[] array2 = currencyProxies;
		foreach (CurrencyProxy currencyProxy in array2)
		{
			if (currencyProxy.gameObject.activeInHierarchy)
			{
				StartCoroutine(currencyProxy.ChangeAssetCoroutine(currencyAlternativeDM.currencyId));
			}
		}
		// The token badge is set up only when tokenContainer is assigned.
		if (!(tokenContainer != null))
		{
			return;
		}
		// Finds the first available alternative whose currency is of type TOKEN. Ids missing from
		// currenciesDM do not count.
		currencyAlternativeDM = list.Find(delegate(CurrencyAlternativeDM a)
		{
			if (a.IsAvailable(storeOfferDM.saleCurrencyId == a.currencyId))
			{
				CurrencyDM value;
				ClientDataModel.current.currenciesDM.TryGetValue(a.currencyId, out value);
				return value != null && value.currencyType == CurrencyType.TOKEN;
			}
			return false;
		});
		tokenContainer.SetActive(currencyAlternativeDM != null);
		if (currencyAlternativeDM != null && tokenProxy != null)
		{
			StartCoroutine(tokenProxy.ChangeAssetCoroutine(currencyAlternativeDM.currencyId));
		}
	}

	private void ConfigureLimitContainer(StoreOfferDM storeOffer)
	{
		if (limitContainer != null)
		{
			// A limit of 0 or less means unlimited, so the container is hidden.
			int storeOfferPurchaseLimit = GetStoreOfferPurchaseLimit(storeOffer);
			limitContainer.SetActive(storeOfferPurchaseLimit > 0);
			if (limitLabel != null && storeOfferPurchaseLimit > 0)
			{
				int storeOfferPurchaseAmount = GetStoreOfferPurchaseAmount(storeOffer);
				// Shows the remaining count, e.g. a limit of 5 with 2 bought shows 3.
				limitLabel.text = (storeOfferPurchaseLimit - storeOfferPurchaseAmount).ToString();
			}
		}
	}

	protected virtual int GetStoreOfferPurchaseLimit(StoreOfferDM storeOffer)
	{
		return storeOffer.limitPerUser;
	}

	protected virtual int GetStoreOfferPurchaseAmount(StoreOfferDM storeOffer)
	{
		Purchase value = null;
		Singleton<UserProfileManager>.instance.userProfile.purchases.TryGetValue(storeOffer.id, out value);
		return (value != null) ? value.amount : 0;
	}

	private void OnDestroy()
	{
		if (timer != null)
		{
			timer.onReachedZero -= UpdateTimer;
		}
	}

	private void UpdateTimer()
	{
		timer.onReachedZero -= UpdateTimer;
		UpdateTimer(offerDM as StoreOfferDM);
	}

	private void UpdateTimer(StoreOfferDM storeOffer)
	{
		// Does nothing unless the container, the timer and the button are all assigned.
		if (!(timerContainer == null) && !(timer == null) && !(button == null))
		{
			long offerEndTime = GetOfferEndTime(storeOffer);
			// An end time of 0 or less means no deadline; the container is hidden and the button
			// is left as it is.
			timerContainer.SetActive(offerEndTime > 0);
			if (offerEndTime > 0)
			{
				bool hasExpired = storeOffer.hasExpired;
				if (offTimerContainer != null)
				{
					offTimerContainer.SetActive(hasExpired);
				}
				if (onTimerContainer != null)
				{
					onTimerContainer.SetActive(!hasExpired);
				}
				// An expired offer disables the button and does not subscribe again, so refreshes
				// stop.
				button.enabled = !hasExpired;
				button.UpdateColor(button.enabled, immediate: true);
				if (!hasExpired)
				{
					timer.SetEndTime(offerEndTime);
					timer.onReachedZero += UpdateTimer;
				}
				// CheckNotification runs only for offers with an end time.
				CheckNotification();
			}
		}
	}

	protected virtual long GetOfferEndTime(StoreOfferDM storeOffer)
	{
		return storeOffer.endTimeTs;
	}

	public override void OnClickAction()
	{
		// Clears the row's notification before the base click handling.
		notification.SetActive(false);
		base.OnClickAction();
	}
}
