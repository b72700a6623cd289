/*
 * Draws one task row item. Configure stores the task and click callback, hides the object when the
 * task is null, then calls UpdateUI. UpdateUI rebuilds the labels, titles, planet art and
 * clickability, and shows the one status panel that matches the cached status. The special, finish
 * and cooldown timers call UpdateStatus when they reach zero. UpdateStatus re-reads the status
 * from the task data and calls UpdateUI again, so the row redraws itself when a deadline passes.
 */
using UnityEngine;
using System;

public class TaskListItemController : MonoBehaviour {
    public GameObject repeatableTitle, planetaryTitle, specialTitle, boxRewardsTitle;
    public UILabel nameLabel, planetLabel;
    public PrefabProxy planetProxy;
    public ForceFactionUIController factionIcon;
    public TimerController specialTimer;

    [Header("Ready")]
    public GameObject readyContainer;
    public GameObject newTag, readyNotification;
    public UILabel durationLabel;

    [Header("In Progress")]
    public GameObject inProgressContainer;
    public TaskTimerController inProgressTimer;

    [Header("Finished")]
    public GameObject finishContainer;
    public TimerController finishTimer;

    [Header("Claimed")]
    public GameObject claimedContainer;

    [Header("Locked")]
    public GameObject lockedContainer;

    [Header("Cooldown")]
    public GameObject cooldownContainer;
    public TaskTimerController cooldownTimer;

    [Header("Failed")]
    public GameObject failedContainer;

    [Header("Not Collected")]
    public GameObject notCollectedContainer;

    private TaskListInstance listInstance;
    private Action<TaskDM, bool> onClickAction;

    public void Configure(TaskListInstance t, Action<TaskDM, bool> cb) {
        listInstance = t;
        onClickAction = cb;
        // The object is hidden for a null task, but UpdateUI still runs so timer handlers and
        // coroutines from the previous task are cleared.
        gameObject.SetActive(listInstance != null);
        UpdateUI();
    }

    private void UpdateUI() {
        // Stops any planet asset load started by an earlier call, so a previous world's background
        // cannot finish loading over the new one.
        StopAllCoroutines();
        // All handlers are removed before any are added below, so each timer has at most one
        // UpdateStatus subscription however often UpdateUI runs. In C#, removing a handler that
        // was never added does nothing.
        specialTimer.onReachedZero -= UpdateStatus;
        finishTimer.onReachedZero -= UpdateStatus;
        cooldownTimer.onReachedZero -= UpdateStatus;

        if (listInstance == null) {
            return;
        }
        var taskDM = listInstance.taskDM;

        gameObject.SetForceSide(taskDM.forceSide);
        nameLabel.text = taskDM.name;
        factionIcon.OnUpdateFaction(taskDM.faction);

        // The box rewards title shows only for non-special tasks that have at least one box
        // reward.
        boxRewardsTitle.SetActive(taskDM.taskType != TaskType.SPECIAL && taskDM.progress.boxRewards.Count > 0);

        var durationTimeSpan = TimeSpan.FromSeconds(taskDM.durationSeconds);
        // Whole hours come from TotalHours, so durations longer than a day do not wrap. For
        // example, 90000 s gives 25 and "00", and 5400 s gives 1 and "30".
        durationLabel.SetLocalizationParameters((int)durationTimeSpan.TotalHours, durationTimeSpan.Minutes.ToString("00"));

        repeatableTitle.SetActive(taskDM.taskType == TaskType.REPEATABLE);
        planetaryTitle.SetActive(taskDM.taskType == TaskType.PLANETARY);
        specialTitle.SetActive(taskDM.taskType == TaskType.SPECIAL);

        if (taskDM.taskType == TaskType.SPECIAL) {
            // A special task that is still running counts down and refreshes the row when it ends.
            // An expired one gets no handler, so nothing redraws it.
            if (taskDM.specialEndTs > TimeUtility.ServerTs) {
                specialTimer.SetEndTime(taskDM.specialEndTs);
                specialTimer.onReachedZero += UpdateStatus;
            } else {
                specialTimer.messageWhenReacheZero = " ";
                specialTimer.SetEndTime(-1);
            }
        }

        // When the required world is not found, the planet label is empty and the planet art is
        // hidden.
        var worldDM = ClientDataModel.current.worldsDM.TryGetValue(taskDM.reqWorldId);
        planetLabel.SetLocalizationParameters(worldDM == null ? string.Empty : worldDM.name);
        planetProxy.gameObject.SetActive(worldDM != null);
        if (worldDM != null) {
            StartCoroutine(planetProxy.ChangeAssetCoroutine(worldDM.backgroundAssetName, worldDM.backgroundBundle, gameObject.layer, true));
        }

        var status = listInstance.taskStatus;
        // Only these statuses accept clicks. CLAIMED, COOLDOWN and any other status turn the
        // collider off.
        switch (status) {
            case TaskProgress.TaskStatus.READY:
            case TaskProgress.TaskStatus.IN_PROGRESS:
            case TaskProgress.TaskStatus.FINISHED:
            case TaskProgress.TaskStatus.LOCKED:
            case TaskProgress.TaskStatus.FAILED:
            case TaskProgress.TaskStatus.NOT_COLLECTED:
                collider.enabled = true;
                break;
            default:
                collider.enabled = false;
                break;
        }

        // At most one panel is visible. A status outside these eight, such as NOT_PLAYED, shows
        // none.
        readyContainer.SetActive(status == TaskProgress.TaskStatus.READY);
        inProgressContainer.SetActive(status == TaskProgress.TaskStatus.IN_PROGRESS);
        finishContainer.SetActive(status == TaskProgress.TaskStatus.FINISHED);
        claimedContainer.SetActive(status == TaskProgress.TaskStatus.CLAIMED);
        lockedContainer.SetActive(status == TaskProgress.TaskStatus.LOCKED);
        cooldownContainer.SetActive(status == TaskProgress.TaskStatus.COOLDOWN);
        failedContainer.SetActive(status == TaskProgress.TaskStatus.FAILED);
        notCollectedContainer.SetActive(status == TaskProgress.TaskStatus.NOT_COLLECTED);

        // The new tag marks ready tasks that were never completed. The notification dot depends on
        // the instance's notification flag.
        newTag.SetActive(status == TaskProgress.TaskStatus.READY && !taskDM.progress.isComplete);
        readyNotification.SetActive(status == TaskProgress.TaskStatus.READY && listInstance.notification);

        if (status == TaskProgress.TaskStatus.IN_PROGRESS) {
            var taskEndTime = taskDM.progress.taskInstance.endTs;
            // Timestamps are in milliseconds, so the start time is worked back from the end time.
            // For example, endTs 10,000,000 with 3600 s gives a start of 6,400,000. This timer
            // gets no zero handler.
            inProgressTimer.SetStartTime(taskEndTime - taskDM.durationSeconds * 1000);
            inProgressTimer.SetEndTime(taskEndTime);
        } else if (status == TaskProgress.TaskStatus.FINISHED) {
            // The expiry is the end time plus expirationSeconds. For example, 86400 s puts it one
            // day after endTs. When it expires, the status is re-read.
            var taskExpirationTime = taskDM.progress.taskInstance.endTs + taskDM.expirationSeconds * 1000;
            finishTimer.SetEndTime(taskExpirationTime);
            finishTimer.onReachedZero += UpdateStatus;
        } else if (status == TaskProgress.TaskStatus.COOLDOWN) {
            // The cooldown runs from the claim time to claim time plus coolDownSeconds in
            // milliseconds.
            var taskClaimTime = taskDM.progress.taskInstance.claimTs;
            cooldownTimer.SetStartTime(taskClaimTime);
            cooldownTimer.SetEndTime(taskClaimTime + taskDM.coolDownSeconds * 1000);
            cooldownTimer.onReachedZero += UpdateStatus;
        }
    }

    /// <summary>
    /// Re-reads the status first, because UpdateUI draws from the cached listInstance.taskStatus.
    /// </summary>
    private void UpdateStatus() {
        listInstance.UpdateStatus();
        UpdateUI();
    }

    /// <summary>
    /// Does nothing without a callback. Before calling it, the ready dot is set from the completion
    /// state rather than the notification flag that UpdateUI uses.
    /// </summary>
    private void OnClick() {
        if (onClickAction != null) {
            var ready = listInstance.taskStatus == TaskProgress.TaskStatus.READY;
            readyNotification.SetActive(ready && !listInstance.taskDM.progress.isComplete);
            onClickAction(listInstance.taskDM, ready);
        }
    }
}
