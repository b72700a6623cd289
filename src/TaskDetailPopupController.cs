/*
 * Drives the task detail popup. Once the online-ready state is reached, it reads the task model
 * passed in and fills the title, subtitles, duration, requirement labels, special countdown and a
 * scrolling reward list. UpdateUI then switches containers and timers to match the task's progress
 * status. The button handlers begin, accelerate, cancel or claim the task through the session
 * manager, and most of them re-check the status first, calling RefreshUI when it no longer
 * matches. RefreshUI and every claim set callbackOnClose, and completed and expired claims also
 * set recentlyCompleted; OnDismissButton reads these flags after the sliding modals hide to decide
 * which model callbacks to invoke.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = Log;

#region 0.- Using Common

using BridaFen.Common.Singleton;

#endregion

#region 1.- Namespaces

using System.Linq;

#endregion

[RequireComponent(typeof(SlidingModalsManager))]
public class TaskDetailPopupController : PopupController
{
    #region 1.1- Subclasses
    #region Public_Classes

    /// <summary>
    /// Data handed to the popup: the task to show, updateCallback, which receives claimResponse on
    /// close when callbackOnClose is set, and onCompleteCallback, which runs on close when
    /// recentlyCompleted is set.
    /// </summary>
    public class Model : PopupDataModel
    {
        public TaskDM taskDM;
        public Action<TaskClaimResponse> updateCallback;
        public Action onCompleteCallback;
    }

    /// <summary>
    /// Pair of transforms copied into the reward list viewport's corner1 and corner2; UpdateUI
    /// picks the low pair for NOT_PLAYED and LOCKED and the high pair for every other status.
    /// </summary>
    [Serializable]
    public struct ListCorners
    {
        public Transform corner1;
        public Transform corner2;
    }
    #endregion
    #endregion

    /// <summary>
    /// Alpha given to the rewards panel when the task status is NOT_COLLECTED.
    /// </summary>
    [SerializeField]
    public float expiredRewardsAlpha = 0.6f;

    public GameObject repeatableSubtitle;
    public GameObject planetarySubtitle;
    public UILabel planetLabel;
    public GameObject specialSubtitle;
    public TimerController specialTimer;
    /// <summary>
    /// Each label receives the task duration as two parameters, whole hours and then the remaining
    /// minutes.
    /// </summary>
    public UILabel[] timeLabels;
    public ScrollableList rewardsTable;
    public TaskDetailChampionController championController;
    public MissionRewardDetailsController rewardSlider;
    public ListCorners rewardCornersHigh;
    public ListCorners rewardCornersLow;

    [Header("Ready")]
    public GameObject readyContainer;
    public GameObject othersContainer;
    public CurrencyProxy priceProxy;
    public UILabel priceLabel;
    public UIButton beginButton;
    public Animator beginAnimator;
    public Animator beginOverlayAnimator;
    public Camera beginOverlayCamera;

    [Header("In Progress")]
    public GameObject inProgressContainer;
    public TaskTimerController inProgressTimer;

    [Header("Finished")]
    public GameObject finishContainer;
    public TaskTimerController finishTimer;
    public UIButton finishButton;

    [Header("Locked")]
    public GameObject lockedContainer;
    public GameObject unlockedContainer;
    /// <summary>
    /// Filled in order by Initialize, only for locked tasks: rank first, then planet for planetary
    /// tasks, then one label per champion slot; leftover labels are hidden.
    /// </summary>
    public PreBattleLockItem[] reqLabels;

    [Header("Failed")]
    public GameObject failedContainer;

    [Header("Not Collected")]
    public GameObject notCollectedContainer;

    /// <summary>
    /// The cast of the base model, or an editor sample when none is given; every handler reads the
    /// task through it.
    /// </summary>
    TaskDetailPopupController.Model popupModel;
    SlidingModalsManager sliderManager;
    ScrollableListViewport rewardsViewport;
    /// <summary>
    /// Rows from the guaranteed reward set; empty when the set id is not found.
    /// </summary>
    RewardItem[] fixedRewards;
    /// <summary>
    /// Rows from the extra reward set; empty when the set id is not found.
    /// </summary>
    RewardItem[] extraRewards;
    TaskClaimResponse claimResponse; // Result from collection.

    bool callbackOnClose; // if the user has spent a time or items we need to update the main know when gets close.
    bool recentlyCompleted; // if the user has entered in this screen and has completed one task, we need to let know to the main screen.
    /// <summary>
    /// Set once the scroll-to-list-item coroutine has been started, so Initialize does not queue it
    /// a second time.
    /// </summary>
    bool rewardsFlag;


    #region 2.- MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        sliderManager = GetComponent<SlidingModalsManager>();
        rewardsViewport = rewardsTable.GetComponent<ScrollableListViewport>();

        callbackOnClose = false;
        recentlyCompleted = false;
        rewardsFlag = false;

        /* Trying to fix the PopupPriority
         * Description : I will upgrade the popupIdConter to leave space between popups and add the priority popup inBetween 
         */
        PopupManager.popupIdCounter += 2;

        // Stacks the cameras: the reward list sits one above the popup camera and the begin
        // overlay two above, and the overlay stays off until OnBeginTaskCoroutine plays it.
        rewardsTable.camera.depth = camera.depth + 1;
        beginOverlayCamera.depth = camera.depth + 2;
        beginOverlayCamera.gameObject.SetActive(false);

        // The champion controller calls back here when the user asks for the store and whenever
        // the champion selection changes.
        championController.storeCb = GoToStore;
        championController.updateCb = OnChampionsUpdate;
    }

    protected override void Start() {
        // In the editor with no model, the popup runs standalone, so it starts the online step
        // itself once boot is ready; Initialize is in every case deferred until OnlineReady.
        if(model == null && Application.isEditor) {
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
        }
        Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
    }

    /// <summary>
    /// Undoes the += 2 from Awake so the shared PopupManager.popupIdCounter returns to its earlier
    /// value; the two changes must stay paired.
    /// </summary>
    void OnDestroy() {
        PopupManager.popupIdCounter -= 2;
    }
    #endregion

    #region 3.- Initializers

    void Initialize()
    {
        popupModel = model as TaskDetailPopupController.Model;
        // Editor-only fallback so the scene can run without a caller, showing a fixed task id from
        // the task data with a dismiss button.
        if(popupModel == null && Application.isEditor) {
            popupModel = new TaskDetailPopupController.Model { taskDM = ClientDataModel.current.tasksDM["T0001"], addDismissButton = true };
        }

        TaskDM dm = popupModel.taskDM;

        title.text = dm.name;
        repeatableSubtitle.SetActive(dm.taskType == TaskType.REPEATABLE);
        planetarySubtitle.SetActive(dm.taskType == TaskType.PLANETARY);
        specialSubtitle.SetActive(dm.taskType == TaskType.SPECIAL);

        priceLabel.text = dm.amount.ToString();

        // Example: 5400 seconds gives 1 hour and 30 minutes; 90000 seconds gives 25 and 0, because
        // TotalHours is truncated rather than wrapped at a day.
        TimeSpan duration = TimeSpan.FromSeconds(dm.durationSeconds);
        foreach (UILabel textComponent in timeLabels) {
            textComponent.SetLocalizationParameters(new object[] { (int)duration.TotalHours, duration.Minutes });
        }
        #region Locked Texts

        bool isLocked = dm.isLocked;
        string message;

        // For unlocked tasks, starting at the array length makes every requirement block below and
        // the hiding loop skip, so the labels are left untouched; for locked tasks, filling starts
        // at index 0.
        int reqCount = isLocked ? 0 : reqLabels.Length;

        // Rank Requirement
        if(reqCount < reqLabels.Length) {
            message = Singleton<AppLocalization>.instance.Get("TaskRequirement_PlayerRank");
            message = string.Format(message, dm.minPlayerRank);

            // The rank line is configured with false as its state flag, while the planet line uses
            // true.
            reqLabels[reqCount++].Configure(message, false);
        }

        // Planet label
        WorldDM worldDm;
        // The planet name fills the subtitle for any planetary task whose world is found, locked
        // or not; only the requirement line depends on a free label.
        if(dm.taskType == TaskType.PLANETARY && ClientDataModel.current.worldsDM.TryGetValue(dm.reqWorldId, out worldDm)) {

            planetLabel.SetLocalizationParameters(new object[] { worldDm.name });

            if(reqCount < reqLabels.Length) {
                message = Singleton<AppLocalization>.instance.Get("TaskRequirement_Planet");
                message = string.Format(message, worldDm.name);

                reqLabels[reqCount++].Configure(message, true);
            }

        }

        // Champion Requirement
        if(reqCount < reqLabels.Length) { // Ignores if lower/equal than 0
            // Stops at whichever runs out first, champion slots or labels. Example: 4 labels on a
            // locked planetary task with 1 slot fill indexes 0 to 2, and the loop below hides
            // index 3.
            for(int i = 0; i < dm.reqSlots && reqCount < reqLabels.Length; ++reqCount, ++i) {
                reqLabels[reqCount].Configure(dm.championReqs[i].description, dm.championReqs[i].ready);
            }
        }

        while(reqCount < reqLabels.Length) {
            reqLabels[reqCount++].gameObject.SetActive(false);
        }
        #endregion

        #region SpecialTask Timer
        if(dm.taskType == TaskType.SPECIAL) {
            // A future end time starts the countdown and ties its zero event to OnTaskFailed; an
            // end time of 0 or less leaves the timer untouched.
            if(dm.specialEndTs > TimeUtility.ServerTs) {
                specialTimer.SetEndTime(dm.specialEndTs);
                specialTimer.onReachedZero += OnTaskFailed;
            }
            else if(dm.specialEndTs > 0 /* Not the owner, therefore is not displaying timer.*/) {
                specialTimer.messageWhenReacheZero = " ";
                specialTimer.SetEndTime(-1l);
            }
        }
        #endregion

        UpdateUI();

        if(!isLocked) {
            championController.Configure(dm);
        }

        //To pass the Collider TaskButton to Forward Camera :)
        gameObject.SetForceSide(dm.forceSide);

        // A missing set leaves an empty array, so the row counts and index maths below stay valid.
        extraRewards = ClientDataModel.current.taskRewardSetsDM.TryGetValue(dm.extra_RewardSetId)?.rewardItems ?? new RewardItem[0];
        fixedRewards = ClientDataModel.current.taskRewardSetsDM.TryGetValue(dm.guaranteed_RewardSetId)?.rewardItems ?? new RewardItem[0];

        rewardsTable.SetConfigureInstanceDelegate(ConfigureInstance);
        // The row count is the sum of all three sources; ConfigureInstance maps each row index
        // back to its source.
        rewardsTable.ReloadData(fixedRewards.Length + extraRewards.Length + dm.progress.boxRewards.Count);
        rewardsTable.GotoTop();

        // Wait for slider change an then change the list position
        if(!rewardsFlag) {
            // Deferred until the main popup slider has finished, so the list jump is not applied
            // during the opening slide.
            StartCoroutine(WaitForMainPopupSliderAndExecute(() => { rewardsTable.GotoListItem(-1, true); }));
            rewardsFlag = true;
        }
    }

    /// <summary>
    /// Rows are ordered extra, then boxes, then fixed; fixedStart marks the first box row and
    /// boxesStart the first fixed row. Example: 2 extra, 1 box and 3 fixed give rows 0–1 extra, row
    /// 2 boxes[0], rows 3–5 fixedRewards[0..2], and a rewardsCount of 6. A position past
    /// rewardsCount skips Configure but still gets luck and the click handler.
    /// </summary>
    void ConfigureInstance(Transform t, int pos)
    {
        TaskDetailRewardListItemController rewardCtrl = t.GetComponent<TaskDetailRewardListItemController>();
        List<RewardItem> boxes = popupModel.taskDM.progress.boxRewards;
        ForceSide forceSide = popupModel.taskDM.forceSide;
        int fixedStart = extraRewards.Length;
        int boxesStart = fixedStart + boxes.Count;

        int rewardsCount = fixedRewards.Length + boxesStart;

        if(pos < fixedStart) {
            rewardCtrl.Configure(extraRewards[pos], forceSide, TaskDetailRewardListItemController.ItemType.EXTRA);
        }
        else if(pos < boxesStart) {
            rewardCtrl.Configure(boxes[pos - fixedStart], forceSide, TaskDetailRewardListItemController.ItemType.BOX);
        }
        else if(pos < rewardsCount) {
            rewardCtrl.Configure(fixedRewards[pos - boxesStart], forceSide, TaskDetailRewardListItemController.ItemType.FIXED);
        }

        rewardCtrl.ConfigureLuck(championController.totalLuck);
        rewardCtrl.onClickAction = OnRewardClick;

    }
    #endregion

    /// <summary>
    /// Polls once per frame until the main slider reports End and is not in transition, then runs
    /// cb once.
    /// </summary>
    System.Collections.IEnumerator WaitForMainPopupSliderAndExecute(Action cb) {
        while(mainPopUpSlider.currentState != AnimatedSlideWithOffset.CurrentState.End || mainPopUpSlider.onTransition)
            yield return null;

        cb();
    }

    /// <summary>
    /// Shows the containers for the current status and sets up the matching timer and reward list
    /// placement; it is written to be called repeatedly.
    /// </summary>
    void UpdateUI()
    {
        // Unsubscribing first keeps the timer handlers from stacking, because UpdateUI subscribes
        // itself again below and is re-run by RefreshUI and by those timers.
        inProgressTimer.onReachedZero -= UpdateUI;
        finishTimer.onReachedZero -= UpdateUI;

        // Cancels a currency icon load that may still be running from an earlier call before
        // deciding whether to start one.
        priceProxy.StopAllCoroutines();

        TaskDM dm = popupModel.taskDM;
        TaskProgress.TaskStatus state = dm.progress.status;

        readyContainer.SetActive(state == TaskProgress.TaskStatus.READY);
        othersContainer.SetActive(state != TaskProgress.TaskStatus.READY);

        inProgressContainer.SetActive(state == TaskProgress.TaskStatus.IN_PROGRESS);
        finishContainer.SetActive(state == TaskProgress.TaskStatus.FINISHED);

        lockedContainer.SetActive(state == TaskProgress.TaskStatus.LOCKED);
        unlockedContainer.SetActive(state != TaskProgress.TaskStatus.LOCKED);

        failedContainer.SetActive(state == TaskProgress.TaskStatus.FAILED);
        notCollectedContainer.SetActive(state == TaskProgress.TaskStatus.NOT_COLLECTED);

        // The price icon is loaded only when nothing has been loaded yet.
        if(state == TaskProgress.TaskStatus.NOT_PLAYED && priceProxy.Prefab == null) {
            priceProxy.StartCoroutine(priceProxy.ChangeAssetCoroutine(dm.currencyId));
        }
        else if(state == TaskProgress.TaskStatus.IN_PROGRESS) {
            long endTs = dm.progress.taskInstance.endTs;
            // The start is derived from the end and the duration, both in milliseconds. Example:
            // an endTs of 10,000,000 and a durationSeconds of 3600 give a start of 6,400,000.
            inProgressTimer.SetStartTime(endTs - dm.durationSeconds * 1000);
            inProgressTimer.SetEndTime(endTs);

            // Need to wait until the tutorial is done to set the timer to refresh at zero
            // You need it or the tutorial will change 2 times of state at the same time 
            if(TutorialState.IsDone)
                inProgressTimer.onReachedZero += UpdateUI;
        }
        else if(state == TaskProgress.TaskStatus.FINISHED) {
            long endTs = dm.progress.taskInstance.endTs;
            // The finished timer counts the collection window from the task end to
            // expirationSeconds later; at zero, UpdateUI re-reads the status.
            finishTimer.SetStartTime(endTs);
            finishTimer.SetEndTime(endTs + dm.expirationSeconds * 1000);

            // Need to wait until the tutorial is done to set the timer to refresh at zero
            // You need it or the tutorial will change 2 times of state at the same time 
            if(TutorialState.IsDone)
                finishTimer.onReachedZero += UpdateUI;
        }
        else if(state == TaskProgress.TaskStatus.NOT_COLLECTED) {
            UIPanel rewardPanel = rewardsTable.rootForBounds.GetComponent<UIPanel>();
            rewardPanel.alpha = expiredRewardsAlpha;
        }

        // The list object is switched off while its viewport corners are replaced and switched
        // back on afterwards; NOT_PLAYED and LOCKED use the low corners, and every other status
        // uses the high ones.
        rewardsTable.gameObject.SetActive(false);
        if(state == TaskProgress.TaskStatus.NOT_PLAYED || state == TaskProgress.TaskStatus.LOCKED) {
            rewardsViewport.corner1 = rewardCornersLow.corner1;
            rewardsViewport.corner2 = rewardCornersLow.corner2;
        }
        else {
            rewardsViewport.corner1 = rewardCornersHigh.corner1;
            rewardsViewport.corner2 = rewardCornersHigh.corner2;
        }
        rewardsTable.gameObject.SetActive(true);

        // Champion selection buttons are enabled only while the task is READY.
        championController.EnableButtons(state == TaskProgress.TaskStatus.READY);
    }

    #region 4.- Button
    #region Subroutines
    void GoToStore(OfferCategory category)
    {
        // Cleared so the update callback is skipped when this popup closes on the way to the
        // store.
        callbackOnClose = false;
        OnDismissButton();

        SceneTransitionManager.PushToScene(SceneRegistry.StoreScene, new StoreController.Model {
            category = category
        });
    }

    void OnChampionsUpdate()
    {
        // Beginning is allowed only when every selected champion slot is filled;
        // OnBeginTaskCoroutine relies on this, because it reads the id of every entry.
        beginButton.isEnabled = !championController.selectedChampions.Any(c => c == null );

        // Re-applies the new total luck to the rows currently instantiated; rows configured later
        // get it in ConfigureInstance.
        foreach (Transform listItem in rewardsTable.GetListItemInstances())
        {
            TaskDetailRewardListItemController ricController = listItem.GetComponent<TaskDetailRewardListItemController>();
            ricController.ConfigureLuck(championController.totalLuck);
        }
    }

    /// <summary>
    /// Subscribed to the special timer's zero event in Initialize.
    /// </summary>
    void OnTaskFailed() {

        TaskProgress.TaskStatus state = popupModel.taskDM.progress.status;

        // Task just failed
        if(state == TaskProgress.TaskStatus.NOT_PLAYED) {

            string title = Singleton<AppLocalization>.instance.Get("TaskDetail_OutOfTime_Title");
            string message = Singleton<AppLocalization>.instance.Get("TaskDetail_OutOfTime_Message");

            callbackOnClose = true;
            PopupManager.ShowPopup(PopupDataModel.Ok(title, message, OnDismissButton));

        }
        else if(state == TaskProgress.TaskStatus.FAILED) {  // We entered again
            RefreshUI();
        }

    }

    /// <summary>
    /// Used by every handler after it changes or finds a changed task state, so the owner is also
    /// told to update on close.
    /// </summary>
    void RefreshUI()
    {
        callbackOnClose = true;
        UpdateUI();
    }
    #endregion
    public void OnBeginTask()
    {
        TaskDM dm = popupModel.taskDM;

        if(dm.progress.status != TaskProgress.TaskStatus.READY) {
            Debug.Error("Task is not ready!!!!!");
            RefreshUI();
            return;
        }

        // The user's balance in the task currency, compared against the task price below.
        int amount = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.currencies.TryGetValue(dm.currencyId);

        if(amount < dm.amount) {
            Singleton<IAPManager>.instance.ShowNotEnoughCurrency(dm.currencyId);
            return;
        }
        StartCoroutine(OnBeginTaskCoroutine());
    }

    IEnumerator OnBeginTaskCoroutine()
    {
        // Input stays blocked from here until the sequence ends or the begin request fails.
        UICamera.ContinueBlockingInput();
        UICamera.StartBlockingInput();

        #region 1.- Selected Champions
        // Slot positions follow the order of selectedChampions.
        List<TaskChampionSlot> slots = new List<TaskChampionSlot>();
        ChampionInstance[] champions = championController.selectedChampions;
        for(int i = 0; i < champions.Length; ++i) {
            slots.Add(new TaskChampionSlot { championId = champions[i].id, position = i });
        }
        #endregion
        #region 2.- Begin Action
        // Begin Task
        bool ready = false;
        Error error = null;

        beginAnimator.gameObject.SetActive(true);

        // At the tutorial begin step, no request is sent: the begin is simulated locally and
        // counted as done at once.
        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskBegin) {
            TaskTutorialHardcodeManager.BeginTask();
            TutorialState.Advance();
            ready = true;
        }
        else
            Singleton<SessionManager>.instance.BeginTask(popupModel.taskDM.id, slots.ToArray(), delegate(Error err, DefaultResponse resp) {
                error = err;
                ready = true;
            });
        #endregion
        #region 3.- Animation Wait
        // Wait for the fly animation to finish
        yield return null; // Wait one frame to let the animator update the clip info
        // The total wait is the longer of the fly clip and the server reply, so the animation
        // always plays in full.
        yield return new WaitForSeconds(this.beginAnimator.GetCurrentAnimatorStateInfo(0).length);
        while(!ready) {
            yield return null;
        }
        beginAnimator.gameObject.SetActive(false);
        #endregion
        #region 4.- Check for Errors
        // On error, input is released and the method stops before the champions are removed from
        // the deck and before the overlay plays.
        if(error != null) {
            UICamera.StopBlockingInput();

            Debug.Error(error.message);
            yield break;
        }
        #endregion
        #region 5.- Removing Selected Champions from Deck
        // Champions sent on the task are taken out of the local deck for the task's force side.
        Dictionary<string, ChampionInstance> deck = Singleton<UserProfileManager>.instance.userProfile.currentDeck(popupModel.taskDM.forceSide);
        foreach(ChampionInstance instance in championController.selectedChampions) {
            if(deck.ContainsKey(instance.id)) {
                deck.Remove(instance.id);
            }
        }
        #endregion
        #region 6.- Report task started tutorial ended
        if (TutorialState.IsDone)
        {
            // Tutorial Ended
            Reporting.TaskStart(popupModel.taskDM, championController.totalLuck);
        }
        #endregion
        #region 7.- Overlay Animation
        // Turning the animator off and on again restarts the overlay clip from the beginning.
        beginOverlayAnimator.gameObject.SetActive(false);
        beginOverlayCamera.gameObject.SetActive(true);
        beginOverlayAnimator.gameObject.SetActive(true);
        yield return null; // Wait one frame to let the animator update the clip info
        // Half the clip length: the UI is refreshed after the first half and the overlay is closed
        // after the second.
        float duration = 0.5f * this.beginOverlayAnimator.GetCurrentAnimatorStateInfo(0).length;
        #endregion
        #region 8.- In - Refresh UI
        yield return new WaitForSeconds(duration);
        RefreshUI();
        #endregion
        #region 9.- Overlay Animation Well 2
        yield return new WaitForSeconds(duration);
        beginOverlayCamera.gameObject.SetActive(false);
        UICamera.StopBlockingInput();

        // Moves the tutorial on only if it is waiting on the begin animation step.
        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskBeginAnimation) {
            TutorialState.Advance();
        }
        #endregion
    }

    public void OpenAcceleratorPopup()
    {
        // At the tutorial accelerator step, the status check is skipped and the tutorial advances
        // before the popup opens; RefreshUI is handed to the accelerator popup as its callback.
        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskAcceleratorOpen) {
            TutorialState.Advance();
        }
        else if(popupModel.taskDM.progress.status != TaskProgress.TaskStatus.IN_PROGRESS) {
            Debug.Error("Task is not in progress!!!");
            RefreshUI();
            return;
        }

        PopupManager.ShowPopup(PopupDataModel.TaskAccelerator(popupModel.taskDM, RefreshUI));
    }

    public void OnCancelTask()
    {
        TaskDM taskDM = popupModel.taskDM;

        if(taskDM.progress.status != TaskProgress.TaskStatus.IN_PROGRESS) {
            Debug.Error("Task is not in progress!!!!");
            RefreshUI();
            return;
        }

        string title = Singleton<AppLocalization>.instance.Get("TaskDetail_CancelWarning_Title");
        string message = Singleton<AppLocalization>.instance.Get("TaskDetail_CancelWarning_Message");

        PopupManager.ShowPopup(PopupDataModel.CancelOk(title, message, delegate() {
            // The remaining time is captured when the user confirms, before the cancel request,
            // for reporting. Example: 90,500 ms left gives 90 seconds, and a past end time gives
            // 0.
            int timeLeft = (int)Mathf.Max(0, (taskDM.progress.taskInstance.endTs - TimeUtility.ServerTs) / 1000); // Miliseconds -> Seconds
            Singleton<SessionManager>.instance.CancelTask(taskDM.id, delegate(DefaultResponse resp) {
                Reporting.TaskCancel(taskDM, timeLeft);
                RefreshUI();
            });
        }));
    }

    public void OnClaimTask()
    {
        // The finish button is disabled before any request so it cannot be pressed again while one
        // is pending.
        finishButton.isEnabled = false;
        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskCollect) {
            Singleton<SessionManager>.instance.EndTaskTutorial(new string[] { TaskTutorialHardcodeManager.tutorialChampionInstanceId }, (resp) => {

                string tutorialRewardSetId = ClientDataModel.current.generalConfigDM.firstTaskTutorial_RewardSetId;

                RewardSetDM rewardSet = ClientDataModel.current.taskRewardSetsDM.TryGetValue(tutorialRewardSetId);
                // The payload is the tutorial reward set's items, or null when that set is
                // missing.
                claimResponse = new TaskClaimResponse { payload = rewardSet == null ? null : rewardSet.rewardItems };
                callbackOnClose = true;
                recentlyCompleted = true;
                TaskTutorialHardcodeManager.ClaimTask();
                // Dismissing has to come before Advance, because during the tutorial
                // OnDismissButton proceeds only while the step is still TaskCollect.
                OnDismissButton();
                TutorialState.Advance();
            });
            return;
        }
        if(popupModel.taskDM.progress.status != TaskProgress.TaskStatus.FINISHED) {
            Debug.Error("Task is not finished!!!!!!!");
            RefreshUI();
            return;
        }
        Singleton<SessionManager>.instance.ClaimTask(popupModel.taskDM.id, TaskClaimStatus.COMPLETED, delegate(TaskClaimResponse resp) {
            Reporting.TaskCollect(popupModel.taskDM, resp, TaskClaimStatus.COMPLETED);
            claimResponse = resp;
            callbackOnClose = true;
            recentlyCompleted = true;
            OnDismissButton();
        });
    }

    public void OnAcceptFailedTask() {

        if(popupModel.taskDM.progress.status != TaskProgress.TaskStatus.FAILED) {
            Debug.Error("Task has not failed!!!!!!!");
            RefreshUI();
            return;
        }

        // A failed claim sets callbackOnClose but not recentlyCompleted and leaves claimResponse
        // unassigned, so only updateCallback runs on close.
        Singleton<SessionManager>.instance.ClaimTask(popupModel.taskDM.id, TaskClaimStatus.FAILED, delegate(TaskClaimResponse resp) {
            Reporting.TaskCollect(popupModel.taskDM, null, TaskClaimStatus.FAILED);
            callbackOnClose = true;
            OnDismissButton();
        });
    }

    // Collect the rewards, in case they are already expired
    public void OnNotCollectedTask() {

        if(popupModel.taskDM.progress.status != TaskProgress.TaskStatus.NOT_COLLECTED) {
            Debug.Error("Task has not expired!!!!!!!");
            RefreshUI();
            return;
        }

        // Expired rewards are claimed with EXPIRED status, and both close flags are set, as for a
        // completed task.
        Singleton<SessionManager>.instance.ClaimTask(popupModel.taskDM.id, TaskClaimStatus.EXPIRED, delegate(TaskClaimResponse resp) {
            Reporting.TaskCollect(popupModel.taskDM, null, TaskClaimStatus.EXPIRED);
            callbackOnClose = true;
            recentlyCompleted = true;
            OnDismissButton();
        });
    }

    public override void OnBackButton()
    {
        // Back does nothing during the tutorial; otherwise it first closes an open sliding modal
        // and closes the popup only when no modal is open.
        if (!TutorialState.IsDone)
            return;

        if (sliderManager.isAnyModalActive) {
            sliderManager.HideActiveModal();
        }
        else {
            base.OnBackButton();
        }
    }

    public override void OnDismissButton()
    {
        // During the tutorial, only the TaskCollect step may close the popup.
        if(!TutorialState.IsDone && TutorialState.currentStep != TutorialState.Step.TaskCollect)
            return;

        // The callbacks run after the sliding modals have hidden: onCompleteCallback first, then
        // updateCallback, and the base dismiss last.
        sliderManager.HideEverythingWithDelay(delegate {
            if (recentlyCompleted && (popupModel.onCompleteCallback != null))
            {
                popupModel.onCompleteCallback();
            }

            if (callbackOnClose && popupModel.updateCallback != null)
            {
                popupModel.updateCallback(claimResponse);
            }

            base.OnDismissButton();
        });
    }

    /// <summary>
    /// Opens the reward detail modal and fills it with the clicked reward.
    /// </summary>
    void OnRewardClick(RewardItem r)
    {
        sliderManager.ShowModal(rewardSlider.modal, false);
        rewardSlider.Configure(r);
    }

    #endregion
}
