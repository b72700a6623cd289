/*
 * Shows the player's free and premium event ticket counts and drives an animator that picks which
 * ticket display is visible. Start waits until the game is online, draws the current counts and
 * subscribes to profile updates; OnDestroy removes that subscription. When the sale feature is
 * enabled, Start also loads a sale asset. ShowSpendingAnimationCoroutine counts the labels down
 * one ticket at a time, spending free tickets before premium ones, and then invokes the callback.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System;

public class EventCurrencyAmountController : MonoBehaviour
{
	/// <summary>
	/// These member names are sent as animator trigger names through ToString, so renaming a member
	/// changes the trigger it fires.
	/// </summary>
	public enum CurrencyAnimatorKeys
	{
		None,
		OneTicketPremium,
		OneTicketFree,
		TwoTickets,
	}

	private const string saleAssetId = "eventCurrencySaleAsset";

	public UILabel eventFreeTicketCurrencyLabel, eventPremiumTicketCurrencyLabel;
	public PrefabProxy saleProxy;
	public Animator currenciesAnimator;

	public float labelChangeTime = 1f;

	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		UpdateEventCurrency(UserProfileManager.instance.userProfile);
		UserProfileManager.instance.Updated += UpdateEventCurrency;

		if (ClientDataModel.current.IsFeatureEnabled(FeatureType.EVENT_CURRENCY_SALE))
		{
			AssetScreenDM asset = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
			if (asset == null)
			{
				Log.Warning("EnergyIndicatorController: Couldn't find sale asset {0}", saleAssetId);
			}
			else
			{
				StartCoroutine(saleProxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId));
			}
		}
	}

	public void UpdateEventCurrency(UserProfile userProfile)
	{
		int freeTickets = userProfile.freeTicketsAmount;
		int premiumTickets = userProfile.premiumTicketsAmount;

		eventFreeTicketCurrencyLabel.SetLocalizationParameters(freeTickets);
		eventPremiumTicketCurrencyLabel.SetLocalizationParameters(premiumTickets);

		// Triggers are set only while the animator's object is active in the hierarchy.
		if (currenciesAnimator != null && currenciesAnimator.gameObject.activeInHierarchy)
		{
			// The four cases cover every non-negative pair of counts; a negative count fires no
			// trigger.
			if (freeTickets == 0 && premiumTickets == 0)
				currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.None.ToString());
			else if (freeTickets > 0 && premiumTickets == 0)
				currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.OneTicketFree.ToString());
			else if (freeTickets == 0 && premiumTickets > 0)
				currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.OneTicketPremium.ToString());
			else if (freeTickets > 0 && premiumTickets > 0)
				currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.TwoTickets.ToString());
		}
	}

	public IEnumerator ShowSpendingAnimationCoroutine(int quantity, Action cb = null)
	{
		int freeTickets = UserProfileManager.instance.userProfile.freeTicketsAmount;
		int premiumTickets = UserProfileManager.instance.userProfile.premiumTicketsAmount;
		// True only when the animator is in the free-only state that UpdateEventCurrency chose.
		// Example with 1 free and 1 premium ticket and quantity 2: the first pass fires
		// OneTicketFree and sets the free label to 0; the second pass sees the flag, fires
		// OneTicketPremium and sets the premium label to 0.
		bool showingFreeTickets = freeTickets > 0 && premiumTickets == 0;
		int ticketsSpent = 0;
		// Works on local copies of the counts and does not change the profile. If quantity exceeds
		// the tickets, each extra pass only waits labelChangeTime.
		while (ticketsSpent < quantity)
		{
			if (freeTickets > 0)
			{
				--freeTickets;
				if (!showingFreeTickets)
				{
					currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.OneTicketFree.ToString());
					yield return new WaitForSeconds(0.5f);
					showingFreeTickets = true;
				}
				eventFreeTicketCurrencyLabel.SetLocalizationParameters(freeTickets);
			}
			else if (premiumTickets > 0)
			{
				--premiumTickets;
				if (showingFreeTickets)
				{
					currenciesAnimator.SetTrigger(CurrencyAnimatorKeys.OneTicketPremium.ToString());
					yield return new WaitForSeconds(0.5f);
				}
				eventPremiumTicketCurrencyLabel.SetLocalizationParameters(premiumTickets);
			}
			yield return new WaitForSeconds(labelChangeTime);
			++ticketsSpent;
		}
		if (cb != null)
			cb();
	}

	public void OnEventCurrencyClicked()
	{
	}

	void OnDestroy()
	{
		UserProfileManager.instance.Updated -= UpdateEventCurrency;
	}
}
