/*
 * Shows the player's soft currency as the profile amount plus a temporary adjustment. After the
 * initialization manager reports online, Start fills the label, subscribes to profile updates and,
 * if the sale feature is on, loads the sale asset into a proxy. Each later change animates the
 * label from the old to the new value and fires a buy or spend animator trigger.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class SoftCurrencyAmountController : MonoBehaviour {
    const string saleAssetId = "softCurrencySaleAsset";

    public UILabel softCurrencyLabel;

    public PrefabProxy saleProxy;

    public Animator animator;

    public string buyAnimationTrigger;

    public string spendAnimationTrigger;

    public float labelChangeTime = 1.0f;

    /// <summary>
    /// Setting it refreshes the label at once against the current profile amount.
    /// </summary>
    public int tempSoftCurrencyChange {
        get {
            return _tempSoftCurrencyChange;
        }
        set {
            _tempSoftCurrencyChange = value;
            UpdateSoftCurrency(Singleton<UserProfileManager>.instance.userProfile);
        }
    }
    
    public int currentSoftCurrency {
        get {
            return Singleton<UserProfileManager>.instance.userProfile.softCurrencyAmount + _tempSoftCurrencyChange;
        }
    }

    private int _tempSoftCurrencyChange = 0;
    
    /// <summary>
    /// The amount last shown; -1 marks that nothing has been shown yet, which suppresses the count
    /// animation and the triggers.
    /// </summary>
    private int cachedAmount;
    
    IEnumerator Start() {
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

        // Force update now that we are initialized so we can check for changes
        cachedAmount = -1;
        UpdateSoftCurrency(Singleton<UserProfileManager>.instance.userProfile);

        // Subscribed after the first fill, and removed in OnDestroy.
        Singleton<UserProfileManager>.instance.Updated += UpdateSoftCurrency;

        if (ClientDataModel.current.IsFeatureEnabled(FeatureType.SOFT_CURRENCY_SALE) && saleProxy != null) {
            var asset = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
            if (asset == null) {
                Log.Warning("SoftCurrencyAmountController: Couldn't find sale asset {0}", saleAssetId);
                // Leaving here still keeps the profile subscription active, so only the sale asset
                // is skipped.
                yield break;
            }
            StartCoroutine(saleProxy.ChangeAssetCoroutine(asset.assetName, asset.bundleId, -1, true));
        }
    }
    
    void UpdateSoftCurrency(UserProfile userProfile) {
        int currentCachedAmount = userProfile.softCurrencyAmount + _tempSoftCurrencyChange;
        
        if (cachedAmount < 0) {
            softCurrencyLabel.SetLocalizationParameters(currentCachedAmount);
            
        } else if (cachedAmount != currentCachedAmount) {
            // Only the animated path clamps to zero. Example: a cached 100 and a profile amount of
            // 80 animate the label from 100 to 80 and fire the spend trigger.
            currentCachedAmount = Mathf.Max(0, currentCachedAmount);
            
            // Update label
            Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(softCurrencyLabel, cachedAmount, currentCachedAmount, labelChangeTime);
        }

        // Play animation if needed
        if (cachedAmount >= 0 && cachedAmount != currentCachedAmount && animator != null) {
            // bought
            if (cachedAmount < currentCachedAmount) {
                animator.SetTrigger(buyAnimationTrigger);
            }
            // spent
            else {
                animator.SetTrigger(spendAnimationTrigger);
            }
        }
        
        // On the first fill the raw, unclamped sum is stored as the baseline for later
        // comparisons.
        cachedAmount = currentCachedAmount;
    }

    public void OnSoftCurrencyClicked() {
        PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.SOFT_CURRENCY));
    }

    void OnDestroy() {
        Singleton<UserProfileManager>.instance.Updated -= UpdateSoftCurrency;
    }
}
