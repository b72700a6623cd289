/*
 * Tracks the single live event, either a challenge or an arena, and owns the controller component
 * that serves that event's data. Configure runs on Start and again on each data model or user
 * profile update. It looks up the challenge feature id first and falls back to arena, finds the
 * event, drops a controller of the wrong kind and adds one of the right kind. Whenever the event
 * is set, its days are sorted and given indexes and time windows, and then onEventUpdated fires.
 * The day lookups, the day-end watcher and the scene routing all read this shared current event
 * and controller.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections.Generic;

public class SWTDEventManager : Singleton<SWTDEventManager>
{
    private SWTDEventDM _currentEvent;
    /// <summary>
    /// Holds the controller added in Configure. It stays null when no event is selected, and also
    /// when the event's type matches neither case in Configure's switch.
    /// </summary>
    private EventManagerController _managerController;

    /// <summary>
    /// Raised after currentEvent takes a new value, once that event's days have been processed.
    /// </summary>
    public event System.Action onEventUpdated;

    public SWTDEventDM currentEvent
    {
        get { return _currentEvent; }
        set
        {
            // Assigning the same reference again, including null over null, does nothing, so
            // Configure can run repeatedly without firing onEventUpdated each time.
            if (_currentEvent == value)
            {
                return;
            }

            _currentEvent = value;
            // Days are processed before listeners are told, so handlers see indexes and time
            // windows already set. If no controller exists yet, this call returns early and
            // Configure repeats it once the controller is added.
            EventDaysPostProcess();
            FireOnCurrentEventUpdated();
        }
    }

    /// <summary>
    /// Retrieves the current event day model
    /// </summary>
    public EventDayDM currentEventDay
    {
        get
        {
            // Returns the first day of the current event whose window holds the server time. The
            // window is half-open, so at a boundary only the later day matches: with windows
            // [1000, 2000) and [2000, 3000), server time 2000 gives the second day. Returns null
            // before the first day, after the last, or with no event or controller.
            if (this.currentEvent == null || managerController == null)
            {
                return null;
            }

            foreach (var eventDay in managerController.GetEventDays().Values)
            {
                if (eventDay.eventId == this.currentEvent.id &&
                    TimeUtility.ServerTs >= eventDay.startTs &&
                    TimeUtility.ServerTs < eventDay.endTs)
                {
                    return eventDay;
                }
            }

            return null;
        }
    }

    public EventDayDM previousEventDay
    {
        get
        {
            // Finds the day whose dayIndex is one less than today's. Indexes start at 1 in
            // EventDaysPostProcess, so on the first day no day has index 0 and the result is null;
            // an index below 1 returns null straight away.
            EventDayDM currentDay = currentEventDay;
            if (currentDay == null || currentDay.dayIndex < 1)
            {
                return null;
            }

            foreach (EventDayDM eventDay in managerController.GetEventDays().Values)
            {
                if (eventDay.eventId == this.currentEvent.id &&
                    eventDay.dayIndex == currentDay.dayIndex - 1)
                {
                    return eventDay;
                }
            }

            return null;
        }
    }
    
    public EventManagerController managerController
    {
        get { return _managerController; }
        set { _managerController = value; }
    }
        
    /// <summary>
    /// Configures once for the current state, then subscribes so that any later data model or
    /// profile update redoes the event selection.
    /// </summary>
    private void Start()
    {
        Configure();
        InitializationManager.instance.DataModelUpdated += Configure;
        UserProfileManager.instance.Updated += Configure;
    }
    
    /// <summary>
    /// Lets the parameterless Configure handle the profile Updated event, which passes a
    /// UserProfile. The argument is ignored, and Configure reads the profile again from
    /// UserProfileManager.
    /// </summary>
    private void Configure(UserProfile userProfile)
    {
        Configure();
    }
    
    /// <summary>
    /// Collects the current event's days from the controller, sorts them by ascending order and
    /// numbers them from 1. Each day then gets a consecutive window of dayDurationSeconds starting
    /// at the event's startTimeTs. Example: startTimeTs 5,000 and dayDurationSeconds 10 give day 1
    /// from 5,000 to 15,000 and day 2 from 15,000 to 25,000. Does nothing without an event, a
    /// controller or a day dictionary.
    /// </summary>
    private void EventDaysPostProcess()
    {
        if (currentEvent == null)
        {
            return;
        }
        
        if (managerController == null || managerController.GetEventDays() == null)
        {
            return;
        }
        
        List<EventDayDM> eventDays = new List<EventDayDM>();

        foreach (var day in managerController.GetEventDays().Values)
        {
            if (day.eventId == currentEvent.id)
            {
                eventDays.Add(day);
            }
        }

        eventDays.Sort((a, b) =>
                       {
                           // Two days that share an order value are logged as an error but still
                           // sorted. Their relative position is then not fixed, because List.Sort
                           // is not stable.
                           if (a.order == b.order && a.id != b.id)
                           {
                               Log.Error("There's two days with the same order value... id1: '" + a.id +
                                         "'  id2: '" + b.id + "'");
                           }
                           return a.order - b.order;
                       });

        for (var index = 0; index < eventDays.Count; index++)
        {
            eventDays[index].SetDayIndex(index + 1);
            // The duration is multiplied by 1000 to bring seconds to the scale of startTimeTs.
            // Each end equals the next day's start, so the windows neither gap nor overlap.
            eventDays[index].SetStartTimeTs(index * currentEvent.dayDurationSeconds * 1000 + currentEvent.startTimeTs);
            eventDays[index].SetEndTimeTs((index + 1) * currentEvent.dayDurationSeconds * 1000 + currentEvent.startTimeTs);
        }
    }

    /// <summary>
    /// Chooses which event is live. A null data model, a null user profile, no feature id for
    /// either type, or an empty event table all clear currentEvent. A challenge id wins over an
    /// arena id, and the event table switches together with the id so that the lookup searches the
    /// matching dictionary.
    /// </summary>
    private void Configure()
    {
        var dataModel = ClientDataModel.current;
        if (dataModel == null)
        {
            currentEvent = null;
            return;
        }

        var user = UserProfileManager.instance.userProfile;
        if (user == null)
        {
            currentEvent = null;
            return;
        }

        var idEvent = dataModel.IdForFeature(FeatureType.CHALLENGE);
        var eventsData = dataModel.eventsDM;

        if (string.IsNullOrEmpty(idEvent))
        {
            idEvent = dataModel.IdForFeature(FeatureType.ARENA);
            eventsData = dataModel.arenaEventsDM;
        }

        if (string.IsNullOrEmpty(idEvent) || eventsData == null || eventsData.Count == 0)
        {
            currentEvent = null;
            return;
        }

        currentEvent = eventsData.TryGetValue(idEvent);

        // Destroy the event controller if event changes
        TryDestroyCurrentEventController();

        // A controller is created only when none exists: on the first run, or after a mismatched
        // one was just dropped. Event types other than the two cases leave managerController null.
        // EventDaysPostProcess is called again because the setter ran it before this controller
        // existed, and it returned early then.
        if (currentEvent != null && managerController == null)
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    // The controller is added as a component on this manager's own game object.
                    managerController = gameObject.AddComponent<EventManagerChallengeController>();
                    break;
                case SWTDEventType.ARENA:
                    managerController = gameObject.AddComponent<EventManagerArenaController>();
                    break;
            }
            EventDaysPostProcess();
        }
    }

    /// <summary>
    /// If original controller doesn't match the currentEvent type, safely destroys it 
    /// </summary>
    public void TryDestroyCurrentEventController()
    {
        // For arena and challenge events, removes a controller of the other kind and clears the
        // reference. The reference is nulled at once because Unity's Destroy takes effect only at
        // the end of the frame, and Configure checks for null right after this call to build the
        // replacement. A missing event or controller, or any other event type, leaves things
        // unchanged.
        if (currentEvent == null)
        {
            return;
        }

        if (managerController == null)
        {
            return;
        }

        switch (currentEvent.sWTDEventType)
        {
            case SWTDEventType.ARENA:
                if (!(managerController is EventManagerArenaController))
                {
                    Destroy(managerController);
                    managerController = null;
                }
                break;

            case SWTDEventType.CHALLENGE:
                if (!(managerController is EventManagerChallengeController))
                {
                    Destroy(managerController);
                    managerController = null;
                }
                break;
        }
    }

    /// <summary>
    /// Call this event when the current event has been changed in any way
    /// </summary>
    private void FireOnCurrentEventUpdated()
    {
        // Invoking an event that has no subscribers would throw, so the call is guarded.
        if (onEventUpdated != null)
        {
            onEventUpdated();
        }
    }

    /// <summary>
    /// These refresh calls pass the current event to the controller and expect managerController to
    /// be set.
    /// </summary>
    public AsyncResult<bool> RefreshCurrentEventUserData()
    {
        return managerController.RefreshCurrentEventUserData(currentEvent);
    }
    
    public IEnumerator RefreshCurrentEventUserDataCoroutine()
    {
        // Runs the controller's coroutine on this manager through StartCoroutine and finishes when
        // that coroutine does.
        yield return StartCoroutine(
            managerController.RefreshCurrentEventUserDataCoroutine(currentEvent)
        );
    }

    public IEnumerator TryRefreshLeaderboardsCoroutine()
    {
        yield return StartCoroutine(
            managerController.RefreshLeaderboards(currentEvent, true)
        );
    }

    public IEnumerator RefreshLeaderboards()
    {
        yield return StartCoroutine(
            managerController.RefreshLeaderboards(currentEvent, false)
        );
    }
    
    /// <summary>
    /// Waits in three stages, checking once per frame. First it waits until some day of the event
    /// is current and remembers that day's id. Then it waits until that day is over, meaning no day
    /// is current or a different one is. Finally it waits until either no popup is open or no scene
    /// transition is running, and only then shows the end-of-day popup through ReturnFromEvent.
    /// Example: started before day 1 opens, it idles until day 1's window begins, then until day 2
    /// replaces it.
    /// </summary>
    public IEnumerator CheckDayEndCoroutine()
    {
        string oldDayId = null;
        while (true)
        {
            if (currentEventDay != null)
            {
                oldDayId = currentEventDay.id;
                break;
            }

            yield return null;
        }
        while (true)
        {
            if (currentEventDay == null)
            {
                break;
            }
            if (currentEventDay.id != oldDayId)
            {
                break;
            }

            yield return null;
        }
        while (true)
        {
            // Do not show event finished popup if there are common popups
            if (PopupManager.PopupCount == 0)
            {
                break;
            }
            if (!SceneTransitionManager.isInTransition)
            {
                break;
            }
                    
            yield return null;
        }
        
        ReturnFromEvent();
    }
    
    public void ReturnToBoard()
    {
        // An event that exists but is not ACTIVE goes through the end-of-event flow. Otherwise a
        // challenge goes to its pre-battle board and an arena to the arena board. With no event, a
        // warning is logged and the planet selection scene is shown.
        if (IsAnyEventActive() && currentEvent.state != SWTDEventState.ACTIVE)
        {
            ReturnFromEvent();
        }
        else if (IsEventOfTypeActive(SWTDEventType.CHALLENGE))
        {
            SceneTransitionManager.PopToScene(SceneRegistry.PreBattleEventBoardScene);
        }
        else if (IsEventOfTypeActive(SWTDEventType.ARENA))
        {
            SceneTransitionManager.PopToScene(SceneRegistry.PreBattleArenaBoardScene);
        }
        else
        {
            Log.Warning("SWTDEventManager.ReturnToBoard: No event active. Returning to planet selection!!!!");
            SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
        }

    }

    public void ReturnFromEvent()
    {
        // Shows a one-button popup and does all routing in its OK callback cb, so nothing changes
        // until the player confirms. The callback reads currentEvent when it runs, not when the
        // popup opened.
        System.Action planetCb = () =>
        {
            SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene, new SceneModel());
        };

        System.Action cb = () =>
        {
            if (currentEvent == null)
            {
                Log.Warning("SWTDEventManager.ReturnFromEvent: No active event!!!!!");
                planetCb();
                return;
            }

            EventDayDM lastDayDM = currentEvent.GetLastDayDm();
            string lastDayId = null;
            // lastDayId stays null when the event has no last day, and both branches below then
            // skip the rewards request.
            if (lastDayDM == null)
            {
                Log.Warning("SWTDEventManager.ReturnFromEvent: Could not get last day id!!!!!");
            }
            else
            {
                lastDayId = lastDayDM.id;
            }

            // Being on the event center scene is treated like an ended event and takes the first
            // branch.
            bool isOnHubView = SceneTransitionManager.CurrentSceneDM != null &&
                               SceneTransitionManager.CurrentSceneDM._scene == SceneRegistry.EventCenterScene;

            // Event has ended
            if (currentEvent.state == SWTDEventState.ENDED || isOnHubView)
            {
                if (lastDayId == null)
                {
                    // No message from server. Return normaly
                    planetCb();
                    return;
                }

                // The response is ignored: planet selection follows whether the request succeeds
                // or fails.
                SessionManager.instance.EventLastDayRewards(lastDayId, (err, resp) =>
                {
                    planetCb();
                });
            }
            // Supposedly we are in one of the event sequences scenes
            else
            {
                if (lastDayId == null)
                {
                    // No message from server. Return normaly
                    SceneTransitionManager.PopToScene(SceneRegistry.EventCenterScene);
                    return;
                }

                SessionManager.instance.EventLastDayRewards(lastDayId, (err, resp) =>
                {
                    // The result screen is pushed, with forceEventCenter set, only when the
                    // request had no error and its payload has data. Any other outcome pops back
                    // to the event center.
                    if (err == null && resp.payloadHasData)
                    {
                        SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult,
                                                           new EventPreviousResultController.Model { eventDataCollect = resp.payload, forceEventCenter = true });
                    }
                    else
                    {
                        SceneTransitionManager.PopToScene(SceneRegistry.EventCenterScene);
                    }
                });
            }
        };

        string title = Singleton<AppLocalization>.instance.Get("EventDayEndPopup_Title");
        string message = Singleton<AppLocalization>.instance.Get("EventDayPopup_Message");
        PopupManager.ShowPopup(
            PopupDataModel.One(
                title,
                message, 
                Singleton<AppLocalization>.instance.Get("UI_OK"),
                cb,
                SceneRegistry.GenericPopUpScene
        ));
    }

    // ---------------------------------------------------------------
    // Event status checking
    // ---------------------------------------------------------------

    public bool IsAnyEventActive()
    {
        // An event counts as active whenever one is selected, whatever its state says;
        // ReturnToBoard checks the state separately.
        return currentEvent != null;
    }

    public bool IsEventOfTypeActive(SWTDEventType eventType)
    {
        return IsAnyEventActive() && currentEvent.sWTDEventType == eventType;
    }
    
    
    // ---------------------------------------------------------------
    // Proxy access for managerController
    // ---------------------------------------------------------------

    public string heroOfferId
    {
        get
        {
            // With no event, these proxy getters return null, or 0 for heroOfferEndTs and -1 for
            // currentBracket. Otherwise they forward to managerController, which must be set at
            // that point.
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.heroOfferId();
        }
    }

    public string currentDayId
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.currentDayId();
        }
    }

    public string heroRewardId
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.heroRewardId();
        }
    }

    public string missionGateLS
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.missionGateLS();
        }
    }

    public string missionGateDS
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.missionGateDS();
        }
    }

    public string eventMainRewardHowToGetHelpPageId
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.eventMainRewardHowToGetHelpPageId();
        }
    }

    public long heroOfferEndTs
    {
        get
        {
            if (currentEvent == null)
            {
                return 0;
            }
            return managerController.heroOfferEndTs();
        }
    }

    public int currentBracket
    {
        get
        {
            if (currentEvent == null)
            {
                return -1;
            }
            return managerController.currentBracket();
        }
    }
    
    public Dictionary<string, HowToPlayEventPageDM> howToPlayEventPages
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.howToPlayEventPages();
        }
    }

    public Dictionary<string, HowToPlayFirstTimeHelpPageDM> howToPlayFirstTimePages
    {
        get
        {
            if (currentEvent == null)
            {
                return null;
            }
            return managerController.howToPlayFirstTimePages();
        }
    }

    public AssetScreenDM eventScreenDM(string assetId)
    {
        // Uses the same guard as the properties and passes assetId through unchanged.
        if (currentEvent == null)
        {
            return null;
        }

        return managerController.eventScreenDM(assetId);
    }
}
