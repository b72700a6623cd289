/*
 * Provides three task list strategies, each pairing a Filter over the cached status with a Sort
 * comparison that returns a negative, positive or zero order. The "others" list keeps tasks that
 * are not running or done and ranks them by a chain of rules. The in-progress list orders tasks by
 * start time, and the completed list orders them by expiry time. Every chain ends in a
 * case-insensitive name comparison.
 */
using System;

public abstract class TaskListManager {
    public int count;
    public abstract bool Filter(TaskListInstance t);
    public abstract int Sort(TaskListInstance a, TaskListInstance b);
}

public class TaskOthersListManager : TaskListManager {
    /// <summary>
    /// READY, LOCKED, COOLDOWN, FAILED and any other status not listed here pass the filter.
    /// </summary>
    public override bool Filter(TaskListInstance t) {
        switch (t.taskStatus) {
            case TaskProgress.TaskStatus.IN_PROGRESS:
            case TaskProgress.TaskStatus.FINISHED:
            case TaskProgress.TaskStatus.CLAIMED:
            case TaskProgress.TaskStatus.NOT_PLAYED:
            case TaskProgress.TaskStatus.NOT_COLLECTED:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// The rules apply in priority order. Special tasks come before non-special ones. Among
    /// specials, unlocked come before locked, then the earlier special start comes first. Among
    /// non-specials, locked tasks go below unlocked ones and are ordered by rank. Otherwise, READY
    /// tasks come first, with incomplete ones ahead of complete ones. Ties fall through to the
    /// name.
    /// </summary>
    public override int Sort(TaskListInstance a, TaskListInstance b) {

        var aIsSpecial = a.taskDM.taskType == TaskType.SPECIAL;
        var bIsSpecial = b.taskDM.taskType == TaskType.SPECIAL;
        var aIsLocked = a.taskStatus == TaskProgress.TaskStatus.LOCKED;
        var bIsLocked = b.taskStatus == TaskProgress.TaskStatus.LOCKED;
        var aIsReadyVisible = a.taskStatus == TaskProgress.TaskStatus.READY;
        var bIsReadyVisible = b.taskStatus == TaskProgress.TaskStatus.READY;

        // Special tasks first
        if (aIsSpecial || bIsSpecial) {
            if (aIsSpecial == bIsSpecial) {
                // Locked special tasks last
                if (aIsLocked == bIsLocked) {
                    // Sort by special start time
                    var aSpecialStartTime = a.taskDM.specialStartTs;
                    var bSpecialStartTime = b.taskDM.specialStartTs;
                    if (aSpecialStartTime != bSpecialStartTime) {
                        return aSpecialStartTime < bSpecialStartTime ? -1 : 1;
                    }
                } else {
                    return aIsLocked ? 1 : -1;
                }
            } else {
                // Example: a locked special task against a ready non-special task returns -1, so
                // the special one is listed first despite being locked.
                return aIsSpecial ? -1 : 1;
            }
        }

        // Locked tasks next
        else if (aIsLocked || bIsLocked) {
            // Locked task shoud always be at bottom
            if (aIsLocked == bIsLocked) {
                // Sort by min player rank
                var aMinPlayerRank = a.taskDM.minPlayerRank;
                var bMinPlayerRank = b.taskDM.minPlayerRank;
                if (aMinPlayerRank != bMinPlayerRank) {
                    // The subtraction's sign gives the order. For example, rank 3 against rank 7
                    // gives -4, so the lower rank comes first.
                    return aMinPlayerRank - bMinPlayerRank;
                }
            } else {
                return aIsLocked ? 1 : -1;
            }
        }

        // Ready for collection next
        else if (aIsReadyVisible || bIsReadyVisible) {
            if (aIsReadyVisible == bIsReadyVisible) {
                // Ready and needs to be collected first
                var aIsComplete = a.taskDM.progress.isComplete;
                var bIsComplete = b.taskDM.progress.isComplete;
                if (aIsComplete != bIsComplete) {
                    // Don't need to be collected below those that need to be collected
                    return aIsComplete ? 1 : -1;
                }
            } else {
                return aIsReadyVisible ? -1 : 1;
            }
        }

        // Both names are lowercased before string.Compare, which uses the current culture's rules.
        return string.Compare(a.taskDM.name.ToLower(), b.taskDM.name.ToLower());
    }
}

public class TaskInProgressListManager : TaskListManager {
    public override bool Filter(TaskListInstance t) {
        return t.taskStatus == TaskProgress.TaskStatus.IN_PROGRESS;
    }

    public override int Sort(TaskListInstance a, TaskListInstance b) {
        // Each task's start time is its end time minus its duration in milliseconds, so the
        // earliest started task comes first.
        var aTime = a.taskDM.progress.taskInstance.endTs - a.taskDM.durationSeconds * 1000;
        var bTime = b.taskDM.progress.taskInstance.endTs - b.taskDM.durationSeconds * 1000;
        if (aTime != bTime) {
            return aTime < bTime ? -1 : 1;
        }
        return string.Compare(a.taskDM.name.ToLower(), b.taskDM.name.ToLower());
    }
}

public class TaskCompletedListManager : TaskListManager {
    public override bool Filter(TaskListInstance t) {
        switch (t.taskStatus) {
            case TaskProgress.TaskStatus.FINISHED:
            case TaskProgress.TaskStatus.CLAIMED:
            case TaskProgress.TaskStatus.NOT_COLLECTED:
                return true;
            default:
                return false;
        }
    }

    public override int Sort(TaskListInstance a, TaskListInstance b) {
        // Each task's expiry is its end time plus its expiration window, so the task expiring
        // soonest comes first.
        var aTime = a.taskDM.progress.taskInstance.endTs + a.taskDM.expirationSeconds * 1000;
        var bTime = b.taskDM.progress.taskInstance.endTs + b.taskDM.expirationSeconds * 1000;
        if (aTime != bTime) {
            return aTime < bTime ? -1 : 1;
        }
        return string.Compare(a.taskDM.name.ToLower(), b.taskDM.name.ToLower());
    }
}
