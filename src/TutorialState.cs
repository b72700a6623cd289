/*
 * Holds the tutorial's current step in static state and tells subscribers when it changes. Steps
 * form one ordered enum: Advance walks it by adding one, while SetTutorialState jumps to any step.
 * Both then run OnStateChanged, which calls the StepChanged handlers, drops those that return
 * false, and reports the step through Reporting. CheckForTutorialDone, also used by Init, reads
 * the profile and AppConfig to decide whether the tutorial is already over. eventIds maps steps to
 * integer ids, and ParseStep and IsValidStep turn step names into enum values.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class TutorialState
{
    public delegate bool StepChangedHandler(Step newStep);
    public static event StepChangedHandler StepChanged
    {
        add
        {
            // A new handler is called at once with the current step and kept only if it returns
            // true, so a handler that returns false is never subscribed.
            if (value(currentStep))
            {
                stepHandlers.Add(value);
            }
        }
        remove
        {
            stepHandlers.Remove(value);
        }
    }

    private static List<StepChangedHandler> stepHandlers = new List<StepChangedHandler>();

    public delegate bool MessageHandler(string message);
    public static event MessageHandler MessageReceived
    {
        add
        {
            // Unlike StepChanged, the handler is stored without being called, and the same
            // delegate can be added more than once.
            messageHandlers.Add(value);
        }

        remove
        {
            messageHandlers.Remove(value);
        }
    }

    private static List<MessageHandler> messageHandlers = new List<MessageHandler>();

    /// <summary>
    /// Step-to-id table in which -1 marks steps without an id. The migration ids reuse numbers also
    /// given to main steps (3 to 29 appear twice), so an id alone does not identify a step.
    /// </summary>
    public static Dictionary<Step, int> eventIds = new Dictionary<Step,int>
 {
  {Step._PARSE_ERROR                         , -1},
  {Step.TutorialStart                        , 1 },
  {Step.WelcomeDialog                        , -1},
  {Step.MissionA_TapTowerSlot1               , 3 },
  {Step.MissionA_BuildRangedTower1           , 4 },
  {Step.MissionA_ConfirmBuildRangedTower1    , 5 },
  {Step.MissionB_SelectHero                  , 6 },
  {Step.MissionB_MoveHero                    , 7 },
  {Step.MissionA_TapFirstWave                , 8 },
  {Step.MissionA_ConfirmTapFirstWave         , 9 },
  {Step.MissionA_FirstWave                   , 10},
  {Step.MissionA_StartSecondWave             , 11},
  {Step.MissionB_PointSkillBar               , 12},
  {Step.MissionB_ActivateSkill               , 13},
  {Step.MissionA_WaitForEnemiesToDie         , 14},
  {Step.MissionA_MissionComplete             , 15},
  {Step.MissionA_TransitionOut               , 16},
  {Step.MissionA_RewardScreen                , 17},
  {Step.Champion_MenuButton                  , 18},
  {Step.Champion_PortraitButton              , 19},
  {Step.Champion_Unlock                      , 20},
  {Step.Champion_UnlockResults               , 21},
  {Step.Champion_UnlockDetail                , 22},
  {Step.Champion_Perk1                       , 23},
  {Step.Champion_PerkDetail                  , 24},
  {Step.Champion_Perk2                       , 25},
  {Step.Champion_OpenPerkTree                , 26},
  {Step.Champion_UnlockPerkDetail            , 27},
  {Step.Champion_UnlockPerk                  , 28},
  {Step.Champion_ClosePerkTree1              , 29},
  {Step.Champion_ClosePerkTree2              , 30},
  {Step.Champion_Back1                       , 31},
  {Step.Champion_Back2                       , 32},
  {Step.PreBattle_StageDetail                , 33},
  {Step.PreBattle_Stage                      , 34},
  {Step.PreBattle_Continue                   , 35},
  {Step.PreBattle_Edit                       , 36},
  {Step.PreBattle_Add                        , 37},
  {Step.PreBattle_ChampionSelect             , 38},
  {Step.PreBattle_ConfirmChampion            , 39},
  {Step.PreBattle_ConfirmDeck                , 40},
  {Step.PreBattle_StartMission               , 41},
  {Step.MissionB_Begin                       , 42},
  {Step.MissionB_TapTowerSlot1               , 43},
  {Step.MissionB_UpgradeTower1               , 44},
  {Step.MissionB_ConfirmUpgradeTower1        , 45},
  {Step.MissionB_TapFirstWave                , 46},
  {Step.MissionB_ConfirmTapFirstWave         , 47},
  {Step.MissionB_FirstWave                   , 48},
  {Step.MissionB_TapAutoPlay                 , 49},
  {Step.MissionB_WaitForEnemiesToDie         , 50},
  {Step.MissionB_End                         , 51},
  {Step.Inbox_MenuButton                     , 52},
  {Step.Inbox_AcceptAll                      , 53},
  {Step.Store_MenuButtonDetail               , 54},
  {Step.Store_MenuButton                     , 55},
  {Step.Store_Offer                          , 56},
  {Step.Store_Popup                          , 57},
  {Step.Store_PopupConfirm                   , 58},
  {Step.Store_Results                        , 59},
  {Step.NameCreation                         , 60},

  {Step.MigrationStart                       , 2 },
  {Step.MigrationInboxA_MenuButton           , 3 },
  {Step.MigrationInboxA_Detail               , 4 },
  {Step.MigrationInboxA_AcceptAll            , 5 },
  {Step.MigrationChampion_MenuButton         , 6 },
  {Step.MigrationChampion_PortraitButton     , 7 },
  {Step.MigrationChampion_Unlock             , 8 },
  {Step.MigrationChampion_UnlockResults      , 9 },
  {Step.MigrationChampion_UnlockDetail       , 10},
  {Step.MigrationChampion_Perk1              , 11},
  {Step.MigrationChampion_PerkDetail         , 12},
  {Step.MigrationChampion_Perk2              , 13},
  {Step.MigrationChampion_OpenPerkTree       , 14},
  {Step.MigrationChampion_UnlockPerkDetail   , 15},
  {Step.MigrationChampion_UnlockPerk         , 16},
  {Step.MigrationChampion_ClosePerkTree1     , 17},
  {Step.MigrationChampion_ClosePerkTree2     , 18},
  {Step.MigrationChampion_Back1              , 19},
  {Step.MigrationChampion_Back2              , 20},
  {Step.MigrationStage_PlanetDetail          , 21},
  {Step.MigrationStage_Planet                , 22},
  {Step.MigrationStage_StageDetail           , 23},
  {Step.MigrationPlayerRank_MenuButton       , 24},
  {Step.MigrationPlayerRank_Detail           , 25},
  {Step.MigrationPlayerRank_Close            , 26},
  {Step.MigrationInboxB_Detail               , 27},
  {Step.MigrationInboxB_MenuButton           , 28},
  {Step.MigrationEnd                         , 29},

// Tasks
  {Step.TaskTutorialStart                    , -1},
  {Step.TaskPopupDetail                      , -1},
  {Step.TaskChampionSlot                     , -1},
  {Step.TaskChampionSelect                   , -1},
  {Step.TaskBegin                            , -1},
  {Step.TaskBeginAnimation                   , -1},
  {Step.TaskAcceleratorOpen                  , -1},
  {Step.TaskAcceleratorUse                   , -1},
  {Step.TaskAcceleratorUseAnimation          , -1},
  {Step.TaskCollect                          , -1},
  {Step.TaskRewards                          , -1},
  {Step.TutorialDone                         , 61},
 };

    /// <summary>
    /// Starts as TutorialDone, so Advance does nothing until a step is set.
    /// </summary>
    private static Step _currentStep = Step.TutorialDone;
    /// <summary>
    /// Copied from AppConfig by CheckForTutorialDone; when set, IsDone is true whatever the stored
    /// step.
    /// </summary>
    static bool skipTutorial = false;

    /// <summary>
    /// Declaration order is the tutorial order. Advance moves to the next member, so NameCreation
    /// leads to MigrationStart and MigrationEnd leads to TaskTutorialStart, and OnStateChanged's
    /// range checks compare ordinals. Inserting or reordering members changes both behaviours.
    /// </summary>
    public enum Step
    {
        _PARSE_ERROR,
        TutorialStart,
        WelcomeDialog,

        MissionA_TapTowerSlot1,
        MissionA_BuildRangedTower1,
        MissionA_ConfirmBuildRangedTower1,

        MissionB_SelectHero,
        MissionB_MoveHero,

        MissionA_TapFirstWave,
        MissionA_ConfirmTapFirstWave,
        MissionA_FirstWave,
        MissionA_StartSecondWave,
        MissionB_PointSkillBar,

        MissionB_ActivateSkill,
        MissionA_WaitForEnemiesToDie,
        MissionA_MissionComplete,
        MissionA_TransitionOut,
        MissionA_RewardScreen,

        Champion_MenuButton,
        Champion_PortraitButton,
        Champion_Unlock,
        Champion_UnlockResults,
        Champion_UnlockDetail,
        Champion_Perk1,
        Champion_PerkDetail,
        Champion_Perk2,
        Champion_OpenPerkTree,
        Champion_UnlockPerkDetail,
        Champion_UnlockPerk,
        Champion_ClosePerkTree1,
        Champion_ClosePerkTree2,
        Champion_Back1,
        Champion_Back2,

        PreBattle_StageDetail,
        PreBattle_Stage,
        PreBattle_Continue,
        PreBattle_Edit,
        PreBattle_Add,
        PreBattle_ChampionSelect,
        PreBattle_ConfirmChampion,
        PreBattle_ConfirmDeck,
        PreBattle_StartMission,

        MissionB_Begin,

        MissionB_TapTowerSlot1,
        MissionB_UpgradeTower1,
        MissionB_ConfirmUpgradeTower1,

        MissionB_TapFirstWave,
        MissionB_ConfirmTapFirstWave,
        MissionB_FirstWave,
        MissionB_TapAutoPlay,
        MissionB_WaitForEnemiesToDie,
        MissionB_End,

        Inbox_MenuButton,
        Inbox_AcceptAll,

        Store_MenuButtonDetail,
        Store_MenuButton,
        Store_Offer,
        Store_Popup,
        Store_PopupConfirm,
        Store_Results,

        NameCreation,
        
        // MIGRATION STEPS STARTING HERE
        MigrationStart,
        MigrationInboxA_MenuButton,
        MigrationInboxA_Detail,
        MigrationInboxA_AcceptAll,

        MigrationChampion_MenuButton,
        MigrationChampion_PortraitButton,
        MigrationChampion_Unlock,
        MigrationChampion_UnlockResults,
        MigrationChampion_UnlockDetail,
        MigrationChampion_Perk1,
        MigrationChampion_PerkDetail,
        MigrationChampion_Perk2,
        MigrationChampion_OpenPerkTree,
        MigrationChampion_UnlockPerkDetail,
        MigrationChampion_UnlockPerk,
        MigrationChampion_ClosePerkTree1,
        MigrationChampion_ClosePerkTree2,
        MigrationChampion_Back1,
        MigrationChampion_Back2,

        MigrationStage_PlanetDetail,
        MigrationStage_Planet,
        MigrationStage_StageDetail,

        MigrationPlayerRank_MenuButton,
        MigrationPlayerRank_Detail,
        MigrationPlayerRank_Close,

        MigrationInboxB_Detail,
        MigrationInboxB_MenuButton,
        MigrationEnd,

        // Tutorial Tasks
        TaskTutorialStart,
        TaskPopupDetail,
        TaskChampionSlot,
        TaskChampionSelect,
        TaskBegin,
        TaskBeginAnimation,
        TaskAcceleratorOpen,
        TaskAcceleratorUse,
        TaskAcceleratorUseAnimation,
        TaskCollect,
        TaskRewards,
        TutorialDone,
    }

    public static bool IsDone
    {
        get { return currentStep == Step.TutorialDone || TutorialState.skipTutorial; }
    }

    public static Step currentStep
    {
        get { return _currentStep; }
        // Assigning here skips OnStateChanged, so handlers and reporting don't see the change;
        // Advance uses this setter and then calls OnStateChanged itself.
        set { _currentStep = value; }
    }

    public static void Init()
    {
        // Unless the step already equals TutorialStart, this counts as a change and notifies
        // handlers, since the default step is TutorialDone.
        if (!CheckForTutorialDone())
        {
            SetTutorialState(Step.TutorialStart);
        }
    }

    public static bool CheckForTutorialDone()
    {
        skipTutorial = AppConfig.skipTutorial;
        // Either a finished profile or the config flag forces TutorialDone directly, without
        // notifying handlers or reporting.
        if (Singleton<UserProfileManager>.instance.userProfile.basicUserData.tutorialEnded || skipTutorial)
        {
            _currentStep = Step.TutorialDone;
            return true;
        }
        return false;
    }

    private static void OnStateChanged()
    {
        // Walks backwards so that RemoveAt(i) only shifts entries that were already visited.
        for (int i = stepHandlers.Count - 1; i >= 0; --i)
        {
            StepChangedHandler handler = stepHandlers[i];
            if (!handler(currentStep))
            {
                stepHandlers.RemoveAt(i);
            }
        }

        bool migrating = Singleton<UserProfileManager>.instance.userProfile.basicUserData.migrated;

        // Soft blow up for the failure case, when a bad error happens
        if((currentStep == Step.TutorialDone) && migrating)
        {
            // For migrated profiles, reaching TutorialDone still runs the handlers above but sends
            // no report.
            return;
        }

        // For migrated profiles, a return to TutorialStart is flagged as a full reset.
        bool isFullReset = (currentStep == Step.TutorialStart) && migrating;
        // Any step after NameCreation and before TutorialDone counts, which covers the Migration
        // steps and also the Task steps.
        bool isMigration = ((int)currentStep > (int)Step.NameCreation) && ((int)currentStep < (int)Step.TutorialDone);

        Reporting.TutorialStep(currentStep, isFullReset || isMigration);

    }

    // debug use only.
    private static void SetTutorialState(string step)
    {
        Log.Debug("Set Tutorial State to: " + step);
        if (string.IsNullOrEmpty(step))
        {
            // A null or empty name restarts the tutorial. Other names go through ParseStep, and
            // SetTutorialState turns its failure value into TutorialStart.
            SetTutorialState(Step.TutorialStart);
        }
        else
        {
            SetTutorialState(ParseStep(step));
        }
    }

    public static void SetTutorialState(Step step)
    {
        var oldStep = _currentStep;
        // A name that failed to parse restarts the tutorial instead of leaving the step unchanged.
        if(step == Step._PARSE_ERROR)
        {
            step = Step.TutorialStart;
            Log.Warning("Unknown tutorial step given: {0}, defaulting to: {1}", step, currentStep);
        }
        // Setting the current step again does nothing, so handlers and reporting run only on real
        // changes.
        if (step == oldStep)
        {
            return;
        }

        _currentStep = step;
        OnStateChanged();
    }

    public static void Advance()
    {
        if (currentStep == Step.TutorialDone)
        {
            return;
        }

        Log.Debug("=========================================================");
        Log.Debug("Tutorial Advance: old currentStep: " + currentStep.ToString());
        // Moves to the next enum member: NameCreation becomes MigrationStart, and TaskRewards
        // becomes TutorialDone, after which the guard above stops further moves.
        currentStep = (Step)((int)currentStep + 1);

        Log.Debug("Tutorial Advance: new currentStep: " + currentStep.ToString());

        OnStateChanged();
    }

    public static Step ParseStep(string step)
    {
        // A null result from ParseUtility.ParseEnum is treated as a failed parse and mapped to
        // _PARSE_ERROR.
        var val = ParseUtility.ParseEnum(typeof(Step), step);
        if(val != null)
        {
            return (Step)val;
        }
        else
        {
            return Step._PARSE_ERROR;
        }
    }

    public static bool IsValidStep(string step)
    {
        // True for any name that parses to a step other than the _PARSE_ERROR marker.
        return (ParseStep(step) != Step._PARSE_ERROR);
    }
}
