/*
 * Shows a store offer popup and runs its purchase flow. Once the app is online, Initialize reads
 * the offer from the popup model and sends it to one of two Configure overloads. One handles
 * regular and step-up offers, with one or two currency buttons and an expiry timer. The other
 * handles daily free offers, with a cooldown timer. Both fill token balance labels and rebuild two
 * item lists through ConfigureTables: a gacha strip that scrolls endlessly by recycling its items,
 * and a vertical reward list. The purchase and timer buttons open a confirmation popup before they
 * call the model's callbacks. Step-up navigation swaps the offer in the model and runs Initialize
 * again, which rebuilds everything.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Uses members it gets from PopupController: model, title, message, leftButton, rightButton,
/// leftLabel, rightLabel and mainPopUpSlider.
/// </summary>
public class StorePopupController : PopupController
{
    //-------------------------------------------------------------------------
    public class Model : PopupDataModel
    {
        /// <summary>
        /// Replaced in place by the next and previous step-up buttons before Initialize runs again.
        /// </summary>
        public BaseOfferDM              offerDM;
        /// <summary>
        /// Called from PurchaseCoroutine with the shown offer and the chosen currency id, once the
        /// user confirms and the slide-out has finished.
        /// </summary>
        public Action<BaseOfferDM, string>  purchaseCb;
        /// <summary>
        /// Called after a daily cooldown has been cancelled on the server and the timer has been
        /// refreshed.
        /// </summary>
        public Action                   timerCb;
    }

    //-------------------------------------------------------------------------
    [Serializable]
    public struct CurrencyAmountItem
    {
        /// <summary>
        /// Its asset is switched to the token's icon by ConfigureTokenLabel. The label next to it
        /// shows the user's balance of that token.
        /// </summary>
        public CurrencyProxy proxy;
        public UILabel label;
    }

    /// <summary>
    /// One list of offer items. itemPos acts as a cursor: each placed item goes to its position,
    /// and the cursor then moves by itemSize in the list's direction.
    /// </summary>
    [Serializable]
    public struct PackList
    {
        public GameObject                   container;
        public StorePopupListItemController prefab;
        public Transform                    prefabContainer;
        public Transform                    itemPos;
        /// <summary>
        /// Spacing between items, in local units. For the gacha strip it is also the distance
        /// covered by one scroll step.
        /// </summary>
        public float                        itemSize;

        /// <summary>
        /// Filled in Awake from itemPos, so every rebuild starts the cursor from the same place.
        /// </summary>
        [HideInInspector]
        public Vector3 initialPosition;
    }

    /// <summary>
    /// The title key and the objects shown for one step state. contents is used for steps with a
    /// purchase limit, infiniteContents for steps without one.
    /// </summary>
    [Serializable]
    public struct StepContent
    {
        public string titleLocKey;
        public GameObject[] contents;
        public GameObject[] infiniteContents;
    }
    
    [Serializable]
    public struct StepUpContents
    {
        /// <summary>
        /// Where the viewed step sits relative to the user's current step. None means there is no
        /// step-up offer, and every listed object is hidden.
        /// </summary>
        enum StepUpState 
        { 
            None, 
            AlreadyPurchased, 
            Current, 
            NotYetAvailable
        }

        /// <summary>
        /// Used as the title only when the viewed step is the current one and has no purchase
        /// limit.
        /// </summary>
        private const string infinitePurchasesLeftTitleLocKey = "stepUpStorePopUpTitle_NoPurchaseLimitStep";

        public GameObject container;
        public UILabel currentStepLabel;
        public UILabel stepTitle;
        public UILabel purchasesLeftLabel;
        public UIButton backButton;
        public UIButton nextButton;
        public StepContent alreadyPurchasedContent;
        public StepContent currentStepContent;
        public StepContent notAvailableContent;

        /// <summary>
        /// Passing null, as the daily offer path does, hides the whole step-up section.
        /// </summary>
        public void Config(StoreOfferDM offer)
        {
            // Visibility depends on stepUpStoreOffer alone, so a plain store offer also hides the
            // section.
            bool shouldShow = offer != null && offer.stepUpStoreOffer != null;
            
            // Both a zero scale and deactivation are used to hide the container.
            container.transform.localScale = shouldShow ? Vector3.one : Vector3.zero;
            container.SetActive(shouldShow);
            backButton.gameObject.SetActive(shouldShow);
            nextButton.gameObject.SetActive(shouldShow);

            if(shouldShow)
            {
                bool isInfinite = offer.stepUpOffer.isInfinite;

                container.transform.localScale = Vector3.one;
                // Step indexes start at zero but the label counts from one, so index 0 shows as
                // step 1.
                currentStepLabel.SetLocalizationParameters(offer.stepUpOffer.index + 1);

                // A step with no limit shows a localized word. Otherwise the label shows the
                // purchases left in this loop, e.g. a limit of 3 with 1 bought shows 2.
                if(isInfinite)
                    purchasesLeftLabel.SetLocalizationParameters(BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("stepUpStorePopUp_infinitePurchasesLeftValue"));
                else
                    purchasesLeftLabel.SetLocalizationParameters(offer.stepUpOffer.purchaseLimit - offer.stepUpStoreOffer.GetStepPurchaseTimesInLoop(offer.stepUpOffer));

                int currentIndex = offer.stepUpStoreOffer.currentStepUpOfferIndex;
                int myIndex = offer.stepUpOffer.index;

                // Back is disabled on the first step and Next on the last. With 4 steps, index 3
                // disables Next.
                backButton.isEnabled = myIndex > 0;
                nextButton.isEnabled = myIndex < offer.stepUpStoreOffer.steps.Length -1;
                
                StepUpState stepUpState = StepUpState.None;
                
                // Compares the user's current step with the viewed one. If the current step is 2,
                // viewing 1 gives AlreadyPurchased and viewing 3 gives NotYetAvailable.
                if (currentIndex > myIndex)
                {
                    //we already have is
                    stepUpState = StepUpState.AlreadyPurchased;
                }
                else if (currentIndex == myIndex)
                {
                    //this step is the current one
                    stepUpState = StepUpState.Current;
                }
                else if (currentIndex < myIndex)
                {
                    //this is a future step
                    stepUpState = StepUpState.NotYetAvailable;
                }

                string stepUpTitleLocKey = string.Empty;
                // The empty string set above is always overwritten here.
                stepUpTitleLocKey = GetStepUpTitleLabelByState(stepUpState, isInfinite);

                stepTitle.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(stepUpTitleLocKey);
                UpdateContentsByState(stepUpState, isInfinite);
            }
            else
            {
                // With None, every SetActive condition below is false, so every listed object is
                // switched off.
                UpdateContentsByState(StepUpState.None, false);
            }
        }

        /// <summary>
        /// Returns a localization key. The override for steps with no limit applies only to the
        /// Current state, and None returns an empty key.
        /// </summary>
        private string GetStepUpTitleLabelByState(StepUpState stepUpState, bool isInfinite)
        {
            if(isInfinite && stepUpState == StepUpState.Current)
                return  infinitePurchasesLeftTitleLocKey;

            switch (stepUpState)
            {
                case StepUpState.AlreadyPurchased:
                    return alreadyPurchasedContent.titleLocKey;
                case StepUpState.Current:
                    return currentStepContent.titleLocKey;
                case StepUpState.NotYetAvailable:
                    return notAvailableContent.titleLocKey;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// One GameObject may appear in several lists. The lists are handled in a fixed order:
        /// already-purchased, current and not-available, each plain list before its infinite list.
        /// Once an earlier list has switched an object on, later lists skip it so they can't switch
        /// it off again. An object switched off earlier can still be switched on later. Example: a
        /// badge listed in both currentStepContent.contents and notAvailableContent.contents, with
        /// state Current and a limited step, is turned on by the first of these lists and left
        /// alone by the second.
        /// </summary>
        private void UpdateContentsByState(StepUpState stepUpState, bool isInfinite)
        {
            HashSet<GameObject> alreadySet = new HashSet<GameObject>();
            
            if(alreadyPurchasedContent.contents != null)
            {
                foreach(var content in alreadyPurchasedContent.contents)
                {
                    // Nothing is in the set yet, so this first list sets every object without the
                    // skip check.
                    content.SetActive(stepUpState == StepUpState.AlreadyPurchased && !isInfinite);
                    alreadySet.Add(content);
                }
            }

            if(alreadyPurchasedContent.infiniteContents != null)
            {
                foreach(var content in alreadyPurchasedContent.infiniteContents)
                {
                    // The skip applies only to objects that are still active. An object switched
                    // off earlier is evaluated again.
                    if(alreadySet.Contains(content) && content.activeSelf)
                    	continue;

                    content.SetActive(stepUpState == StepUpState.AlreadyPurchased && isInfinite);

                    if(!alreadySet.Contains(content))
                        alreadySet.Add(content);
                }
            }

            if(currentStepContent.contents != null)
            {
                foreach(var content in currentStepContent.contents)
                {
                    if(alreadySet.Contains(content) && content.activeSelf)
                    	continue;

                    content.SetActive(stepUpState == StepUpState.Current && !isInfinite);

                    if(!alreadySet.Contains(content))
                        alreadySet.Add(content);
                }
            }
            
            if(currentStepContent.infiniteContents != null)
            {
                foreach (var content in currentStepContent.infiniteContents)
                {
                    if(alreadySet.Contains(content) && content.activeSelf)
                    	continue;

                    content.SetActive(stepUpState == StepUpState.Current && isInfinite);

                    if(!alreadySet.Contains(content))
                        alreadySet.Add(content);
                }
            }

            if (notAvailableContent.contents != null)
            {
                foreach (var content in notAvailableContent.contents)
                {
                    if(alreadySet.Contains(content) && content.activeSelf)
                    	continue;

                    content.SetActive(stepUpState == StepUpState.NotYetAvailable && !isInfinite);

                    if(!alreadySet.Contains(content))
                        alreadySet.Add(content);
                }
            }

            if (notAvailableContent.infiniteContents != null)
            {
                foreach (var content in notAvailableContent.infiniteContents)
                {
                    if(alreadySet.Contains(content) && content.activeSelf)
                    	continue;

                    content.SetActive(stepUpState == StepUpState.NotYetAvailable && isInfinite);

                    if(!alreadySet.Contains(content))
                        alreadySet.Add(content);
                }
            }

            // The set is local and is rebuilt on every call.
            alreadySet.Clear();
        }
    }

    //-------------------------------------------------------------------------
    [Header("Currencies")]
    public CurrencyAmountItem[] amountItems;

    [Header("Main Content")]
    public UIDraggableCamera    contentCamera;
    public Transform            contentCameraTop;
    /// <summary>
    /// Placed in Awake exactly one viewport height below contentCameraTop.
    /// </summary>
    public Transform            contentCameraBottom;
    public StepUpContents       stepUpContents;
    public PackList             gachaPackList;
    public PackList             rewardPackList;
    public UILabel              gachaSubtitleLabel;
    /// <summary>
    /// Scroll duration per one-item step is the number of created items divided by this value. For
    /// example, 6 items at 50 give 0.12 seconds per step.
    /// </summary>
    public float                gachaPackListSpeed = 50f;

    [Header("Buttons and timers")]
    public CurrencyProxy        leftCurrencyProxy;
    public CurrencyProxy        rightCurrencyProxy;
    /// <summary>
    /// Cooldown display for daily offers. When it is visible, the right button is hidden.
    /// </summary>
    public GameObject           timerContainer;
    public TimerController      timer;
    /// <summary>
    /// Expiry display for store offers. Its on and off children switch depending on whether the
    /// offer has already ended.
    /// </summary>
    public GameObject           expirationTimerContainer;
    public GameObject           expirationOnContainer;
    public GameObject           expirationOffContainer;
    public TimerController      expirationTimer;

    [Header("Sliders")]
    public SlidingModalsManager     sliderManager;
    public RewardHelpModalController  helpSlider;

    /// <summary>
    /// Copy of model cast to Model. The step-up buttons write it back to model after changing the
    /// offer.
    /// </summary>
    Model       popupModel;
    /// <summary>
    /// Currency of the right button. secondaryCurrencyId below belongs to the left button. Both are
    /// used to look up prices when the user confirms.
    /// </summary>
    string      mainCurrencyId;
    string      secondaryCurrencyId;
    /// <summary>
    /// Set by UpdateTimer. CancelCooldown checks it again because the cooldown may have ended while
    /// the confirmation popup was open.
    /// </summary>
    bool        timerActive;

    /// <summary>
    /// A shuffled copy of the gacha set's rewards. gachaListIndex holds the entry most recently
    /// placed in the scrolling strip.
    /// </summary>
    List<RewardItem>                    gachaList;
    int                                 gachaListIndex;
    /// <summary>
    /// An empty key means no guaranteed gacha. When a key is present, it is added as the last item
    /// of the reward list, created with a null RewardItem.
    /// </summary>
    KeyValuePair<string, AssetBundleInfo>   guaranteedGacha;

    /// <summary>
    /// Its two corners give the visible width and height used for sizing the lists.
    /// </summary>
    ScrollableListViewport              contentViewport;
    
    /// <summary>
    /// A looping tween for the gacha strip. It is killed before each rebuild so two loops never
    /// move the same container.
    /// </summary>
    Tweener                             rewardsScrollTween;
    bool IsInTutorial
    {
        // True only while the tutorial is not finished and its current step is the store popup.
        get { return TutorialState.IsDone == false && TutorialState.currentStep == TutorialState.Step.Store_Popup; }
    }

    //-------------------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();

        gachaList   = new List<RewardItem>();

        // Decremented in OnDestroy.
        PopupManager.popupIdCounter++;

        // One unit above the popup camera, so the lists render over the popup background.
        contentCamera.camera.depth = this.camera.depth + 1.0f;

        contentViewport = contentCamera.GetComponent<ScrollableListViewport>();
        // Example: corners at y 200 and y -300 give a height of 500, so the bottom marker goes 500
        // units below the top marker.
        float viewportHeight = Mathf.Abs(contentViewport.corner2.localPosition.y - contentViewport.corner1.localPosition.y);
        contentCameraBottom.localPosition = contentCameraTop.localPosition + viewportHeight * Vector3.down;

        // Both timers stay hidden until a Configure overload decides which one applies.
        timerContainer.SetActive(false);
        expirationTimerContainer.SetActive(false);

        foreach (var amountItem in amountItems)
        {
            // Token slots that no currency fills stay blank.
            amountItem.label.text = string.Empty;
        }

        // Captured before any list has moved its cursor.
        rewardPackList.initialPosition      = rewardPackList.itemPos.localPosition;
        gachaPackList.initialPosition       = gachaPackList.itemPos.localPosition;
    }

    protected override void Start()
    {
        // All configuration waits for the OnlineReady state.
        InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        // In the editor with no model, this asks to go online once boot is ready, so the
        // OnlineReady callback above can fire.
        if (model == null && Application.isEditor)
        {
            InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    /// <summary>
    /// Also called again by the step-up navigation buttons. Each run reconfigures the buttons and
    /// rebuilds the lists from scratch.
    /// </summary>
    void Initialize()
    {
        popupModel = model as Model;

        // The editor fallback uses the current step of the first step-up offer whose store offer
        // is in the SPECIAL category.
        if (popupModel == null && Application.isEditor)
        {
            popupModel          = new Model();
            popupModel.offerDM  = ClientDataModel.current.stepUpStoreOffersDM.FirstOrDefault(w => w.Value.currentStepUpOffer.storeOfferDM.baseCategory == OfferCategory.SPECIAL).Value.currentStepUpOffer.storeOfferDM;
        }

        // Without an offer, both buttons are hidden and no list is built.
        if (popupModel == null || popupModel.offerDM == null)
        {
            LCD.Log.Warning("Offer is null!!!!!");
            RemoveButtons();
            return;
        }

        var baseOffer = popupModel.offerDM;

        // Dispatches on the runtime type. Any other offer class is logged and leaves the popup
        // without buttons.
        if (baseOffer is StoreOfferDM)
        {
            Configure(baseOffer as StoreOfferDM);
        }
        else if (baseOffer is DailyStoreOfferDM)
        {
            Configure(baseOffer as DailyStoreOfferDM);
        }
        else
        {
            LCD.Log.Error("Unknown store offer class");
            RemoveButtons();
        }

        // Runs after either Configure overload, and also on the error path where the type is
        // unknown.
        gameObject.SetForceSide(baseOffer.baseForceSide);
    }

    void OnDestroy()
    {
        // Removing a handler that was never added does nothing, so both removals are harmless.
        timer.onReachedZero -= UpdateTimer;
        expirationTimer.onReachedZero -= UpdateExpirationTimer;

        PopupManager.popupIdCounter--;
    }
    
    void RemoveButtons()
    {
        leftButton.SetActive(false);
        rightButton.SetActive(false);
    }

    /// <summary>
    /// Handles plain and step-up store offers. It returns early when no currency is configured, and
    /// in that case the step-up section, timer and lists are not set up.
    /// </summary>
    void Configure(StoreOfferDM offer)
    {
        title.text  = offer.name;
        message.text = offer.description;

        int currencyAlternativesCount = offer.currencyAlternatives.Length;
        if (currencyAlternativesCount == 0)
        {
            LCD.Log.Error("No currency alternative for offerId {0}", offer.id);
            RemoveButtons();
            return;
        }


        stepUpContents.Config(offer);
        
        // Runs before the availability check, so an expired offer removes its buttons here. The
        // available branch below can switch the right and left buttons back on.
        UpdateExpirationTimer(offer);

        // A non-step-up offer is always buyable. A step-up step is buyable only when it is the
        // user's current step, so past and future steps show no buttons.
        bool isAvailable = offer.stepUpStoreOffer == null || offer.stepUpStoreOffer.currentStepUpOfferIndex == offer.stepUpOffer.index;
        // Reset on every run, so a guaranteed gacha from a previously viewed step does not carry
        // over.
        guaranteedGacha = new KeyValuePair<string, AssetBundleInfo>();
        if (isAvailable)
        {
            rightButton.SetActive(true);

            // The first alternative drives the right button. The sale price is used only when this
            // currency is the offer's sale currency.
            var currency    = offer.currencyAlternatives[0];
            mainCurrencyId  = currency.currencyId;
            rightLabel.text = currency.GetCurrentAmount(offer.saleCurrencyId == mainCurrencyId).ToString();
            StartCoroutine(rightCurrencyProxy.ChangeAssetCoroutine(mainCurrencyId));

            // Token slots are filled in order. If the main currency is not a token, the secondary
            // currency's token takes slot 0 instead of slot 1.
            int tokenLabelIndex = 0;
            if (ConfigureTokenLabel(mainCurrencyId, tokenLabelIndex))
            {
                ++tokenLabelIndex;
            }

            // A second alternative is optional. Without one, the left button is hidden.
            currency = offer.currencyAlternatives.Length > 1 ? offer.currencyAlternatives[1] : null;
            leftButton.SetActive(currency != null);
            if (currency != null)
            {
                secondaryCurrencyId = currency.currencyId;
                leftLabel.text      = currency.GetCurrentAmount(offer.saleCurrencyId == secondaryCurrencyId).ToString();
                StartCoroutine(leftCurrencyProxy.ChangeAssetCoroutine(secondaryCurrencyId));
                ConfigureTokenLabel(secondaryCurrencyId, tokenLabelIndex);
            }
            else if(offer.stepUpStoreOffer == null)
            {
                CenterRightButton();
            }

            if (!string.IsNullOrEmpty(offer.guaranteed_GachaId))
            {
                guaranteedGacha = new KeyValuePair<string, AssetBundleInfo>(
                    offer.guaranteed_GachaId,
                    new AssetBundleInfo
                        {
                            assetName   = offer.guaranteedGachaAssetName,
                            bundleId    = offer.guaranteedGachaBundleId
                        }
                    );
            }
        }
        else
        {
            rightButton.SetActive(false);
            leftButton.SetActive(false);
        }

        // The lists are built even when the step can't be bought, so past and future steps still
        // show their contents.
        ConfigureTables(offer.regular_GachaId, offer.rewardSetId);
    }

    /// <summary>
    /// Moves the right button's x to the midpoint between the two buttons, e.g. right at 200 and
    /// left at -200 gives 0. The y and z values are kept.
    /// </summary>
    void CenterRightButton()
    {
        var currentPos      = rightButton.transform.localPosition;
        currentPos.x        = (rightButton.transform.localPosition.x +  leftButton.transform.localPosition.x) / 2f;
        rightButton.transform.localPosition = currentPos;
    }

    /// <summary>
    /// The onReachedZero handler. It removes itself first because the overload below adds it again
    /// when the offer is still running.
    /// </summary>
    void UpdateExpirationTimer()
    {
        expirationTimer.onReachedZero -= UpdateExpirationTimer;
        UpdateExpirationTimer(popupModel.offerDM as StoreOfferDM);
    }

    /// <summary>
    /// An endTimeTs of zero or less means the offer never expires, and the expiry display is
    /// hidden.
    /// </summary>
    void UpdateExpirationTimer(StoreOfferDM offer)
    {
        expirationTimerContainer.SetActive(offer.endTimeTs > 0);

        if (offer.endTimeTs > 0)
        {
            bool hasExpired = offer.hasExpired;

            expirationOffContainer.SetActive(hasExpired);
            expirationOnContainer.SetActive(!hasExpired);

            // An expired offer loses both buttons and starts no countdown.
            if(hasExpired)
            {
                RemoveButtons();
            }
            else
            {
                expirationTimer.SetEndTime(offer.endTimeTs);
                expirationTimer.onReachedZero += UpdateExpirationTimer;
            }
        }
    }

    /// <summary>
    /// Daily offers cost nothing up front: the left button is hidden and the right label shows a
    /// localized free text.
    /// </summary>
    void Configure(DailyStoreOfferDM offer)
    {
        leftButton.SetActive(false);

        title.text      = offer.name;
        message.text    = offer.description;
        rightLabel.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("StorePopup_Free");

        // Passing null hides the step-up section.
        stepUpContents.Config(null);

        // Slot 0 shows the user's balance of the currency that can cancel the cooldown, if that
        // currency is a token.
        ConfigureTokenLabel(offer.currencyId, 0);
        CenterRightButton();

        if (!string.IsNullOrEmpty(offer.guaranteed_GachaId))
        {
            guaranteedGacha = new KeyValuePair<string, AssetBundleInfo>(
                offer.guaranteed_GachaId,
                new AssetBundleInfo
                    {
                        assetName   = offer.guaranteedGachaAssetName,
                        bundleId    = offer.guaranteedGachaBundleId
                    }
                );
        }

        ConfigureTables(offer.regular_GachaId, offer.rewardSetId);
        // Decides whether the right button or the cooldown timer is shown.
        UpdateTimer(offer);
    }

    /// <summary>
    /// The cooldown onReachedZero handler. It removes itself before the overload can add it again.
    /// </summary>
    void UpdateTimer()
    {
        timer.onReachedZero -= UpdateTimer;
        UpdateTimer(popupModel.offerDM as DailyStoreOfferDM); 
    }

    /// <summary>
    /// Reads the next availability time from the user's purchase of this offer. With no purchase it
    /// is 0, so there is no cooldown. Example: next at 1000 and server time at 900 means 100
    /// seconds left, so the button is hidden and the timer shown.
    /// </summary>
    void UpdateTimer(DailyStoreOfferDM dailyOffer)
    {
        Purchase dailyOfferPurchase = UserProfileManager.instance.userProfile.purchases.TryGetValue(dailyOffer.id);
        var availabilityTs      = dailyOfferPurchase == null ? 0 : dailyOfferPurchase.nextAvailabilityTs;
        timerActive             = (availabilityTs - TimeUtility.ServerTs) > 0;
        rightButton.SetActive(!timerActive);
        timerContainer.SetActive(timerActive);

        if (timerActive)
        {
            timer.SetEndTime(availabilityTs);
            timer.onReachedZero += UpdateTimer;
        }
    }

    /// <summary>
    /// Fills a slot only if the currency is known, is a TOKEN and the slot exists. The boolean
    /// result tells the caller whether to move to the next slot.
    /// </summary>
    bool ConfigureTokenLabel(string tokenId, int index)
    {
        var currency = ClientDataModel.current.currenciesDM.TryGetValue(tokenId);
        if (currency != null && currency.currencyType == CurrencyType.TOKEN && index < amountItems.Length)
        {
            StartCoroutine(amountItems[index].proxy.ChangeAssetCoroutine(tokenId));
            var amount = UserProfileManager.instance.userProfile.currencies.TryGetValue(tokenId);
            amountItems[index].label.text = amount.ToString();
            return true;
        }

        return false;
    }

    void ConfigureTables(string gachaSetId, string rewardSetId)
    {
        // Stops any scroll loop left from an earlier Initialize before the gacha children are
        // destroyed.
        if(rewardsScrollTween != null)
        {
            HOTween.Kill(rewardsScrollTween);
            rewardsScrollTween = null;
        }

        bool shouldShowGacha    = !string.IsNullOrEmpty(gachaSetId);
        // The reward list is shown for a reward set or for a guaranteed gacha, even when there is
        // no reward set.
        bool shouldShowRewards  = !string.IsNullOrEmpty(rewardSetId) || !string.IsNullOrEmpty(guaranteedGacha.Key);

        // A list that isn't shown is scaled to (1,0,0), which collapses its height, and is also
        // deactivated.
        gachaPackList.container.transform.localScale    = shouldShowGacha ? Vector3.one : Vector3.right;

        rewardPackList.container.transform.localScale   = shouldShowRewards ? Vector3.one : Vector3.right;

        gachaPackList.container.SetActive(shouldShowGacha);
        rewardPackList.container.SetActive(shouldShowRewards);

        // Only lists that will be shown are cleared and have their cursor reset.
        if (shouldShowGacha)
        {
            gachaPackList.prefabContainer.DestroyChildren();
            gachaPackList.itemPos.localPosition = gachaPackList.initialPosition;
        }

        if (shouldShowRewards)
        {
            rewardPackList.prefabContainer.DestroyChildren();
            rewardPackList.itemPos.localPosition = rewardPackList.initialPosition;
        }

        // In the tutorial, a matching reward id uses the hard-coded tutorial items. No gacha strip
        // and no other rewards are built while the tutorial is running.
        if (IsInTutorial && rewardSetId == TutorialHardcodeManager.tutorialOfferReward.id)
        {
            foreach (RewardItem item in TutorialHardcodeManager.tutorialOfferReward.rewardItems)
                ConfigureInstance(ref rewardPackList, item, Vector3.down);
        }
        else
        {
            if (!IsInTutorial && shouldShowGacha)
            {
                var gachaSetDM = ClientDataModel.current.gachaDM.TryGetValue(gachaSetId);
                if (gachaSetDM == null)
                {
                    LCD.Log.Error("Couldn't find gacha set for {0}", gachaSetId);
                }
                else
                {
                    gachaSubtitleLabel.text       = gachaSetDM.subtitle;

                    // The copy is reordered by swapping each index with a randomly chosen one, so
                    // the strip's order changes between builds.
                    gachaList.Clear();
                    gachaList.AddRange(gachaSetDM.rewards);
                    var rnd = new System.Random();
                    for (var i=0; i<gachaList.Count; ++i)
                    {
                        var randomIndex = rnd.Next(gachaList.Count);
                        var temp        = gachaList[randomIndex];
                        gachaList[randomIndex] = gachaList[i];
                        gachaList[i]    = temp;
                    }

                    // Visible width from the viewport corners, compared with the total length of
                    // the strip.
                    float viewportWidth = Mathf.Abs(contentViewport.corner2.localPosition.x - contentViewport.corner1.localPosition.x);
                    float gachaMinSize  = gachaPackList.itemSize * gachaSetDM.rewards.Count;

                    // Moves the cursor half an item to the right before the first placement.
                    gachaPackList.itemPos.AddLocalPosition(0.5f * gachaPackList.itemSize * Vector3.right);

                    // When all rewards fit, e.g. 4 items of 100 in a width of 500, they are placed
                    // once and nothing scrolls.
                    if (gachaMinSize <= viewportWidth)
                    {
                        //no scroll
                        foreach (RewardItem item in gachaList)
                            ConfigureInstance(ref gachaPackList, item, Vector3.right);
                    }
                    else
                    {
                        //horizontal scroll

                        //create enough items to fill the screen
                        int numberOfElements = (viewportWidth / gachaPackList.itemSize).CeilToInt() + 1;
                        // Creates ceil(width / itemSize) + 1 items, e.g. a width of 500 with size
                        // 120 gives 6. Indexes wrap with modulo, so a short list repeats entries,
                        // and gachaListIndex ends on the last entry placed.
                        for (int i=0; i<numberOfElements; ++i)
                        {
                            gachaListIndex = i%gachaList.Count;
                            ConfigureInstance(ref gachaPackList, gachaList[gachaListIndex], Vector3.right);
                        }

                        //move back by one element
                        gachaPackList.itemPos.AddLocalPosition(gachaPackList.itemSize * Vector3.left);

                        //setup tween
                        int currentChildCount = 0;

                        // Each loop moves the container one item to the left and restarts. When a
                        // step completes, every child is shifted one item left and the oldest
                        // child is reused for the next entry. This keeps the strip moving without
                        // a visible jump.
                        var tweenParms = new TweenParms();
                        tweenParms.Prop("localPosition", gachaPackList.prefabContainer.localPosition + (gachaPackList.itemSize * Vector3.left));
                        // -1 loops forever, and each loop restarts from the container's starting
                        // position.
                        tweenParms.Loops(-1, LoopType.Restart);
                        tweenParms.Ease(EaseType.Linear);
                        tweenParms.OnStepComplete(() =>
                                                  {
                                                      // Children are reused in the order they were
                                                      // created, so the child at this index is the one
                                                      // that has scrolled off on the left.
                                                      var obj = gachaPackList.prefabContainer.GetChild(currentChildCount).gameObject;
                                                      var line = obj.GetComponent<StorePopupListItemController>();

                                                      foreach(Transform child in gachaPackList.prefabContainer)
                                                          child.AddLocalPosition(gachaPackList.itemSize * Vector3.left);

                                                      // Moves to the next shuffled entry and wraps, e.g.
                                                      // with 3 rewards, index 2 goes back to 0.
                                                      gachaListIndex = ++gachaListIndex % gachaList.Count;
                                                      // A zero direction keeps the cursor still, so every
                                                      // reused child lands in the same last slot, which
                                                      // the cursor was moved back to earlier.
                                                      ConfigureInstance(ref gachaPackList, gachaList[gachaListIndex], Vector3.zero, line);

                                                      currentChildCount = ++currentChildCount;

                                                      // Wraps the reuse index after the last child.
                                                      if (currentChildCount >= gachaPackList.prefabContainer.childCount)
                                                          currentChildCount = 0;
                                                  });

                        if(rewardsScrollTween != null)
                            HOTween.Kill(rewardsScrollTween);

                        // The duration is for one loop, which moves the strip by one item.
                        rewardsScrollTween = HOTween.To(gachaPackList.prefabContainer, 1f * numberOfElements / gachaPackListSpeed, tweenParms);
                    }
                }
            }

            // Items of the reward set go first, downward. The guaranteed gacha, if present, is
            // added after them.
            if (!IsInTutorial && shouldShowRewards)
            {
                if (!string.IsNullOrEmpty(rewardSetId))
                {
                    RewardSetDM offerReward = ClientDataModel.current.storeRewardsDM.TryGetValue(rewardSetId);
                    if (offerReward == null)
                    {
                        LCD.Log.Error("Couldn't find reward set for {0}", rewardSetId);
                    }
                    else
                    {
                        foreach (RewardItem item in offerReward.rewardItems)
                            ConfigureInstance(ref rewardPackList, item, Vector3.down);
                    }
                }

                if (!string.IsNullOrEmpty(guaranteedGacha.Key))
                {
                    // The null reward makes the item overload configure the guaranteed gacha
                    // instead of a RewardItem.
                    ConfigureInstance(ref rewardPackList, null, Vector3.down);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new list item under the container on the container's layer. The added drag
    /// component makes dragging an item scroll the content camera, and a click on it opens the
    /// reward help modal.
    /// </summary>
    void ConfigureInstance(ref PackList packList, RewardItem r, Vector3 dir)
    {
        var instance                    = Instantiate(packList.prefab) as StorePopupListItemController;
        packList.prefabContainer.MakeChild(instance.transform, packList.container.layer);

        var dCamera                     = instance.gameObject.AddComponent<UIDragCamera>();
        dCamera.draggableCamera         = contentCamera;

        instance.onClickAction          = OnRewardClick;

        ConfigureInstance(ref packList, r, dir, instance);
    }

    /// <summary>
    /// Places an existing item at the cursor and then moves the cursor by itemSize in dir. For
    /// example, Vector3.down with a size of 80 puts the next item 80 units lower.
    /// </summary>
    void ConfigureInstance(ref PackList packList, RewardItem r, Vector3 dir, StorePopupListItemController item)
    {
        item.transform.position         = packList.itemPos.position;
        
        if (r == null)
        {
            // The guaranteed gacha is configured from its id and bundle info instead of a
            // RewardItem.
            item.Configure(guaranteedGacha.Key, guaranteedGacha.Value, popupModel.offerDM.baseForceSide);
        }
        else
        {
            item.Configure(r, popupModel.offerDM.baseForceSide);
        }

        packList.itemPos.AddLocalPosition(packList.itemSize * dir);
    }

    void OnRewardClick(RewardItem rewardItem)
    {
        // Without a help modal, the click is only logged.
        if (helpSlider == null)
        {
            Debug.LogError("Missing reward help modal controller");
            return;
        }

        helpSlider.Configure(rewardItem, false);
    }

    /// <summary>
    /// The price shown is that of the secondary currency. The base handler and the purchase run
    /// only if the user confirms. With no model the price stays 0.
    /// </summary>
    public override void OnLeftButton()
    {
        string title            = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Title");
        string message          = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Message");
        int price               = 0;

        if (popupModel != null)
        {
            price = popupModel.offerDM.GetPriceFromCurrency(secondaryCurrencyId);
        }

        PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title, message, secondaryCurrencyId , price,
                                                                   () =>
                                                                   {
                                                                       base.OnLeftButton();
                                                                       StartCoroutine(PurchaseCoroutine(secondaryCurrencyId));
                                                                   }, SceneRegistry.PurchaseConfirmationPopupScene));
    }

    public override void OnRightButton()
    {
        // Advances the tutorial on the tap itself, before the user confirms or cancels.
        if (IsInTutorial)
        {
            TutorialState.Advance();
        }

        string title            = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Title");
        string message          = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("PurchaseConfirmation_Message");
        int price               = 0;

        if (popupModel != null)
        {
            // The price shown is that of the main currency. The base handler and the purchase
            // below run only if the user confirms.
            price = popupModel.offerDM.GetPriceFromCurrency(mainCurrencyId);
        }

        PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title , message, mainCurrencyId , price,
                                                                   () =>
                                                                   {
                                                                       base.OnRightButton();
                                                                       StartCoroutine(PurchaseCoroutine(mainCurrencyId));
                                                                   }, SceneRegistry.PurchaseConfirmationPopupScene));
    }

    /// <summary>
    /// Waits for the slider's hide delay and then until it is back in its Start state, so the
    /// purchase callback runs only after the popup has slid away.
    /// </summary>
    IEnumerator PurchaseCoroutine(string currencyId)
    {
        if (mainPopUpSlider != null)
        {
            yield return new WaitForSeconds(mainPopUpSlider.hideDelay);
            while (mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.Start)
            {
                yield return null;
            }
        }

        if (popupModel != null && popupModel.purchaseCb != null)
        {
            popupModel.purchaseCb.Invoke(popupModel.offerDM, currencyId);
        }
        else
        {
            LCD.Log.Error("Null callback!!!");
        }
    }

    /// <summary>
    /// Lets the user pay to skip a daily cooldown. The price is the offer's full amount with no
    /// sale.
    /// </summary>
    public void OnTimerButton()
    {
        var offer   = popupModel.offerDM as DailyStoreOfferDM;
        if (offer == null)
        {
            LCD.Log.Warning("Can't tap timer because offer {0} is not daily", popupModel.offerDM.baseId);
            return;
        }

        if (string.IsNullOrEmpty(offer.currencyId))
        {
            LCD.Log.Warning("No cooldown currency defined for offer {0}", offer.id);
            return;
        }

        var alt = new CurrencyAlternativeDM
        {
            currencyId  = offer.currencyId,
            amount      = offer.amount,
            saleAmount  = 0
        };

        var title   = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("StorePopup_CancelCooldownTitle");
        var message = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get("StorePopup_CancelCooldownMessage");

        PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title , message, alt.currencyId, alt.amount, () => CancelCooldown(alt), SceneRegistry.PurchaseConfirmationPopupScene));
    }

    void CancelCooldown(CurrencyAlternativeDM alt)
    {
        // Checked again here because the cooldown may have ended while the confirmation was open.
        if (!timerActive)
        {
            LCD.Log.Warning("Offer {0} is not on cooldown!!!", popupModel.offerDM.baseId);
            return;
        }

        if (!alt.IsAvailable(false))
        {
            // When the alternative reports it is not available, the user is shown the
            // not-enough-currency message for that currency and no server call is made.
            IAPManager.instance.ShowNotEnoughCurrency(alt.currencyId);
            return;
        }

        SessionManager.instance.CooldownDailyOffer(popupModel.offerDM.baseId, (resp) =>
                                                {
                                                    // Only the asc currency triggers a local balance
                                                    // update, by the negative of the offer's price in
                                                    // that currency.
                                                    if (alt.currencyId == KnownCurrency.asc.ToString())
                                                    {
                                                        StartCoroutine(IAPManager.instance.UpdateHardCurrency(-popupModel.offerDM.GetPriceFromCurrency(alt.currencyId)));
                                                    }

                                                    Reporting.RefreshSpin(popupModel.offerDM.baseId, alt);
                                                    // The parameterless overload removes the old handler
                                                    // before refreshing, so handlers don't stack up.
                                                    UpdateTimer();
                                                    
                                                    if (popupModel.timerCb != null)
                                                        popupModel.timerCb();
                                                });
    }

    /// <summary>
    /// Every link up to the next step's store offer must exist. Otherwise the call is logged and
    /// ignored.
    /// </summary>
    public void OnNextStepUpOfferButton()
    {
        var offer = popupModel.offerDM as StoreOfferDM;

        if(offer == null 
           || offer.stepUpOffer == null 
           || offer.stepUpOffer.nextStepOffer == null
           || offer.stepUpOffer.nextStepOffer.storeOfferDM == null)
        {            
            LCD.Log.Warning("Invalid call to NextStepUpOffer. there is no next step or stepUpOffer is invalid. OfferId: {0}", popupModel.offerDM != null ? popupModel.offerDM.baseId : "unknown");
            return;
        }

        popupModel.offerDM = offer.stepUpOffer.nextStepOffer.storeOfferDM;
        // Written back so model and popupModel refer to the same data when Initialize casts model
        // again.
        this.model = popupModel;

        // Rebuilds the buttons, step-up section, timers and lists for the new step.
        Initialize();
    }

    /// <summary>
    /// Mirrors the next-step handler, using the previous step's store offer instead.
    /// </summary>
    public void OnPreviousStepUpOfferButton()
    {
        var offer = popupModel.offerDM as StoreOfferDM;

        if(offer == null 
           || offer.stepUpOffer == null 
           || offer.stepUpOffer.previousStepOffer == null
           || offer.stepUpOffer.previousStepOffer.storeOfferDM == null)
        {            
            LCD.Log.Warning("Invalid call to PreviousStepUpOffer. there is no previous step or stepUpOffer is invalid. OfferId: {0}", popupModel.offerDM != null ? popupModel.offerDM.baseId : "unknown");
            return;
        }

        popupModel.offerDM = offer.stepUpOffer.previousStepOffer.storeOfferDM;
        this.model = popupModel;
        
        Initialize();
    }

    /// <summary>
    /// Back does nothing during the tutorial. Otherwise it first closes an open modal and closes
    /// the popup only when no modal is open.
    /// </summary>
    public override void OnBackButton()
    {
        if (IsInTutorial)
        {
            return;
        }

        if (sliderManager.isAnyModalActive)
        {
            sliderManager.HideActiveModal();
        }
        else
        {
            base.OnBackButton();
        }
    }

    /// <summary>
    /// With a modal open, all modals are hidden first and the base dismiss runs after their delay.
    /// </summary>
    public override void OnDismissButton()
    {
        if (sliderManager.isAnyModalActive)
        {
            sliderManager.HideEverythingWithDelay(base.OnDismissButton);
        }
        else
        {
            base.OnDismissButton();
        }
    }
}
