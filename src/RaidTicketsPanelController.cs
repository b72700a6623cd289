/*
 * Runs the raid panel for a mission: single or multiple ticket raids, a paid raid refresh, and the
 * countdown to the next raid period. Configure stores the mission, difficulty and energy cost,
 * then calls UpdateButtons, which recomputes button states and labels and schedules one refresh
 * for when the period resets. Profile update and energy-change events also call UpdateButtons. The
 * raid buttons check remaining raids, tickets and energy before sending the raid request, and with
 * no raids left offer a refresh instead.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class RaidTicketsPanelController : MonoBehaviour
{
    public AnimatedSlideWithOffset slider;
    public UIButton button1Ticket;
    public UIButton buttonMultipleTickets;
    public UILabel multipleTicketAmountLabel;
    public UILabel ticketsAmount;
    public UILabel buttonTicketsAmount;
    public UILabel remainingRaidsLabel;
    public UILabel unlockMultipleRaidsAtLabel;
    public UILabel currentEnergyLabel;
    public UILabel singleTicketEnergyLabel;
    public UILabel multipleTicketEnergyLabel;
    public TimerController refreshTimer;
    public CurrencyProxy[] ticketIcons;

    private PreBattlePopupController.Model preBattleModel;
    private MissionDM missionDM;
    private int difficulty;
    private int energyCost;
    /// <summary>
    /// Set before the raid request and cleared only inside its callback; while set, further raid
    /// button presses are ignored.
    /// </summary>
    private bool loading;
    
    public System.Action onCloseRaidSlider;
    public System.Action onGoToStore;

    void Start()
    {
        loading = false;
        // Both profile events route to UpdateButtons, so labels follow ticket, currency and energy
        // changes; OnDestroy removes the same handlers.
        UserProfileManager.instance.Updated += UpdateButtons;
        UserProfileManager.instance.userProfile.onPlayingEnergyChanged += UpdateButtons;
    }

    private void OnDestroy()
    {
        UserProfileManager.instance.Updated -= UpdateButtons;
        UserProfileManager.instance.userProfile.onPlayingEnergyChanged -= UpdateButtons;
        StopTimer();
    }

    public void Configure(PreBattlePopupController.Model _preBattleModel, int _difficulty, int _energyCost)
    {
        preBattleModel = _preBattleModel;
        missionDM = _preBattleModel.missionDM;
        difficulty = _difficulty;
        energyCost = _energyCost;

        singleTicketEnergyLabel.SetLocalizationParameters(energyCost);
        // The multiple-raid energy is the single cost times the tickets per multiple raid, for
        // example 6 × 5 = 30.
        multipleTicketEnergyLabel.SetLocalizationParameters(energyCost * ClientDataModel.current.missionsControlVarsDM.ticketsUsedPerMultipleRaid);

        gameObject.SetForceSide(missionDM.forceSide);

        var userProfile = UserProfileManager.instance.userProfile;
        // With no profile yet, the buttons keep their prefab state until a profile event calls
        // UpdateButtons.
        if (userProfile != null)
        {
            UpdateButtons(userProfile);
        }

        foreach (CurrencyProxy proxy in ticketIcons)
        {
            // Started after the UpdateButtons call above, so the StopAllCoroutines inside that
            // call does not cancel these icon loads.
            StartCoroutine(proxy.ChangeAssetCoroutine(ClientDataModel.current.missionsControlVarsDM.missionRaid_CurrencyId));
        }
    }

    private void UpdateButtons(UserProfile userProfile)
    {
        // Clears any pending hidden-timer coroutine and timer subscription so each call leaves at
        // most one scheduled refresh; StopAllCoroutines also stops every other coroutine running
        // on this component.
        StopTimer();

        // Events that arrive before Configure has set the mission do nothing.
        if (missionDM == null)
        {
            return;
        }
        
        int remainingRaids = userProfile.RemainingRaidsThisPeriod(missionDM, difficulty, out var nextRaidTs);

        // Button 1 ticket
        button1Ticket.isEnabled = userProfile.CanRaidMissions();

        // Button multiple tickets
        int ticketsNeeded = ClientDataModel.current.missionsControlVarsDM.ticketsUsedPerMultipleRaid;
        // Enabled when the rank allows multiple raids and either a full batch remains or none
        // remain, in which case pressing it offers a refresh; with 5 needed, 3 remaining disables
        // it and 0 enables it.
        buttonMultipleTickets.isEnabled = userProfile.CanMultipleRaidMissions() &&
                                          (remainingRaids >= ticketsNeeded || remainingRaids == 0);

        // Labels       
        multipleTicketAmountLabel.SetLocalizationParameters(ticketsNeeded.ToString());
        remainingRaidsLabel.SetLocalizationParameters(remainingRaids);
        ticketsAmount.text = userProfile.raidTickets.ToString();
        buttonTicketsAmount.text = ticketsAmount.text;
        unlockMultipleRaidsAtLabel.SetLocalizationParameters(ClientDataModel.current.missionsControlVarsDM.requiredPlayerRankForMultipleRaid);
            unlockMultipleRaidsAtLabel.gameObject.SetActive(!userProfile.CanMultipleRaidMissions());

        currentEnergyLabel.text = userProfile.currentMissionEnergy.ToString();
        remainingRaidsLabel.gameObject.SetActive(remainingRaids > 0);
        // The visible countdown is shown only when no raids remain; otherwise the remaining count
        // label is shown.
        refreshTimer.gameObject.SetActive(remainingRaids <= 0);
        // Seconds until the next period, later passed to WaitForSeconds; nextRaidTs 1060 with
        // server time 1000 gives 60.
        var remainingTime = (float)(nextRaidTs - TimeUtility.ServerTs);
        if (remainingTime > 0) // Is not in the past?
        {
            // Raids remain but the period still resets, so a hidden wait refreshes the count when
            // it does.
            if (remainingRaids > 0)
            {
                // Timer hidden, has to refresh on timer to refresh the counter
                StartCoroutine(HiddenTimerCoroutine(remainingTime));
            }
            else
            {
                // Timer active, should refresh after it reaches 0
                refreshTimer.SetEndTime(nextRaidTs);
                // Removed again in StopTimer, so repeated UpdateButtons calls do not stack this
                // handler.
                refreshTimer.onReachedZero += OnRaidRefresh;
            }
        }
    }

    private void OnRaidRefresh()
    {
        // when timer runs out or cooldown, update buttons
        UpdateButtons(UserProfileManager.instance.userProfile);
    }

    private void StopTimer()
    {
        StopAllCoroutines();
        refreshTimer.onReachedZero -= OnRaidRefresh;
    }

    private IEnumerator HiddenTimerCoroutine(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        OnRaidRefresh();
    }

    public void OnButton1Ticket()
    {
        var userProfile = UserProfileManager.instance.userProfile;
        // The remaining count is recomputed at press time rather than taken from the last
        // UpdateButtons.
        int remainingRaids = userProfile.RemainingRaidsThisPeriod(missionDM, difficulty);
        if (remainingRaids > 0)
        {
            OnRaidButton(1);
        }
        else
        {
            // Confirming the popup runs RefreshRaid.
            PopupManager.ShowPopup(PopupDataModel.CancelOk(
                AppLocalization.instance.Get("PreBattle_RefreshRaidTitle_Title"),
                AppLocalization.instance.Get("PreBattle_RefreshRaidTitle_Message"),
                RefreshRaid, null, SceneRegistry.RaidRefreshUpScene));
        }
    }

    public void RefreshRaid()
    {
        var userProfile = UserProfileManager.instance.userProfile;
        var refreshCost = ClientDataModel.current.missionsControlVarsDM.missionRaidRefreshCurrencyAmount;
        // Compares the balance in the refresh currency with the cost before sending the request; a
        // short balance opens the not-enough-currency flow.
        if (userProfile.currencies.TryGetValue(ClientDataModel.current.missionsControlVarsDM.missionRaidRefresh_CurrencyId) >=
            refreshCost)
        {
            SessionManager.instance.MissionRaidRefresh(missionDM.id, difficulty, r =>
            {
                // Force update profile manager
                if (ClientDataModel.current.missionsControlVarsDM.missionRaidRefresh_CurrencyId ==
                    KnownCurrency.asc.ToString())
                {
                    userProfile = UserProfileManager.instance.userProfile;
                    userProfile.hardCurrentyAmount -= refreshCost;
                }

                Reporting.RaidRefresh(missionDM.id, difficulty, refreshCost);
            });
        }
        else
        {
            IAPManager.instance.ShowNotEnoughCurrency(ClientDataModel.current.missionsControlVarsDM
                .missionRaidRefresh_CurrencyId);
        }
    }

    public void OnButton5Ticket()
    {
        var userProfile = UserProfileManager.instance.userProfile;
        int remainingRaids = userProfile.RemainingRaidsThisPeriod(missionDM, difficulty);
        // Uses the configured tickets per multiple raid; the three cases mirror the enabling rule
        // in UpdateButtons, so counts between 1 and one short of a full batch only log an error.
        if (remainingRaids >= ClientDataModel.current.missionsControlVarsDM.ticketsUsedPerMultipleRaid)
        {
            OnRaidButton(ClientDataModel.current.missionsControlVarsDM.ticketsUsedPerMultipleRaid);
        }
        else if (remainingRaids == 0)
        {
            PopupManager.ShowPopup(PopupDataModel.CancelOk(
                AppLocalization.instance.Get("PreBattle_RefreshRaidTitle_Title"),
                AppLocalization.instance.Get("PreBattle_RefreshRaidTitle_Message"),
                RefreshRaid, null, SceneRegistry.RaidRefreshUpScene));
        }
        else
        {
            Log.Error("Button should be disabled");
        }
    }

    private void OnRaidButton(int ticketAmount)
    {
        if (loading)
            return;

        // Not enough tickets offers the hero store, with a stage model that lets the store return
        // to this stage selection.
        if (UserProfileManager.instance.userProfile.raidTickets < ticketAmount)
        {
            string title = AppLocalization.instance.Get("Popup_NotEnoughRaidTickets_title");
            string message = AppLocalization.instance.Get("Popup_NotEnoughRaidTickets_message");
            
            var stageModel = new StageSelectionController.Model
            {
                worldDM = missionDM.worldDM,
                preBattleModel = preBattleModel
            };
            
            PopupManager.ShowPopup(PopupDataModel.CancelOk(title, message, () =>
            {
                SceneTransitionManager.PushToScene(SceneRegistry.StoreScene,
                    new StoreController.Model {category = OfferCategory.HERO, previousScene = SceneRegistry.StageSelectionScene, stageModel = stageModel}
                    );

                onGoToStore?.Invoke();
            }, null, SceneRegistry.GenericPopUpScene));
        }
        else if (UserProfileManager.instance.userProfile.currentMissionEnergy < energyCost * ticketAmount)
        {
            IAPManager.instance.ShowNotEnoughtEnergyPopup();
        }
        else
        {
            loading = true;
            // The refresh countdown is stopped while the raid request is in flight.
            StopTimer();
            // Achievement popups are set to NONE during the request and restored to NORMAL in the
            // callback before the results popup opens.
            AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;    
            SessionManager.instance.MissionRaid(missionDM.id, difficulty, ticketAmount, (r) =>
            {
                AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
                PopupManager.ShowPopup(PopupDataModel.GachaResultsPopup(r.payload,
                                                                        null,
                                                                        false,
                                                                        true, 
                                                                        null,
                        new GachaResultsPopupController.MissionInfo(missionDM, difficulty)));
                MissionInfoDM missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(missionDM.id);
                RewardSetDM reward = ClientDataModel.current.missionRewardSetsDM.TryGetValue(
                    missionInfo.info[difficulty - 1].rewardSetId);
                Reporting.RaidStart(missionDM, difficulty, ticketAmount, r.payload, reward.rewardItems);

                loading = false;
            });
        }
    }

    public void OnClose()
    {
        // Stops the countdown and hidden wait before notifying the owner that the slider closes.
        StopTimer();
        
        onCloseRaidSlider?.Invoke();
    }
}
