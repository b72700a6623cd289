/*
 * Runs the event rewards screen for a challenge or an arena event. Start waits until the game is
 * online, reads the current event and day, and builds the reward lists for the daily, points and,
 * for arena only, top-100 tabs. It splits each list into pages of four items and shows them in
 * centered scrollable lists. Update follows the page each list is centered on and keeps the
 * arrows, slider and tier label in step with it. The main tab loads the champion's theater and
 * hero model lazily through one stored coroutine, and HideTabs stops that coroutine on every tab
 * change. "New" badges compare a stored event-day id with the current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventRewardSceneController : SceneController
{
        /// <summary>
        /// NONE is the starting value of currentTab, so the first ChangeTab(RewardTab.MAIN) always
        /// passes the same-tab check and builds the main tab.
        /// </summary>
        private enum RewardTab
        {
            NONE,
            MAIN,
            DAILY,
            POINTS,
            TOP100,
        }

    /// <summary>
    /// Serialized scene references used when the current event is a CHALLENGE; the properties below
    /// read from here or from arenaUI depending on the event type.
    /// </summary>
    [System.Serializable]
    public struct ChallengeUI
    {
        public UIButton pointsTabButton;
        public UISprite pointsTabInactiveSpriteButtonBG;
        public UIButton dailyTabButton;
        public UISprite dailyTabInactiveSpriteButtonBG;
        
        public GameObject dailyButtonEnabledState;
        public GameObject dailyButtonDisabledState;
        public GameObject mainButtonEnabledState;
        public GameObject mainButtonDisabledState;
        public GameObject pointsButtonEnabledState;
        public GameObject pointsButtonDisabledState;
        
        public GameObject mainAtentionIcon;
        public GameObject pointsAtentionIcon;
        public GameObject dailyAtentionIcon;
        
        public GameObject dailyNewIcon;
        public GameObject pointsNewIcon;
    }

    /// <summary>
    /// Arena version of the tab references, with extra top-100 tab objects; those are read from
    /// arenaUI directly and are only toggled on paths guarded by an ARENA check.
    /// </summary>
    [System.Serializable]
    public struct ArenaUI
    {
        public UIButton pointsTabButton;
        public UISprite pointsTabInactiveSpriteButtonBG;
        public UIButton dailyTabButton;
        public UISprite dailyTabInactiveSpriteButtonBG;
        public UIButton top100TabButton;
        public UISprite top100TabInactiveSpriteButtonBG;
        
        public GameObject dailyButtonEnabledState;
        public GameObject dailyButtonDisabledState;
        public GameObject mainButtonEnabledState;
        public GameObject mainButtonDisabledState;
        public GameObject pointsButtonEnabledState;
        public GameObject pointsButtonDisabledState;
        public GameObject top100ButtonEnabledState;
        public GameObject top100ButtonDisabledState;
        
        public GameObject mainAtentionIcon;
        public GameObject pointsAtentionIcon;
        public GameObject dailyAtentionIcon;
        
        public GameObject dailyNewIcon;
        public GameObject pointsNewIcon;
        public GameObject top100NewIcon;
    }
    
    public GameObject challengeContainer;
    public GameObject arenaContainer;
    public GameObject heroCharacterContainer;
    public Camera uiCamera;
    public Transform corner1;
    public Transform corner2;
    public GameObject dailyContainer;
    public GameObject mainContainer;
    public GameObject pointsContainer;
    public GameObject top100Container;

    public GameObject pointsLeftArrow;
    public GameObject pointsRightArrow;
    public GameObject dailyLeftArrow;
    public GameObject dailyRightArrow;
    public GameObject top100LeftArrow;
    public GameObject top100RightArrow;
    public PrefabProxy heroProxy;
    public PrefabProxy theaterPrefabProxy;
    public GameObject theaterLoadingContainer;
    public UILabel[] theaterLabels;
    public UILabel mainNameLabel;
    public UILabel mainDescriptionLabel;
    public UILabel mainTypeLabel;
    public UILabel mainSkillNameLabel;
    public UILabel mainSkillDescriptionLabel;

    public CenteredScrollableList dailyTable;
    public CenteredScrollableList pointsTable;
    public CenteredScrollableList top100Table;

    public SliderController dailySlider;
    public SliderController pointsSlider;
    public SliderController top100Slider;

    public ForceSideUIController theatherBG;
    public GameObject tierNameContainer;
    public UILabel tierNameLabel;
    public UILabel disclaimerLabel;

    /// <summary>
    /// Tab currently on screen; ChangeTab skips any request for this same tab.
    /// </summary>
    RewardTab currentTab = RewardTab.NONE;
    TheaterController theater = null;

    KeyValueStorage kvs;

    EventDayDM day;
    SWTDEventDM currentEvent;
    
    /// <summary>
    /// Created in Start and then only stopped and started again, never recreated, so the iterator
    /// keeps its own position between runs.
    /// </summary>
    IEnumerator assetsLoadingCoroutine = null;

    /// <summary>
    /// Position of corner2 taken in Start; SetTheaterActive(true) puts corner2 back here after it
    /// has been moved.
    /// </summary>
    Vector3 theaterCornerOriginalPosition;
    
    /// <summary>
    /// Storage keys that each hold the event-day id for which that tab was last opened; a missing
    /// key or a different id shows the tab's "new" badge.
    /// </summary>
    private string DAILY_NEW_ICON_KEY = "daily_new_icon";
    private string POINTS_NEW_ICON_KEY = "points_new_icon";
    private string TOP100_NEW_ICON_KEY = "top100_new_icon";

    /// <summary>
    /// Negative start value: it differs from any page index Update reads, so the first centered
    /// page counts as a change, and the Set*Tab methods use "&lt; 0" to tell that a tab has never
    /// been positioned.
    /// </summary>
    int dailyRewardsIndex = -10;
    int pointsRewardsIndex = -10;
    int top100RewardsIndex = -10;

    /// <summary>
    /// Progress flags for WaitForAssetsToBeLoaded; each is set only after its step has finished.
    /// </summary>
    bool heroAssetLoaded;
    bool theaterAssetLoaded;
    bool theaterAssetInitiated;

    /// <summary>
    /// Becomes true only when every asset step has finished; until then, opening the main tab
    /// starts the loading coroutine again.
    /// </summary>
    bool initialAssetsLoaded;

    public ChallengeUI challengeUI;
    public ArenaUI arenaUI;

    /// <summary>
    /// This and the properties that follow choose the challengeUI or arenaUI reference by
    /// currentEvent.sWTDEventType, so they need currentEvent to be set before any of them is read.
    /// </summary>
    UIButton pointsTabButton
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsTabButton;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsTabButton;
            }
            // Any event type other than CHALLENGE or ARENA falls back to the arena reference.
            return arenaUI.pointsTabButton;
        }
    }
    UISprite pointsTabInactiveSpriteButtonBG
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsTabInactiveSpriteButtonBG;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsTabInactiveSpriteButtonBG;
            }
            return arenaUI.pointsTabInactiveSpriteButtonBG;
        }
    }
    UIButton dailyTabButton
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyTabButton;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyTabButton;
            }
            return arenaUI.dailyTabButton;
        }
    }
    UISprite dailyTabInactiveSpriteButtonBG
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyTabInactiveSpriteButtonBG;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyTabInactiveSpriteButtonBG;
            }
            return arenaUI.dailyTabInactiveSpriteButtonBG;
        }
    }
    GameObject dailyButtonEnabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyButtonEnabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyButtonEnabledState;
            }
            return arenaUI.dailyButtonEnabledState;
        }
    }
    GameObject dailyButtonDisabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyButtonDisabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyButtonDisabledState;
            }
            return arenaUI.dailyButtonDisabledState;
        }
    }
    GameObject mainButtonEnabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.mainButtonEnabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.mainButtonEnabledState;
            }
            return arenaUI.mainButtonEnabledState;
        }
    }
    GameObject mainButtonDisabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.mainButtonDisabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.mainButtonDisabledState;
            }
            return arenaUI.mainButtonDisabledState;
        }
    }
    GameObject pointsButtonEnabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsButtonEnabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsButtonEnabledState;
            }
            return arenaUI.pointsButtonEnabledState;
        }
    }
    GameObject pointsButtonDisabledState
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsButtonDisabledState;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsButtonDisabledState;
            }
            return arenaUI.pointsButtonDisabledState;
        }
    }
    GameObject mainAtentionIcon
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.mainAtentionIcon;
                case SWTDEventType.ARENA:
                    return arenaUI.mainAtentionIcon;
            }
            return arenaUI.mainAtentionIcon;
        }
    }
    GameObject pointsAtentionIcon
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsAtentionIcon;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsAtentionIcon;
            }
            return arenaUI.pointsAtentionIcon;
        }
    }
    GameObject dailyAtentionIcon
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyAtentionIcon;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyAtentionIcon;
            }
            return arenaUI.dailyAtentionIcon;
        }
    }
    GameObject dailyNewIcon
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.dailyNewIcon;
                case SWTDEventType.ARENA:
                    return arenaUI.dailyNewIcon;
            }
            return arenaUI.dailyNewIcon;
        }
    }
    GameObject pointsNewIcon
    {
        get
        {
            switch (currentEvent.sWTDEventType)
            {
                case SWTDEventType.CHALLENGE:
                    return challengeUI.pointsNewIcon;
                case SWTDEventType.ARENA:
                    return arenaUI.pointsNewIcon;
            }
            return arenaUI.pointsNewIcon;
        }
    }

    /// <summary>
    /// Each entry is one page of exactly four slots; null fills the slots after the last real item.
    /// </summary>
    List<DailyTier[]> dailyRewardsList = new List<DailyTier[]>();
    List<EvenPointsRewardLevels[]> pointsRewardsList = new List<EvenPointsRewardLevels[]>();
    /// <summary>
    /// Pages for the top-100 tab, filled only for arena events that have a current day.
    /// </summary>
    List<EventDayBracketRewardsTierDM[]> arenaTop100RewardsDM = new List<EventDayBracketRewardsTierDM[]>(); 

    /// <summary>
    /// Pairs a reward tier with its bracket, so a page can show which bracket it belongs to through
    /// its first item.
    /// </summary>
    public class DailyTier
    {
        public EventDayBracketRewardsTierDM eventDayBracketRewardsTierDM;
        public Bracket bracket;
    }

    /// <summary>
    /// Read once in Start, before the user data refresh at its end, and passed to every points page
    /// as it is configured.
    /// </summary>
    private int userPoints;

    /// <summary>
    /// Coroutine entry point. It gathers the event data, builds and configures every tab, opens the
    /// main tab, then refreshes user data while the loading popup is still shown.
    /// </summary>
    IEnumerator Start()
    {
        // Creating the iterator runs none of its body; loading begins only when SetMainTab starts
        // it.
        assetsLoadingCoroutine = WaitForAssetsToBeLoaded();
        // Captured before the first yield, so SetTheaterActive always has an original position to
        // restore.
        theaterCornerOriginalPosition = corner2.localPosition;

        theaterLoadingContainer.SetActive(true);

        heroAssetLoaded = false;
        theaterAssetLoaded = false;
        theaterAssetInitiated = false;

        initialAssetsLoaded = false;

        // The returned id is needed to clear this same popup at the end of Start.
        var pendingLoadingId = LoadingPopupManager.ShowLoadingPopup(0, LoadingParams.Small);

        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        currentEvent = SWTDEventManager.instance.currentEvent;

        // Without an event there is nothing to show, so control goes back to the event manager and
        // the rest of setup does not run.
        if (currentEvent == null)
        {
            SWTDEventManager.instance.ReturnFromEvent();
            yield break;
        }

        // Called only after currentEvent is known, because HideTabs reads the event-type
        // properties; it also needs assetsLoadingCoroutine to be already created for its
        // StopCoroutine call.
        HideTabs();

        challengeContainer.SetActive(currentEvent.sWTDEventType == SWTDEventType.CHALLENGE);
        arenaContainer.SetActive(currentEvent.sWTDEventType == SWTDEventType.ARENA);
        
        // Arena events use their own localization key for the exclusive-skill text on every
        // theater label.
        string theaterText = "EventChampionPromotion_ExclusiveSkill";
        if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
        {
            theaterText = "EventChampionPromotion_ExclusiveSkill_Arena";
        }
        foreach (UILabel l in theaterLabels)
        {
            l.text = AppLocalization.instance.Get(theaterText);
        }

        // Storage section that holds the "new" badge keys.
        kvs = KeyValueStorage.Instance(KeyValueStorage.Storage.EVENT_REWARDS);

        string championId = SWTDEventManager.instance.heroRewardId;
        ChampionDM championDM = ClientDataModel.current.championsDM.TryGetValue(championId);
        SetMainLabels(championDM);

        // The reward champion's force side is handed to CharacterDisplayFactory here, before any
        // asset is loaded.
        CharacterDisplayFactory.instance.playerForceSide = championDM.forceSide;

        disclaimerLabel.SetLocalizationParameters(AppLocalization.instance.Get(championDM.forceSide.ToString()));
        
        day = SWTDEventManager.instance.currentEventDay;

        dailyLeftArrow.SetActive(false);
        dailyRightArrow.SetActive(false);
        pointsLeftArrow.SetActive(false);
        pointsRightArrow.SetActive(false);
        top100LeftArrow.SetActive(false);
        top100RightArrow.SetActive(false);
        
        // Total event points, used by the points pages to show progress against each level.
        userPoints = SWTDEventManager.instance.managerController.GetUserAccumulatedEventPointsValue();

        // All reward lists depend on the current day; with no day they stay empty and the tables
        // below are configured with zero pages.
        if (day != null)
        {
            CreatePointsRewardsList(day);
            CreateDailyRewardsList(day);
            if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
            {
                CreateTop100RewardList();
            }
        }
        else
        {
            // With no day, the reward tabs are disabled and their inactive backgrounds are greyed
            // to 70% brightness.
            dailyTabButton.enabled = false;
            dailyTabInactiveSpriteButtonBG.color = new Color(0.7f, 0.7f, 0.7f);
            pointsTabButton.enabled = false;
            pointsTabInactiveSpriteButtonBG.color = new Color(0.7f, 0.7f, 0.7f);
            if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
            {
                arenaUI.top100TabButton.enabled = false;
                arenaUI.top100TabInactiveSpriteButtonBG.color = new Color(0.7f, 0.7f, 0.7f);
            }
        }

        // Each table must get its delegate and page count before ChangeTab runs, because the tab
        // setters jump these tables to page 0.
        ConfigDailyTable();
        ConfigPointsTable();
        if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
        {
            ConfigTop100Table();
        }
        
        // Badges are decided before the first ChangeTab, because opening a tab clears its badge.
        CheckNewIcons();
        
        // MAIN differs from the starting NONE, so this always runs SetMainTab, which begins
        // loading the theater and hero.
        ChangeTab(RewardTab.MAIN);

        // The popup stays on screen until the user data refresh has finished.
        yield return StartCoroutine(SWTDEventManager.instance.RefreshCurrentEventUserDataCoroutine());

        LoadingPopupManager.ClearLoadingPopup(pendingLoadingId);
    }

    /// <summary>
    /// Loads the main tab's assets in order: the theater prefab, then the TheaterController inside
    /// it, then the hero model. Each step is skipped once its flag is set. Since HideTabs can stop
    /// this iterator and SetMainTab can start it again, a run may end partway and later continue.
    /// </summary>
    IEnumerator WaitForAssetsToBeLoaded()
    {
        var championId = SWTDEventManager.instance.heroRewardId;
        ChampionDM championDM = ClientDataModel.current.championsDM.TryGetValue(championId);
        
        // debugMode is a local constant false, so the debug prefab branch does not run and the
        // champion's theater asset is used whenever it has a name.
        if (!theaterAssetLoaded)
        {
            bool debugMode = false;
            
            if (debugMode && theaterPrefabProxy.debugPrefab != null)
            {
                yield return StartCoroutine(theaterPrefabProxy.ChangeAssetCoroutine(theaterPrefabProxy.debugPrefab));
            }
            else if (!string.IsNullOrEmpty(championDM.theaterAssetName))
            {
                // An empty theaterAssetName loads nothing, but the step is still marked as done.
                yield return StartCoroutine(theaterPrefabProxy.ChangeAssetCoroutine(championDM.theaterAssetName, championDM.theaterBundleId));
            }

            theaterAssetLoaded = true;
        }
        
        // Theater initialization if it hasn't been already done
        if (!theaterAssetInitiated)
        {
            // May find nothing, for example when no theater asset was loaded; the step is then
            // marked as initiated without a theater, and SetTheaterActive skips Show and Hide.
            theater = theaterPrefabProxy.GetComponentInChildren<TheaterController>();

            if (theater != null)
            {
                yield return StartCoroutine(theater.InitializationCoroutine(
                    championDM,
                    uiCamera, corner1, corner2, heroCharacterContainer));
            }
            // From here on SetTheaterActive can show or hide the theater, and it stops moving
            // corner2 when hiding.
            theaterAssetInitiated = true;
        }

        // The loading overlay goes away as soon as the theater is ready, before the hero model has
        // finished loading.
        theaterLoadingContainer.SetActive(false);
        
        if (!heroAssetLoaded)
        {
            yield return StartCoroutine(heroProxy.ChangeAssetCoroutine(championDM.metaGameAsset, championDM.metaGameBundleId));
            heroAssetLoaded = true;
        }

        // Stops SetMainTab from starting this coroutine again.
        initialAssetsLoaded = true;
    }

    /// <summary>
    /// Turns on each tab's "new" badge when no day id has been stored for that tab, or when the
    /// stored id differs from the current day. With no current day, every badge stays hidden.
    /// </summary>
    void CheckNewIcons()
    {
        dailyNewIcon.SetActive(false);
        pointsNewIcon.SetActive(false);
        arenaUI.top100NewIcon.SetActive(false);
        
        if (day == null)
        {
            return;
        }
        // Example: the stored daily value is "d1" and today's id is "d2", so the badge shows;
        // opening the daily tab then stores "d2" and hides it.
        if (kvs.Contains(DAILY_NEW_ICON_KEY))
        {
            if (kvs.GetValue<string>(DAILY_NEW_ICON_KEY, null) != day.id)
            {
                dailyNewIcon.SetActive(true);
            }
        }
        else
        {
            dailyNewIcon.SetActive(true);
        }
        if (kvs.Contains(POINTS_NEW_ICON_KEY))
        {
            if (kvs.GetValue<string>(POINTS_NEW_ICON_KEY, null) != day.id)
            {
                pointsNewIcon.SetActive(true);
            }
        }
        else
        {
            pointsNewIcon.SetActive(true);
        }
        if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
        {
            if (kvs.Contains(TOP100_NEW_ICON_KEY))
            {
                if (kvs.GetValue<string>(TOP100_NEW_ICON_KEY, null) != day.id)
                {
                    arenaUI.top100NewIcon.SetActive(true);
                }
            }
            else
            {
                arenaUI.top100NewIcon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Splits the day's point reward levels into pages of four; a null reward record leaves the
    /// list empty.
    /// </summary>
    void CreatePointsRewardsList(EventDayDM day)
    {
        var points = SWTDEventManager.instance.managerController.GetPointsReward(day.id);
        if (points == null)
        {
            return;
        }

        // The loop runs while the page's first index is in range. Example: 10 levels give pages
        // starting at 0, 4 and 8 (12 is not below 10), and the last page holds items 8 and 9
        // followed by two nulls.
        for (int i = 0; i * 4 < points.rewardLevelPoints.Length; i++)
        {
            var items = new EvenPointsRewardLevels[4];
            var j = i * 4;
            items[0] = j < points.rewardLevelPoints.Length ? points.rewardLevelPoints[j] : null;
            j++;
            items[1] = j < points.rewardLevelPoints.Length ? points.rewardLevelPoints[j] : null;
            j++;
            items[2] = j < points.rewardLevelPoints.Length ? points.rewardLevelPoints[j] : null;
            j++;
            items[3] = j < points.rewardLevelPoints.Length ? points.rewardLevelPoints[j] : null;
            pointsRewardsList.Add(items);
        }
    }

    /// <summary>
    /// Builds the daily pages bracket by bracket. The source data is the challenge bracket rewards
    /// or the arena bracket rewards, whichever event type is active; if neither is active, the list
    /// stays empty.
    /// </summary>
    void CreateDailyRewardsList(EventDayDM day)
    {
        List<EventDayBracketRewardsDM> allBracketRewards= new List<EventDayBracketRewardsDM>();
        if (SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.CHALLENGE))
        {
            allBracketRewards.AddRange(ClientDataModel.current.eventDayBracketRewardsDM.Values);
        }
        else if (SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.ARENA))
        {
            allBracketRewards.AddRange(ClientDataModel.current.arenaDayBracketRewardsDM.Values);
        }
        // The order here, from DIAMOND down to BRONZE, is the order the pages appear in; a bracket
        // with no data for this day is skipped.
        Bracket[] bracketArray = new[] { Bracket.DIAMOND, Bracket.PLATINUM, Bracket.GOLD, Bracket.SILVER, Bracket.BRONZE };
        for (int i = 0; i < bracketArray.Length; i++)
        {
            var dm = allBracketRewards.Find(item => item.eventDayId == day.id && item.bracket == bracketArray[i]);
            if (dm == null)
            {
                continue;
            }

            var tiers = new List<DailyTier>();
            foreach (var tier in dm.eventDayBracketRewardsTiersDM)
            {
                tiers.Add(new DailyTier {eventDayBracketRewardsTierDM = tier, bracket = bracketArray[i]});
            }

            // Each bracket's tiers are paged separately, so a page never mixes brackets, and slot
            // 0 always holds a real tier. Update and ConfigDailyTable rely on this when they read
            // [0].bracket for the label.
            for (int j = 0; j * 4 < tiers.Count; j++)
            {
                var items = new DailyTier[4];
                var k = j * 4;
                items[0] = k < tiers.Count ? tiers[k] : null;
                k++;
                items[1] = k < tiers.Count ? tiers[k] : null;
                k++;
                items[2] = k < tiers.Count ? tiers[k] : null;
                k++;
                items[3] = k < tiers.Count ? tiers[k] : null;
                dailyRewardsList.Add(items);
            }
        }
    }

    /// <summary>
    /// Builds top-100 pages of four from the arena top-100 reward record whose eventDayId matches
    /// the current day; it is called only when day is not null.
    /// </summary>
    void CreateTop100RewardList()
    {
        if (ClientDataModel.current.arenaTop100RewardsDM == null)
        {
            return;
        }

        List<ArenaTop100RewardDM> rewards = new List<ArenaTop100RewardDM>(ClientDataModel.current.arenaTop100RewardsDM.Values);
        // Only the first record that matches the day is used.
        var list = rewards.Find(item => item.eventDayId == day.id);

        if (list == null)
        {
            Log.Error("No top100 rewards for day {0}", day.id);
            return;
        }
        
        var arr = list.eventDayBracketRewardsTiersDM;
        for (int i = 0; i * 4 < arr.Length; i++)
        {
            var items = new EventDayBracketRewardsTierDM[4];
            var j = i * 4;
            items[0] = j < arr.Length ? arr[j] : null;
            j++;
            items[1] = j < arr.Length ? arr[j] : null;
            j++;
            items[2] = j < arr.Length ? arr[j] : null;
            j++;
            items[3] = j < arr.Length ? arr[j] : null;
            arenaTop100RewardsDM.Add(items);
        }
    }

    /// <summary>
    /// Polls each visible list every frame. Only after a list has settled on a centered page does
    /// it copy that page into the index field, the arrows and the slider. This is the only place
    /// the stored indices follow the user's scrolling.
    /// </summary>
    void Update()
    {
        // activeInHierarchy also fails when a parent container is hidden, so lists on other tabs
        // are not polled.
        if (dailyTable.gameObject.activeInHierarchy && dailyTable.IsReadyCenterPosition())
        {
            int currentIndex = dailyTable.GetPage();
            if (dailyRewardsIndex != currentIndex)
            {
                dailyRewardsIndex = currentIndex;
                UpdateDailyIndex();
                dailySlider.SetIndex(currentIndex);

                // The bracket of the page's first tier drives the tier label, which fetches the
                // localization key "Bracket_" followed by the bracket's integer value.
                var startingSelectionModel = dailyRewardsList[currentIndex][0];
                tierNameLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + (int) startingSelectionModel.bracket));
            }
        }
        if (pointsTable.gameObject.activeInHierarchy && pointsTable.IsReadyCenterPosition())
        {
            int currentIndex = pointsTable.GetPage();
            if (pointsRewardsIndex != currentIndex)
            {
                pointsRewardsIndex = currentIndex;
                UpdatePointsIndex();
                pointsSlider.SetIndex(currentIndex);
            }
        }
        if (top100Table.gameObject.activeInHierarchy && top100Table.IsReadyCenterPosition())
        {
            int currentIndex = top100Table.GetPage();
            if (top100RewardsIndex != currentIndex)
            {
                top100RewardsIndex = currentIndex;
                UpdateTop100Index();
                top100Slider.SetIndex(currentIndex);
            }
        }
    }

    /// <summary>
    /// Left arrow shows past the first page; right arrow shows before the last. Example: 3 pages at
    /// index 2 shows the left arrow only, and a single page shows neither.
    /// </summary>
    void UpdateDailyIndex()
    {
        dailyLeftArrow.SetActive(dailyRewardsIndex > 0);
        // With an empty list Count - 1 is -1, so the right arrow stays hidden.
        dailyRightArrow.SetActive(dailyRewardsIndex < dailyRewardsList.Count - 1);
    }
    void UpdatePointsIndex()
    {
        pointsLeftArrow.SetActive(pointsRewardsIndex > 0);
        pointsRightArrow.SetActive(pointsRewardsIndex < pointsRewardsList.Count - 1);
    }
    void UpdateTop100Index()
    {
        top100LeftArrow.SetActive(top100RewardsIndex > 0);
        top100RightArrow.SetActive(top100RewardsIndex < arenaTop100RewardsDM.Count - 1);
    }

    /// <summary>
    /// Hooks the delegate up before ReloadData so the list can fill the page instances it creates.
    /// </summary>
    void ConfigDailyTable()
    {
        dailyTable.SetConfigureInstanceDelegate(ConfigureDailyInstance);
        dailyTable.ReloadData(dailyRewardsList.Count);

        dailySlider.Setup(dailyRewardsList.Count);
        dailySlider.SetIndex(0);

        // The tier name box is shown only when at least one daily page exists, since it reads page
        // 0's bracket.
        tierNameContainer.SetActive(dailyRewardsList.Count > 0);
        if (dailyRewardsList.Count > 0)
        {
            var startingSelectionModel = dailyRewardsList[0][0];
            tierNameLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + (int)startingSelectionModel.bracket));
        }

        // Jumps to the first page; the index field stays negative until Update or SetDailyTab sets
        // it.
        dailyTable.GotoListItem(0, true);
    }

    void ConfigPointsTable()
    {
        pointsTable.SetConfigureInstanceDelegate(ConfigurePointsInstance);
        pointsTable.ReloadData(pointsRewardsList.Count);

        pointsSlider.Setup(pointsRewardsList.Count);
        pointsSlider.SetIndex(0);

        pointsTable.GotoListItem(0, true);
    }
    void ConfigTop100Table()
    {
        top100Table.SetConfigureInstanceDelegate(ConfigureTop100Instance);
        top100Table.ReloadData(arenaTop100RewardsDM.Count);

        top100Slider.Setup(arenaTop100RewardsDM.Count);
        top100Slider.SetIndex(0);

        top100Table.GotoListItem(0, true);
    }

    /// <summary>
    /// Called by the list for each page instance; pos is the page number within dailyRewardsList.
    /// </summary>
    void ConfigureDailyInstance(Transform t, int pos)
    {
        var item = t.GetComponent<DailyRewardSetItemController>();
        item.Configure(dailyRewardsList[pos]);
    }

    void ConfigurePointsInstance(Transform t, int pos)
    {
        var item = t.GetComponent<PointsRewardSetItemController>();
        item.Configure(pointsRewardsList[pos], userPoints);
    }
    /// <summary>
    /// Top-100 pages use the same item controller as the daily pages, fed with the raw tier array
    /// instead of DailyTier entries.
    /// </summary>
    void ConfigureTop100Instance(Transform t, int pos)
    {
        var item = t.GetComponent<DailyRewardSetItemController>();
        item.Configure(arenaTop100RewardsDM[pos]);
    }

    /// <summary>
    /// Resets every tab to its hidden and not-selected state so that exactly one Set*Tab method can
    /// then turn a single tab on.
    /// </summary>
    void HideTabs()
    {
        // Stops the asset loading whenever the tab changes; only SetMainTab starts it again, and
        // the iterator carries on from where it stopped.
        StopCoroutine(assetsLoadingCoroutine);

        pointsContainer.SetActive(false);
        mainContainer.SetActive(false);
        dailyContainer.SetActive(false);
        top100Container.SetActive(false);
        
        dailyButtonEnabledState.SetActive(false);
        dailyButtonDisabledState.SetActive(true);
        
        mainButtonEnabledState.SetActive(false);
        mainButtonDisabledState.SetActive(true);
        
        pointsButtonEnabledState.SetActive(false);
        pointsButtonDisabledState.SetActive(true);

        // The top-100 tab objects are touched only for arena events.
        if (currentEvent.sWTDEventType == SWTDEventType.ARENA)
        {
            arenaUI.top100ButtonEnabledState.SetActive(false);
            arenaUI.top100ButtonDisabledState.SetActive(true);
        }
    }

    public void ChangeToDailyTab()
    {
        ChangeTab(RewardTab.DAILY);
    }
    public void ChangeToMainTab()
    {
        ChangeTab(RewardTab.MAIN);
    }
    public void ChangeToPointsTab()
    {
        ChangeTab(RewardTab.POINTS);
    }
    public void ChangeToTop100Tab()
    {
        ChangeTab(RewardTab.TOP100);
    }

    /// <summary>
    /// Ignores a request for the tab already on screen; otherwise it hides everything, records the
    /// new tab, then sets up only that tab.
    /// </summary>
    void ChangeTab(RewardTab tab)
    {
        if (currentTab == tab)
        {
            return;
        }

        // HideTabs must come before the setter, because it switches off every container and button
        // state the setter is about to turn back on.
        HideTabs();
        currentTab = tab;

        switch (tab)
        {
            case RewardTab.DAILY:
                SetDailyTab();
                break;
            case RewardTab.MAIN:
                SetMainTab();
                break;
            case RewardTab.POINTS:
                SetPointsTab();
                break;
            case RewardTab.TOP100:
                SetTop100Tab();
                break;
        }
    }

    /// <summary>
    /// The daily tab hides the theater and shows only the daily list. The first time the tab opens,
    /// it also moves the list to page 0 and sets the arrows.
    /// </summary>
    void SetDailyTab()
    {
        SetTheaterActive(false);

        dailyContainer.SetActive(true);
        
        dailyButtonEnabledState.SetActive(true);
        dailyButtonDisabledState.SetActive(false);

        dailyTable.gameObject.SetActive(true);
        pointsTable.gameObject.SetActive(false);
        top100Table.gameObject.SetActive(false);

        // Sets the index to 0 right away so the arrows are correct before Update has read a
        // centered page.
        if (dailyRewardsIndex < 0)
        {
            dailyTable.GotoListItem(0, false);
            dailyRewardsIndex = 0;
            UpdateDailyIndex();
        }
        // Opening the tab counts as seeing it: the badge is hidden and the current day id is
        // saved, so the badge stays off until the day changes.
        if (dailyNewIcon.activeSelf)
        {
            dailyNewIcon.SetActive(false);
            kvs.SetValueAsync(DAILY_NEW_ICON_KEY, day.id);
        }
    }
    void SetPointsTab()
    {
        SetTheaterActive(false);
        
        pointsContainer.SetActive(true);
        
        pointsButtonEnabledState.SetActive(true);
        pointsButtonDisabledState.SetActive(false);

        dailyTable.gameObject.SetActive(false);
        pointsTable.gameObject.SetActive(true);
        top100Table.gameObject.SetActive(false);

        if (pointsRewardsIndex < 0)
        {
            pointsTable.GotoListItem(0, false);
            pointsRewardsIndex = 0;
            UpdatePointsIndex();
        }
        if (pointsNewIcon.activeSelf)
        {
            pointsNewIcon.SetActive(false);
            kvs.SetValueAsync(POINTS_NEW_ICON_KEY, day.id);
        }
    }
    /// <summary>
    /// The main tab shows the theater. While assets are not fully loaded, it starts the shared
    /// loading coroutine again, which continues from wherever HideTabs last stopped it.
    /// </summary>
    void SetMainTab()
    {
        SetTheaterActive(true);
        
        mainContainer.SetActive(true);
        
        mainButtonEnabledState.SetActive(true);
        mainButtonDisabledState.SetActive(false);

        dailyTable.gameObject.SetActive(false);
        pointsTable.gameObject.SetActive(false);
        top100Table.gameObject.SetActive(false);

        // Starting a finished enumerator has no effect, but the flag check here means a finished
        // one is never started.
        if (!initialAssetsLoaded)
        {
            StartCoroutine(assetsLoadingCoroutine);
        }
    }
    /// <summary>
    /// Unlike the daily and points tabs, this does not jump the list to page 0 on first open;
    /// Update sets the index once the list is centered.
    /// </summary>
    void SetTop100Tab()
    {
        SetTheaterActive(false);
        
        top100Container.SetActive(true);
        
        arenaUI.top100ButtonEnabledState.SetActive(true);
        arenaUI.top100ButtonDisabledState.SetActive(false);

        dailyTable.gameObject.SetActive(false);
        pointsTable.gameObject.SetActive(false);
        top100Table.gameObject.SetActive(true);

        if (arenaUI.top100NewIcon.activeSelf)
        {
            arenaUI.top100NewIcon.SetActive(false);
            kvs.SetValueAsync(TOP100_NEW_ICON_KEY, day.id);
        }
    }

    /// <summary>
    /// Shows or hides the theater once it has been initialized. Before initialization, hiding moves
    /// corner2 onto corner1's x position; showing always restores corner2 to where it was at Start.
    /// </summary>
    void SetTheaterActive(bool active)
    {
        if (theater != null && theaterAssetInitiated)
        {
            if (active)
            {
                theater.Show();
            }
            else
            {
                theater.Hide();
            }
        }
        
        // corner1 and corner2 are the same transforms passed into the theater's initialization.
        if (active)
        {
            corner2.localPosition = theaterCornerOriginalPosition;
        }
        else if (!theaterAssetInitiated)
        {
            // Only the x coordinate is copied, so the corner pair takes zero width while y and z
            // stay as they were.
            var vector = corner2.localPosition;
            vector.x = corner1.localPosition.x;
            corner2.localPosition = vector;
        }        
    }

    /// <summary>
    /// Asks the list to animate to a page; dailyRewardsIndex is updated later, when Update reads
    /// the centered page.
    /// </summary>
    void DailyRewardsSetPos(int pos)
    {
        dailyTable.GotoListItem(pos, true);
    }
    /// <summary>
    /// The target comes from the last page Update recorded; range limits are left to the list, and
    /// the arrows that call this are hidden at either end.
    /// </summary>
    public void DailyRewardsMoveLeft()
    {
        DailyRewardsSetPos(dailyRewardsIndex - 1);
    }
    public void DailyRewardsMoveRight()
    {
        DailyRewardsSetPos(dailyRewardsIndex + 1);
    }

    void PointsRewardsSetPos(int pos)
    {
        pointsTable.GotoListItem(pos, true);
    }
    public void PointsRewardsMoveLeft()
    {
        PointsRewardsSetPos(pointsRewardsIndex - 1);
    }
    public void PointsRewardsMoveRight()
    {
        PointsRewardsSetPos(pointsRewardsIndex + 1);
    }
    
    
    /// <summary>
    /// Fills the main tab's name, description and attack-type labels from the champion's data; each
    /// attack type is mapped to its localization key.
    /// </summary>
    void SetMainLabels(ChampionDM championDM)
    {
        mainNameLabel.text = championDM.name;
        mainDescriptionLabel.text = championDM.attackDescription;
        string attackTypeString = null;
        // Only the five listed attack types set a key.
        switch (championDM.attackType)
        {
            case AttackType.MELEE:
                attackTypeString = "Gacha_Melee";
                break;
            case AttackType.RANGE:
                attackTypeString = "Gacha_Range";
                break;
            case AttackType.PULSE:
                attackTypeString = "Gacha_Pulse";
                break;
            case AttackType.ARTILLERY:
                attackTypeString = "Gacha_Artillery";
                break;
            case AttackType.RAY:
                attackTypeString = "Gacha_Ray";
                break;
        }
        mainTypeLabel.text = AppLocalization.instance.Get(attackTypeString);
    }

    /// <summary>
    /// Pushes the how-to-play scene and passes it the event manager's help page id for the main
    /// reward.
    /// </summary>
    public void GoToEventHelp()
    {
        string eventPageIdToGo = SWTDEventManager.instance.eventMainRewardHowToGetHelpPageId;
            SceneTransitionManager.PushToScene(SceneRegistry.EventHowToPlayScene, new EventHowToPlayController.Model()
            {
                eventPageIdToGo = eventPageIdToGo,
            });
    }

    /// <summary>
    /// Runs the base transition first, then puts every entity to sleep, then removes all disposable
    /// singletons.
    /// </summary>
    public override IEnumerator OnBeginTransitionOut()
    {
        yield return StartCoroutine(base.OnBeginTransitionOut());
        
        // The entity factory is reached through the disposable singletons, so it is put to sleep
        // before RemoveAllDisposableSingletons runs, and only when an instance exists.
        if(DisposableSingleton<EntityFactory>.instance != null)
            DisposableSingleton<EntityFactory>.instance.PutAllEntitiesToSleep();
        
        // Removes every disposable singleton, the entity factory included.
        DisposableSingletonManager.RemoveAllDisposableSingletons();
    }
}
