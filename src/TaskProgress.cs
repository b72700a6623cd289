/*
 * Joins a TaskDM definition with the server's Task instance. Setting taskInstance rebuilds two
 * lists: the champions in slot order and the box rewards still to be granted. The status property
 * works out the task state from the definition, the instance and the server time from TimeUtility.
 * isComplete and boxRewards feed into that status, so the instance has to be set before status can
 * go past READY or NOT_PLAYED.
 */
using System;
using System.Collections.Generic;

public class TaskProgress
{
    #region Enums

    public enum TaskStatus
    {
        READY,
        IN_PROGRESS,
        FINISHED,
        CLAIMED,
        LOCKED,
        COOLDOWN,
        FAILED,
        NOT_PLAYED,
        NOT_COLLECTED,
    }

    #endregion // Enums

    #region Lifecycle

    /// <summary>
    /// boxRewards stays empty until taskInstance is assigned, even when taskDM lists box rewards.
    /// </summary>
    public TaskProgress(TaskDM dm)
    {
        taskDM = dm;
        champions = new List<ChampionInstance>();
        boxRewards = new List<RewardItem>();
    }

    #endregion // Lifecycle

    #region Properties

    public List<ChampionInstance> champions {get; private set;}

    public List<RewardItem> boxRewards {get; private set;}
    
    private Task _taskInstance;
    public Task taskInstance
    {
        get { return _taskInstance; }
        set
        {
            _taskInstance = value;
            champions = new List<ChampionInstance>();
            boxRewards = new List<RewardItem>();

            // The counts are copied so that subtracting granted boxes never changes taskDM's own
            // dictionary.
            Dictionary<string, int> boxRewardAmounts = new Dictionary<string, int>(taskDM.boxRewardAmounts);

            if (_taskInstance != null)
            {
                // extract taskChampion positions and create list of champions.
                // somehow didn't find a pre-build c# function that could extract dictionary items as a list
                int length = -1;
                // The array is sized to the highest slot position plus one, so positions index it
                // directly. Unused positions and champions missing from the profile stay null.
                // Example: positions 0 and 2 give three entries with index 1 null. With no slots,
                // the length stays -1 and the array is empty.
                foreach (var championSlot in _taskInstance.champions)
                {
                    length = Math.Max(length, championSlot.position);
                }
                ChampionInstance[] orderedChampions = new ChampionInstance[length + 1];
                foreach (var championSlot in _taskInstance.champions)
                {
                    orderedChampions[championSlot.position] =
                        UserProfileManager.instance.userProfile.champions.TryGetValue(championSlot.championId);
                    // set the isInTask flag for the champion
                    if (orderedChampions[championSlot.position] != null)
                    {
                        // The flag is set on the instance that the profile lookup returned.
                        orderedChampions[championSlot.position].isInTask = true;
                    }
                }
                champions = new List<ChampionInstance>(orderedChampions);

                // count box rewards granted. we only support granting of box rewards in task_dm, not task_instance
                foreach (var gachaBoxes in _taskInstance.boxRewards ?? new TaskBoxReward[] { })
                {
                    // Remaining boxes are the definition's count minus those the instance has
                    // granted, floored at 0. Example: 3 defined and 5 granted gives 0. Set ids
                    // that appear only in the instance are ignored.
                    if (boxRewardAmounts.ContainsKey(gachaBoxes.rewardSetId))
                    {
                        boxRewardAmounts[gachaBoxes.rewardSetId] =
                            Math.Max(0, boxRewardAmounts[gachaBoxes.rewardSetId] - gachaBoxes.amount);
                    }
                }
            }

            foreach (var boxRewardAmount in boxRewardAmounts)
            {
                RewardSetDM rewardSet =
                    ClientDataModel.current.boxGachaRewardsDM.TryGetValue(boxRewardAmount.Key);
                if (rewardSet != null && rewardSet.rewardItems != null && boxRewardAmount.Value > 0)
                {
                    foreach (var rewardItem in rewardSet.rewardItems)
                    {
                        // Each item's amount is multiplied by the remaining box count; sets with
                        // zero remaining boxes add no items.
                        boxRewards.Add(new RewardItem(){
                            rewardId = rewardItem.rewardId,
                            rewardAmount = rewardItem.rewardAmount * boxRewardAmount.Value,
                            rewardType = rewardItem.rewardType});
                    }
                }
            }
            // Merges the same reward id coming from different sets. Example: gold 10 times 2 boxes
            // from one set and gold 5 times 1 box from another become a single gold reward of 25.
            boxRewards = new List<RewardItem>(RewardUtils.GroupRewards(boxRewards.ToArray()).Values);
        }
    }

    public TaskStatus status
    {
        get
        {
            // The order of checks matters: locked wins over everything, then no instance, then an
            // endTs of 0. notPlayed is true only for a special task whose specialEndTs has passed.
            if (taskDM.isLocked)
                return TaskStatus.LOCKED;

            var curTime = TimeUtility.ServerTs;
            bool notPlayed = (taskDM.taskType == TaskType.SPECIAL
                              && taskDM.specialEndTs > 0
                              && curTime > taskDM.specialEndTs);

            if (taskInstance == null)
                return notPlayed ? TaskStatus.NOT_PLAYED : TaskStatus.READY;
            if (taskInstance.endTs == 0)
                return notPlayed ? TaskStatus.FAILED : TaskStatus.READY;
            if (taskInstance.endTs <= curTime)
            {
                if (isComplete && taskInstance.claimTs > 0)
                {
                    // A non-standard task that has been claimed and has no box rewards left
                    // reports CLAIMED before any cooldown check.
                    if (taskDM.taskType != TaskType.STANDARD && boxRewards.Count == 0)
                        return TaskStatus.CLAIMED;
                    if (notPlayed)
                        return TaskStatus.FAILED;
                    // Seconds are turned into milliseconds. Example: claimTs 10000 and a 60 second
                    // cooldown give COOLDOWN until 70000.
                    if (taskInstance.claimTs + taskDM.coolDownSeconds * 1000 > curTime)
                        return TaskStatus.COOLDOWN;
                    else
                        return TaskStatus.READY;
                }
                // An expirationSeconds of 0 or less turns NOT_COLLECTED off, so an unclaimed ended
                // task stays FINISHED.
                if (taskDM.expirationSeconds > 0
                    && taskInstance.endTs + taskDM.expirationSeconds * 1000 <= curTime)
                    return TaskStatus.NOT_COLLECTED;

                return TaskStatus.FINISHED;
            }
            else
            {
                return notPlayed ? TaskStatus.FAILED : TaskStatus.IN_PROGRESS;
            }
        }
    }

    public bool isComplete
    {
        get
        {
            return taskInstance != null && taskInstance.timesCompleted > 0;
        }
    }

    public long firstEndTs
    {
		get
		{
            if (taskInstance == null)
                return 0;

            // For a special task with an end set, the earlier of the two times wins. Without an
            // instance the result is 0.
            if (taskDM.taskType == TaskType.SPECIAL && taskDM.specialEndTs > 0)
                return Math.Min(taskDM.specialEndTs, taskInstance.endTs);
            else
                return taskInstance.endTs;
        }
    }

    #endregion // Properties

    #region Fields

    TaskDM taskDM;

    #endregion // Fields
}
