/*
 * Shows the results of a gacha pull. Start waits for the online-ready state before running
 * Initialize, which reads the Model and splits the rewards into champions and other rewards. Each
 * champion gets its own instantiated item, while the other rewards feed a scrolling table through
 * ConfigureRewardInstance; Initialize also sets the mission or task label, music side and
 * background. A short coroutine turns off reward animation after the first frames, so only the
 * first table rows animate. The right button may credit hard currency from the rewards before
 * closing, and the left button opens a store popup whose purchase callback closes this popup and
 * calls the model's gachaAgainCb.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.Common.Singleton;

public class GachaResultsPopupController : PopupController
{
    public class Model : PopupDataModel {
        public RewardItem[] rewards;
        public StoreOfferDM storeOffer;
        public Action<BaseOfferDM, string> gachaAgainCb;
        public bool showAlternateBG;
        public bool updateHardCurrency;
        public TaskDM taskDM;
        public MissionInfo missionInfo;

        /// <summary>
        /// Mission info wins over a task when both are set; with neither, the result is
        /// ForceSide.NONE.
        /// </summary>
        public ForceSide musicForceSide {
            get {
                if(missionInfo != null) {
                    return missionInfo.missionDM.forceSide;
                } else if(taskDM != null) {
                    return taskDM.forceSide;
                }
                return ForceSide.NONE;
            }
        }
    }

    /// <summary>
    /// Pairs a mission with the difficulty it was played at; Initialize formats both into the
    /// mission label.
    /// </summary>
    public class MissionInfo {
        public MissionDM missionDM;
        public int difficulty;

        public MissionInfo(MissionDM mission, int difficulty) {
            this.missionDM = mission;
            this.difficulty = difficulty;
        }
    }

    public ScrollableList rewardsTable;
    public Transform centerPosition;
    public GameObject championContainer;
    public GameObject tableCornersContainer;
    public GachaResultsChampionListItemController championPrefab;
    public PortraitDetailsManager portraitDetailsManager;
    public GameObject alternateBG;

    GachaResultsPopupController.Model popupModel;
    List<ChampionDM> championsList;
    List<RewardItem> rewardsList;

    [Header("Mission Related")]
    public GameObject missionUIContainer;
    public UILabel missionDescLabel;

    public ForceSideReferenceController musicController;

    /// <summary>
    /// Starts true and is cleared three frames after Initialize by StopAnimationCoroutine;
    /// ConfigureRewardInstance passes the current value to each row it configures.
    /// </summary>
    bool playRewardAnimation = true;

    /// <summary>
    /// True only while the tutorial is unfinished and on the store results step; it gates the
    /// tutorial advance on the right button and blocks the back button.
    /// </summary>
    bool IsInTutorial {
        get {
            return !TutorialState.IsDone && 
                TutorialState.currentStep == TutorialState.Step.Store_Results;
        }
    }

    protected override void Awake() {
        base.Awake();
        // Incremented here and decremented in OnDestroy, so the shared counter tracks how many of
        // these popups exist.
        PopupManager.popupIdCounter++;
        // One above the popup camera's depth, so the rewards table's camera draws after the popup
        // and appears on top of it.
        rewardsTable.camera.depth = camera.depth + 1;
    }

    protected override void Start() {
        // Setup waits for the online-ready state because Initialize reads the client data model
        // and the user profile.
        Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady,
                                                                 this.Initialize);

        if(this.model == null && Application.isEditor) {
            // when testing screen directly, GoOnline in InitializationManager.
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady,
                                                                     Singleton<InitializationManager>.instance.GoOnline);
        }
    }

    void Initialize() {
        this.popupModel = this.model as GachaResultsPopupController.Model;

        if(this.popupModel == null && Application.isEditor) {
            // GetTestRewards assigns a fresh Model to popupModel before returning, which is why
            // the next line can write into popupModel even though it was null here.
            RewardItem[] testRewards = GetTestRewards();
            this.popupModel.rewards = testRewards;
        }

        musicController.gameObject.SetForceSide(popupModel.musicForceSide);

        // The mission panel appears for either a mission or a task; the label below is filled from
        // whichever one is set, mission first.
        missionUIContainer.SetActive(popupModel.missionInfo != null || popupModel.taskDM != null);

        if(popupModel.missionInfo != null) {
            missionDescLabel.text = string.Format("{0} - {1} - {2}", 
                popupModel.missionInfo.missionDM.worldDM.name,
                popupModel.missionInfo.missionDM.name, 
                MissionUtils.LocalizeDifficulty(popupModel.missionInfo.difficulty));
        } else if(popupModel.taskDM != null) {
            missionDescLabel.text = popupModel.taskDM.name;
        }

        alternateBG.SetActive(popupModel.showAlternateBG);
        // The left button is shown only when the model carries a store offer that reports itself
        // available.
        leftButton.SetActive(popupModel.storeOffer != null && popupModel.storeOffer.IsAvailable);

        championsList = new List<ChampionDM>();
        rewardsList = new List<RewardItem>();

        // A null reward array is treated as empty, giving no champions and no table rows.
        RewardItem[] rewards = popupModel.rewards ?? new RewardItem[0];
        foreach(RewardItem r in rewards) {
            if(r.rewardType == RewardType.CHAMPION) {
                // A champion reward whose id has no champion DM is logged and dropped, so it
                // appears in neither list.
                ChampionDM c = ClientDataModel.current.championsDM.TryGetValue(r.rewardId);
                if(c == null) {
                    Log.Warning("Couldn't find champion DM for id {0}", r.rewardId);
                    continue;
                }
                championsList.Add(c);
            } else {
                rewardsList.Add(r);
            }
        }

        // Recentres whichever panel is left alone: with no champions the table corners move to the
        // center, otherwise with no other rewards the champions move there; with both empty the
        // corners are centered.
        if(championsList.Count == 0) {
            tableCornersContainer.transform.position = centerPosition.position;
        } else if(rewardsList.Count == 0) {
            championContainer.transform.position = centerPosition.position;
        }

        for(int i = 0; i < championsList.Count; i++) {
            GachaResultsChampionListItemController item = Instantiate(championPrefab) as GachaResultsChampionListItemController;
            // Each item is parented under the container on this popup's layer, so the popup's
            // camera renders it.
            championContainer.transform.MakeChild(item.transform, this.gameObject.layer);
            item.transform.localScale = Vector3.one;
            item.Configure(championsList[i], portraitDetailsManager, OnRewardClick);
        }

        // The table creates rows on demand and calls ConfigureRewardInstance with each row's index
        // into rewardsList.
        rewardsTable.SetConfigureInstanceDelegate(ConfigureRewardInstance);
        rewardsTable.ReloadData(rewardsList.Count);
        rewardsTable.GotoTop();

        // Started after the table has been loaded, so the three-frame countdown begins once the
        // first rows exist.
        StartCoroutine(StopAnimationCoroutine());
        Singleton<AchievementUtils>.instance.ShowPopUp();
    }

    /// <summary>
    /// Editor test data: replaces popupModel with an empty Model, then builds up to four champion
    /// rewards and up to ten relic rewards from the user profile's owned items, each with amount 1.
    /// </summary>
    RewardItem[] GetTestRewards() {
        popupModel = new Model();
        List<RewardItem> rList = new List<RewardItem>();

        int count = 0;
        foreach(ChampionInstance c in Singleton<UserProfileManager>.instance.userProfile.champions.Values) {
            if(count >= 4) {
                break;
            }
            RewardItem r = new RewardItem(c.championId, RewardType.CHAMPION, 1);
            rList.Add(r);
            count++;
        }

        count = 0;
        foreach(RelicInstance relic in Singleton<UserProfileManager>.instance.userProfile.relics.Values) {
            if(count >= 10) {
                break;
            }
            RewardItem r = new RewardItem(relic.relicId, RewardType.RELICS, 1);
            rList.Add(r);
            count++;
        }

        return rList.ToArray();
    }

    void OnDestroy() {
        PopupManager.popupIdCounter--;
    }

    IEnumerator StopAnimationCoroutine() {
        // Three frame will allow all the items in the table to get their animation call and then we stop whatever new items will get
        yield return 0;
        yield return 0;
        yield return 0;

        // From here on ConfigureRewardInstance passes false, so rows configured later, for example
        // while scrolling, appear without animation.
        playRewardAnimation = false;
    }

    void ConfigureRewardInstance(Transform t, int pos) {
        // An index past the end of rewardsList yields a null reward, which the row controller
        // receives as is.
        RewardItem reward = pos < rewardsList.Count ? rewardsList[pos] : null;
        GachaResultsListItemController controller = t.GetComponent<GachaResultsListItemController>();
        controller.Configure(reward, playRewardAnimation, OnRewardClick);
    }

    void OnRewardClick(RewardItem reward) {
        PopupManager.ShowPopup(PopupDataModel.GachaResultsInfoPopup(reward));
    }

    #region PopupController implementation

    public override void OnRightButton() {
        if(IsInTutorial) {
            TutorialState.Advance();
        }

        // When enabled, every CURRENCY reward whose id is the asc currency is summed and added to
        // the profile's hard currency before closing; for example, rewards of 50 and 25 asc add
        // 75. Champion rewards are not in rewardsList, so they never count.
        if(popupModel.updateHardCurrency) {
            int hardCurrencyAmount = 0;
            rewardsList.ForEach(r => {
                if(r.rewardId == KnownCurrency.asc.ToString() && r.rewardType == RewardType.CURRENCY) {
                    hardCurrencyAmount += r.rewardAmount;
                }
            });
            if(hardCurrencyAmount > 0) {
                Singleton<UserProfileManager>.instance.userProfile.hardCurrentyAmount += hardCurrencyAmount;
            }
        }

        // The base handler runs only after the tutorial step and the currency update.
        base.OnRightButton();
    }

    /// <summary>
    /// Opens the store popup for the model's offer with PurchaseOffer as its purchase callback;
    /// this popup stays open until that callback runs.
    /// </summary>
    public override void OnLeftButton() {
        PopupManager.ShowPopup(PopupDataModel.StorePopup(this.popupModel.storeOffer, 
            PurchaseOffer, null));
    }

    /// <summary>
    /// Runs the base left-button behaviour for this popup first, then hands the chosen offer and
    /// currency id to gachaAgainCb if one was supplied.
    /// </summary>
    void PurchaseOffer(BaseOfferDM offer, string currencyId) {
        base.OnLeftButton();
        if(popupModel.gachaAgainCb != null) {
            popupModel.gachaAgainCb(offer, currencyId);
        }
    }

    public override void OnBackButton() {
        // During the store results tutorial step, back is ignored and the player must use the
        // right button; otherwise back behaves exactly like it, including the tutorial and
        // currency handling.
        if(IsInTutorial) {
            return;
        }
        OnRightButton();
    }

    #endregion
}
