/*
 * Row for a daily store offer. It shows a countdown until the user may buy it again, or a no-timer
 * state, by comparing the purchase record's nextAvailabilityTs with the server time. When the
 * timer reaches zero, it runs UpdateTimer again and re-evaluates.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class DailyStoreListItemController : StoreListItemController
{
	public UILabel nameLabel;

	public GameObject noTimerContainer;

	public GameObject timerContainer;

	public TimerController timer;

	public override void Configure(BaseOfferDM offer, UIDraggableCamera dCamera)
	{
		base.Configure(offer, dCamera);
		DailyStoreOfferDM dailyStoreOfferDM = offer as DailyStoreOfferDM;
		if (dailyStoreOfferDM == null)
		{
			Log.Warning("DailyStoreListItemController: Offer {0} is not a daily store offer!!!", offer.baseId);
			return;
		}
		if (nameLabel != null)
		{
			nameLabel.text = dailyStoreOfferDM.name;
		}
		UpdateTimer(dailyStoreOfferDM);
	}

	private void OnDestroy()
	{
		timer.onReachedZero -= UpdateTimer;
	}

	public void UpdateTimer()
	{
		// Unsubscribes first, so the re-check below can subscribe again without adding a second
		// handler.
		timer.onReachedZero -= UpdateTimer;
		UpdateTimer(offerDM as DailyStoreOfferDM);
	}

	private void UpdateTimer(DailyStoreOfferDM dailyOffer)
	{
		Purchase value = null;
		Singleton<UserProfileManager>.instance.userProfile.purchases.TryGetValue(dailyOffer.id, out value);
		// With no purchase record the value is 0, so the offer counts as available now.
		long num = (value != null) ? value.nextAvailabilityTs : 0;
		bool flag = num > TimeUtility.ServerTs;
		if (noTimerContainer != null)
		{
			noTimerContainer.SetActive(!flag);
		}
		if (timerContainer != null)
		{
			timerContainer.SetActive(flag);
		}
		if (flag)
		{
			timer.SetEndTime(num);
			timer.onReachedZero += UpdateTimer;
		}
		CheckNotification();
	}
}
