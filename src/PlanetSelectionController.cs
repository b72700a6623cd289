/*
 * Builds the scrollable planet list. Start waits for online data, keeps the worlds sorted by
 * planet order without the tutorial worlds, and gives the table an extra first row when an event
 * is shown. ConfigureInstance maps each row to the event or to a world, shifting world indexes by
 * one when the event row exists, and wires clicks to OnEventLand or OnLand. Start also scrolls to
 * a newly unlocked planet and sets the continue button from the farthest mission on each side. In
 * the migration tutorial, tutorialReady holds back the transition in until the table is built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common;
using BridaFen.Common.Singleton;
using System;

public class PlanetSelectionController : SceneController 
{
    const string EVENT_LOOKUP_NAME = "planetSelection";

    public AnimatedScrollableList table;
    public float tableOffset = 0;

    public GameObject continueButton;

    List<WorldDM> worlds;
    SWTDEventDM cachedEvent;
    AssetScreenDM cachedEventScreen;
    EventCollectedData eventData;
    MissionDM continueMission;

    public TutorialUIController migrationTutorialController;

    private bool tutorialReady = false;

    /// <summary>
    /// True only at the migration tutorial's planet detail step. It hides the event row and makes
    /// the first row the tutorial's target.
    /// </summary>
    private bool IsInTutorial
    {
        get
        {
            return (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MigrationStage_PlanetDetail);
        }
    }

    IEnumerator Start () 
    {
        // Outside the tutorial the transition may start at once. In the tutorial it waits for the
        // table, because ConfigureInstance moves the tutorial container onto the first row.
        this.tutorialReady = !IsInTutorial;
        continueButton.SetActive(false);
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

        SceneTransitionManager.ReplaceCurrentSceneModel(new SceneModel());
        Reporting.WorldsListDisplayedEvent();

        // In the tutorial the event is ignored so that row 0 is a world. An event without an asset
        // screen only logs a warning and still gets its row.
        this.cachedEvent = this.IsInTutorial ? null : Singleton<SWTDEventManager>.instance.currentEvent;
        this.cachedEventScreen = Singleton<SWTDEventManager>.instance.eventScreenDM(EVENT_LOOKUP_NAME);

        if(cachedEvent != null && cachedEventScreen == null)
        {
            Log.Warning("Couldn't find asset screen {0}", EVENT_LOOKUP_NAME);
        }

        worlds = new List<WorldDM>(ClientDataModel.current.worldsDM.Values);
        // The tutorial world is removed by id. After sorting, the first world whose id contains
        // TUT is also removed; when none matches, Find returns null and Remove does nothing.
        worlds.RemoveAll((WorldDM w) => w.id == TutorialHardcodeManager.tutorialWorldId);
        // Subtracting sorts by ascending planetOrder: orders 3 and 1 give 2, which places the
        // second world first.
        worlds.Sort((WorldDM a, WorldDM b) => { return a.planetOrder - b.planetOrder; } );
        WorldDM tutorialWorldDM = worlds.Find((WorldDM w) => w.id.IndexOf("TUT") > -1);
        worlds.Remove(tutorialWorldDM);
        

        this.table.SetTopOffset(tableOffset);
        this.table.SetConfigureInstanceDelegate(this.ConfigureInstance);
        // The event takes row 0, so 6 worlds give 7 rows when an event is shown.
        this.table.ReloadData(this.cachedEvent == null ? worlds.Count : worlds.Count + 1);
        this.table.GotoTop();

        this.tutorialReady = true;
        
        //Go to new planet if appropriate
        if(Singleton<UserProfileManager>.instance.IsPlanetRecentlyUnlocked())
        {
            //It is. Now, which one is it?
            string newPlanet = Singleton<UserProfileManager>.instance.GetNewPlanetUnlockedId();
  
            //Index of the unlocked planet
            int unlockIndex = worlds.FindIndex(w=> w.id == newPlanet);

            if(unlockIndex > -1) //Is in list? 
            {
                if(cachedEvent != null)
                {
                    // Skips the event row: the planet at world index 2 sits in table row 3.
                    unlockIndex++;
                }

                // Input stays blocked until the table reports that it reached the item.
                UICamera.StartBlockingInput();

                table.GoGetListItem(unlockIndex, true, (Transform t)=>
                {
                    UICamera.StopBlockingInput();
                });
            }
        }

        string lastLightMissionId = MissionUtils.GetFarthestMissionIdPerForceSide(ForceSide.LIGHT_SIDE);
        string lastDarkMissionId = MissionUtils.GetFarthestMissionIdPerForceSide(ForceSide.DARK_SIDE);


        // With progress on both sides, the continue target follows the side of the last mission
        // played, and with no last mission the button stays hidden. With progress on only one
        // side, that side is used.
        if(!string.IsNullOrEmpty(lastLightMissionId) && !string.IsNullOrEmpty(lastDarkMissionId))
        {
            MissionProgress lastMissionPlayed = MissionUtils.GetLastMissionPlayed();
            if(lastMissionPlayed != null)
            {
                ConfigureContinueButton(lastMissionPlayed.forceSide == ForceSide.LIGHT_SIDE ? lastLightMissionId : lastDarkMissionId);
            }
        }
        else if(!string.IsNullOrEmpty(lastLightMissionId))
        {
            ConfigureContinueButton(lastLightMissionId);
        }
        else if(!string.IsNullOrEmpty(lastDarkMissionId))
        {
            ConfigureContinueButton(lastDarkMissionId);
        }
    }

    /// <summary>
    /// Waits frame by frame for tutorialReady before running the base transition.
    /// </summary>
    public override IEnumerator OnBeginTransitionIn()
    {
        while(!tutorialReady)
        {
            yield return null;
        }

        yield return StartCoroutine(base.OnBeginTransitionIn());
    }

    /// <summary>
    /// pos is the table row. With an event, row 0 is the event and row n shows worlds[n - 1];
    /// without one, row n shows worlds[n].
    /// </summary>
    private void ConfigureInstance (Transform t, int pos)
    {
        PlanetSelectionListItemController controller = t.GetComponent<PlanetSelectionListItemController>();
        if(controller != null)
        {
            string newPlanetUnlockedId = Singleton<UserProfileManager>.instance.GetNewPlanetUnlockedId();
            if(cachedEvent != null)
            {
                if(pos == 0)
                {
                    controller.ConfigureEvent(this.cachedEvent, this.cachedEventScreen);
                    controller.onClickAction = OnEventLand;
                }
                else
                {
                    WorldDM w = worlds[pos - 1];
                    controller.Configure(w, newPlanetUnlockedId == w.id);
                    controller.onClickAction = OnLand;
                }
            }
            else
            {
                WorldDM w = worlds[pos];
                controller.Configure(w, newPlanetUnlockedId == w.id);
                controller.onClickAction = OnLand;
            }

            // The tutorial has no event row, so row 0 is the first world. Its button is added to
            // the tutorial's available buttons, and the tutorial container is moved onto the row.
            if(this.IsInTutorial && pos == 0)
            {
                this.migrationTutorialController.availableButtons.Add(controller.button);
                this.migrationTutorialController.container.transform.position = t.position;
            }
        }
    }

    /// <summary>
    /// Click handler for world rows. It lands with no mission, so the stage model gets no
    /// pre-battle model.
    /// </summary>
    private void OnLand(WorldDM world)
    {
        if(world == null)
        {
            Log.Error("Trying to access a null planet");
            return;
        }
        OnLand(world, null);
    }

    /// <summary>
    /// Called by a row click with no mission or by the continue button with its mission; only a
    /// mission adds a pre-battle model. At the migration planet step the tutorial advances and the
    /// last PushToScene argument becomes false.
    /// </summary>
    private void OnLand(WorldDM world, MissionDM missionDM)
    {
        StartCoroutine(LeaderBoards.FriendsMissions.GetNewWorldRanking(world.id));
        bool transition = false;

        if(!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MigrationStage_Planet)
        {
            TutorialState.Advance();
            transition = true;
        }
        StageSelectionController.Model model = new StageSelectionController.Model() 
            { worldDM = world,
              preBattleModel = missionDM == null ? null : 
                PopupDataModel.PreBattle(world, missionDM, 0, false)
            };
        SceneTransitionManager.PushToScene(SceneRegistry.StageSelectionScene, model, !transition);
    }

    /// <summary>
    /// Clicking a coming-soon event does nothing.
    /// </summary>
    private void OnEventLand(WorldDM world)
    {
        SWTDEventDM currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;
        if(currentEvent != null && currentEvent.state == SWTDEventState.COMING_SOON)
        {
            return;
        }

        // The event row passes no world: the gate of either side lets the player in.
        UserProfile user = Singleton<UserProfileManager>.instance.userProfile;
        // The conditional operator binds more loosely than &&, so the && belongs wholly to the
        // branch without a world.
        if(world != null ? !user.CanParticipateInEvent(world.forceSide) : !user.CanParticipateInEvent(ForceSide.LIGHT_SIDE) && !user.CanParticipateInEvent(ForceSide.DARK_SIDE))
        {
            PopupManager.ShowPopup(PopupDataModel.Ok(Singleton<AppLocalization>.instance.Get("UI_CantParticipateInEventPopup_Title"), 
                Singleton<AppLocalization>.instance.Get("UI_CantParticipateInEventPopup_Message"), SceneRegistry.GenericPopUpScene));
            return;
        }

        StartCoroutine(OnEventLandCoroutine());
    }

    /// <summary>
    /// Previous-day rewards are checked before the event user data is refreshed. A refresh error
    /// ends the coroutine with no popup and no scene change.
    /// </summary>
    private IEnumerator OnEventLandCoroutine()
    {
        yield return StartCoroutine(this.CheckPreviousDayRewards());
        AsyncResult<bool> asyncResult = Singleton<SWTDEventManager>.instance.RefreshCurrentEventUserData();
        yield return StartCoroutine(asyncResult.WaitForCompletition());
        if(asyncResult.error)   
        {
            yield break;
        }
        UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;

        SWTDEventDM currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;
        // For an active event, the refreshed profile must hold user data for the event's type,
        // challenge or arena; without it a popup says the player cannot take part. Other types go
        // straight on.
        if(currentEvent.state == SWTDEventState.ACTIVE)
        {
            // check if player already participated
            bool cantParticipate = false;
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    if(profile.challengeEventUserData == null)
                    {
                        cantParticipate = true;
                    } else {
                        Reporting.GoToEvent();
                    }
                    break;
                case SWTDEventType.ARENA:
                    if (profile.arenaEventUserData == null)
                    {
                        cantParticipate = true;
                    }
                    else
                    {
                        Reporting.GoToArena();
                    }
                    break;
            }

            if(cantParticipate)
            {
                PopupManager.ShowPopup(PopupDataModel.Ok(
                    Singleton<AppLocalization>.instance.Get("UI_CantParticipateInEventPopup_Title"), 
                    Singleton<AppLocalization>.instance.Get("UI_CantParticipateInEventPopup_Message2"), SceneRegistry.GenericPopUpScene));
                yield break;
            }
        }        
        
        UICamera.StartBlockingInput();
        // Input is blocked only while the loading popup fades in.
        yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot));
        UICamera.StopBlockingInput();

        // eventData is set by CheckPreviousDayRewards when the server returned previous-day
        // results. In that case the results scene opens instead of the event center.
        if(eventData != null)
        {
            EventPreviousResultController.Model eventResultModel = new EventPreviousResultController.Model() {eventDataCollect = this.eventData};
            SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult, eventResultModel);
        } else {
            SceneTransitionManager.PushToScene(SceneRegistry.EventCenterScene);
        }
    }

    /// <summary>
    /// Requests the previous event day's rewards only when storage has no key or its first key
    /// differs from that day's id. The key is rewritten only after a response with data, so errors
    /// or empty responses are requested again next time.
    /// </summary>
    private IEnumerator CheckPreviousDayRewards()
    {
        EventDayDM previousEventDay = Singleton<SWTDEventManager>.instance.previousEventDay;
        KeyValueStorage storage = KeyValueStorage.Instance(KeyValueStorage.Storage.EVENT_LAST_DAY_REWARDS);
        List<string> keys = storage.GetKeys();
        if(previousEventDay != null)
        {
            bool needsToCheckLastDayRewards = keys.Count == 0 || keys[0] != previousEventDay.id;
            if(needsToCheckLastDayRewards)
            {
                bool ready = false;
                Singleton<SessionManager>.instance.EventLastDayRewards(previousEventDay.id, 
                (Error err, EventGetLastDayRewardsResponse resp) => 
                {
                    if(err == null && resp.payloadHasData)
                    {
                        this.eventData = resp.payload;
                        Log.Debug("Current bracket " + this.eventData.bracket);
                        storage.RemoveAllKeys();
                        storage.SetValue<bool>(previousEventDay.id, true);
                    }
                    ready = true;
                });
                // Polls each frame until the callback has run, whether or not it succeeded.
                while(!ready)
                {
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// For a completed mission, picks the next mission if it is unlocked, or else the same mission
    /// if its difficulty is not completed up to the maximum level. For an unfinished mission, picks
    /// it if it is unlocked. If no case applies, the button stays hidden.
    /// </summary>
    private void ConfigureContinueButton(string missionId)
    {
        if(MissionUtils.IsMissionComplete(missionId))
        {
            MissionDM missionComplete = ClientDataModel.current.missionsDM[missionId];
            MissionDM nextMission = MissionUtils.GetNextMission(missionComplete);
            if(MissionUtils.IsMissionUnlocked(nextMission))
            {
                continueMission = nextMission;
            } else if(!MissionUtils.IsMissionDifficultyCompleted(missionComplete, ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel)) {
                continueMission = missionComplete;
            }
        } else if(MissionUtils.IsMissionUnlocked(missionId))
        {
            continueMission = ClientDataModel.current.missionsDM[missionId];
        }
        continueButton.SetActive(continueMission != null);

    }

    public void OnContinueButton()
    {
        OnLand(continueMission.worldDM, continueMission);
    }
}
