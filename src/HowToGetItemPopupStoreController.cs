/*
 * Shows one store offer row of a how-to-get-item popup for an offer id, looked up first in the
 * building store and then in the daily store. Configure(string) blanks the name and every price
 * label and hides every price icon and both timer objects. It then hands off to one of two private
 * overloads: building offers fill prices, and daily offers show a countdown until the player's
 * purchase of that offer is available again. The timer's zero event swaps the countdown for the
 * noTimer object. Execute passes the offer id and category to cb.
 */
using System;
using UnityEngine;

public class HowToGetItemPopupStoreController : MonoBehaviour
{
    public UILabel nameLabel;
    public CurrencyProxy[] priceProxies;
    public UILabel[] priceLabels;
    public TimerController timer;
    public GameObject noTimer;
    
    public Action<string, OfferCategory> cb;
    
    private string offerId;
    private OfferCategory offerCategory;
    
    private void Awake()
    {
        // Subscribed once per instance and removed in OnDestroy, so repeated Configure calls on a
        // reused row never add the handler twice.
        timer.onReachedZero += DisableTimer;
    }
    
    private void OnDestroy()
    {
        timer.onReachedZero -= DisableTimer;
    }
    
    // Call this after instantiating the prefab.
    public void Configure(string o)
    {
        // Everything is reset first because each overload only turns on what it uses; a daily
        // offer never touches price labels, so without this a reused row would keep the old
        // prices.
        StopAllCoroutines();

        offerId = o;
        
        nameLabel.text = string.Empty;
        foreach(CurrencyProxy c in priceProxies)
        {
            c.gameObject.SetActive(false);
        }
        foreach(UILabel l in priceLabels)
        {
            l.text = string.Empty;
        }
        timer.gameObject.SetActive(false);
        noTimer.SetActive(false);
        
        // Try to find in building store
        StoreOfferDM storeOfferDM = ClientDataModel.current.storeDM.TryGetValue(offerId);
        if(storeOfferDM != null)
        {
            Configure(storeOfferDM);
            return;
        }
        
        // Try to find in daily store
        DailyStoreOfferDM dailyStoreOfferDM = ClientDataModel.current.dailyStoreDM.TryGetValue(offerId);
        if(dailyStoreOfferDM != null)
        {
            Configure(dailyStoreOfferDM);
            return;
        }
        
        // When neither store has the id, the row stays blank, but offerCategory keeps its value
        // from any earlier configuration and Execute still reports it.
        Log.Warning("Couldn't find store or daily offer for id {0}", offerId);
    }
    
    private void Configure(StoreOfferDM offer)
    {
        offerCategory = offer.offerCategory;
        nameLabel.text = offer.name;

        // Price
        int numPrices = Mathf.Min(priceProxies.Length, priceLabels.Length, offer.currencyAlternatives.Length);
        for (int i = 0; i < numPrices; i++)
        {
            CurrencyAlternativeDM currencyAlternativeDM = offer.currencyAlternatives[i];
            // GetCurrentAmount receives true only for the alternative whose currency id equals the
            // offer's saleCurrencyId, and false for the rest.
            priceLabels[i].text = currencyAlternativeDM.GetCurrentAmount(currencyAlternativeDM.currencyId == offer.saleCurrencyId).ToString();
            priceProxies[i].gameObject.SetActive(true);
            StartCoroutine(priceProxies[i].ChangeAssetCoroutine(currencyAlternativeDM.currencyId));
        }
    }

    private void Configure(DailyStoreOfferDM offer)
    {
        offerCategory = offer.offerCategory;
        nameLabel.text = offer.name;

        // Timer
        Purchase purchase = SingletonMonoBehaviour<UserProfileManager>.instance.userProfile.purchases.TryGetValue(offer.id);
        // A missing purchase record is treated as an end time of 0, meaning no cooldown.
        long endTs = (purchase == null) ? 0L : purchase.nextAvailabilityTs;
        if(endTs > 0L)
        {
            timer.gameObject.SetActive(true);
            noTimer.SetActive(false);
            timer.SetEndTime(endTs);
        }
        else
        {
            // The same method serves both the no-cooldown case and the timer reaching zero, so
            // both end with noTimer shown.
            DisableTimer();
        }
    }

    private void DisableTimer()
    {
        timer.gameObject.SetActive(false);
        noTimer.SetActive(true);
    }
    
    public void Execute()
    {
        if(cb != null)
        {
            cb(offerId, offerCategory);
        }
    }
}
