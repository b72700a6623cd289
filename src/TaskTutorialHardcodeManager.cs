/*
 * Builds one tutorial task on the client and steps it through its lifecycle with static calls.
 * Init must run first, because every other method dereferences tutorialTask. ConfigureTask picks
 * the side, and BeginTask starts a one-day run with the tutorial champion. CreateAccelerator adds
 * an accelerator that covers the whole duration to the data model and the profile, and
 * UseAccelerator ends the run immediately and removes that accelerator. ClaimTask stamps the claim
 * time and clears the champion id.
 */
using System.Linq;
using System.Collections.Generic;

public class TaskTutorialHardcodeManager {
    public const string tutorialTaskId = "DT_Task";
    public const string acceleratorId = "TUTORIAL_ACCELERATOR";
    public const string acceleratorAssetName = "Currencies/tutorialTaskAccelerator.prefab";

    public static TaskDM tutorialTask;
    public static string tutorialChampionInstanceId;

    #region Initialization
    public static void Init() {
        // Duration and expiration are both 86400 s, or one day. With a cooldown of 0, the cooldown
        // ends at the claim time itself.
        tutorialTask = new TaskDM {
            id = tutorialTaskId,
            taskType = TaskType.PLANETARY,
            currencyId = KnownCurrency.softCurrency.ToString(),
            durationSeconds = 24 * 60 * 60,
            coolDownSeconds = 0,
            expirationSeconds = 24 * 60 * 60,
            reqWorldId = "C01W01",
            minPlayerRank = 0,
            guaranteed_RewardSetId = ClientDataModel.current.generalConfigDM.firstTaskTutorial_RewardSetId,
            forceSide = ForceSide.LIGHT_SIDE,
            faction = Faction.REBELS,
            boxRewardAmounts = new Dictionary<string, int>(),
            championReqs = new[] {
                new TaskChampionRequirementDM { 
                    championRarity = 1, 
                    championLevel = 1
                },
            },
        };
    }

    public static void ConfigureTask() {
        var profile = UserProfileManager.instance.userProfile;

        // Find a side that has a champion outside the current deck.
        if (profile.champions.Values.Any(c => c.championDM.forceSide == ForceSide.LIGHT_SIDE && !profile.IsChampionInCurrentDeck(c))) {
            tutorialTask.forceSide = ForceSide.LIGHT_SIDE;
        } else if (profile.champions.Values.Any(c => c.championDM.forceSide == ForceSide.DARK_SIDE && !profile.IsChampionInCurrentDeck(c))) {
            tutorialTask.forceSide = ForceSide.DARK_SIDE;
        }
    }
    #endregion

    #region Methods
    public static void BeginTask() {
        tutorialTask.progress.taskInstance = new Task {
            taskId = tutorialTaskId,
            endTs = TimeUtility.ServerTs + tutorialTask.durationSeconds * 1000,
            champions = new TaskChampionSlot[] {
                new TaskChampionSlot {
                    championId = tutorialChampionInstanceId,
                    position = 0,
                },
            },
        };
    }

    public static void CreateAccelerator() {
        ClientDataModel.current.acceleratorsDM.Add(acceleratorId, new AcceleratorDM {
            id = acceleratorId,
            timeReducedInMin = tutorialTask.durationSeconds / 60,
            currencyId = KnownCurrency.softCurrency.ToString(),
        });
        ClientDataModel.current.currenciesDM.Add(acceleratorId, new CurrencyDM {
            id = acceleratorId,
            currencyType = CurrencyType.TASK_ACCELERATOR,
            assetName = acceleratorAssetName,
            bundleId = -1,
        });
        UserProfileManager.instance.userProfile.currencies.Add(acceleratorId, 1);
    }

    public static void UseAccelerator() {
        // Setting the end time to now is the same as removing the whole remaining duration. The
        // accelerator entries added by CreateAccelerator are then removed.
        tutorialTask.progress.taskInstance.endTs = TimeUtility.ServerTs;
        ClientDataModel.current.acceleratorsDM.Remove(acceleratorId);
        ClientDataModel.current.currenciesDM.Remove(acceleratorId);
        UserProfileManager.instance.userProfile.currencies.Remove(acceleratorId);
    }

    public static void ClaimTask() {
        // Because the cooldown is 0, the cooldown window that starts at this claim time has
        // already ended.
        tutorialTask.progress.taskInstance.claimTs = TimeUtility.ServerTs;
        tutorialChampionInstanceId = null;
    }
    #endregion
}
