/*
 * Shows every champion in a scrollable grid, marks which ones the player owns, and lets the player
 * cycle through configurable sort orders. Start waits for the online state, then Initialize
 * rebuilds the owned lookup from the profile, drops the notification sort preset when no champion
 * has a notification, and calls ConfigureTable, which sorts with TypeSort and reloads the table.
 * The table fills each row through ConfigureInstance from the sorted list and the owned lookup.
 * TypeSort chains the comparers of the active SortConfig, while the tutorial portrait steps hold
 * back the scene transition and steer scrolling toward the tutorial champion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChampionCollectionSceneController : SceneController
{
    /// <summary>
    /// Scene data taken from the transition; when its champion is set, Initialize scrolls to it and
    /// opens its details popup once, then clears it.
    /// </summary>
    private Model model;

    public ScrollableList table;
    public UILabel heroCounter;
    public UILabel sortLabel;
    /// <summary>
    /// Passed unchanged to every slot and every details popup.
    /// </summary>
    public ChampionCollectionController.Structs.ColorsConfig colorsConfig;
    /// <summary>
    /// Ordered presets cycled by OnSortButton; Initialize may remove the notification preset from
    /// this list, and later calls do not put it back.
    /// </summary>
    public List<SortConfig> sortConfigs;
    /// <summary>
    /// Every champion definition, re-sorted in place by TypeSort; slot i of table row pos shows
    /// element slotsPerRow * pos + i.
    /// </summary>
    private List<ChampionDM> heroList;
    /// <summary>
    /// Keyed by champion id and rebuilt by each Initialize.
    /// </summary>
    private Dictionary<string, ChampionInstance> ownedHeroesInfo;
    private ChampionInstance currentHero;
    /// <summary>
    /// Index into sortConfigs, kept in range by the wraps in Initialize and OnSortButton.
    /// </summary>
    private ushort currentSort;
    
    [Range(1, 10)]
    public int expectedItems = 1;
    
    /// <summary>
    /// True only while the tutorial is unfinished and the current step is one of the two
    /// portrait-button steps; any other step reads false.
    /// </summary>
    private bool IsInTutorial 
    {
        get
        {
            if (TutorialState.IsDone) return false;
            switch (TutorialState.currentStep) {
                default:                                             return false;
                case TutorialState.Step.Champion_PortraitButton:     return true;
                case TutorialState.Step.MigrationChampion_PortraitButton: return true;
            }
        }
    }
    
    public TutorialUIController tutorialController;
    public TutorialUIController migrationTutorialController;

    /// <summary>
    /// Gate polled by OnBeginTransitionIn.
    /// </summary>
    private bool tutorialReady;
    
    private IEnumerator Start ()
    {
        // In a portrait step the flag starts false, so the transition in holds until Initialize
        // has configured the table; otherwise the transition can go ahead before the online wait
        // ends.
        tutorialReady = !IsInTutorial;
        
        ChampionCollectionListItemDetailsController.ResetDownloadsCounter();

        // Initialize runs only after the online wait completes.
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
        Initialize();
    }

    private void Initialize ()
    {
        // A fresh dictionary, because Initialize runs again after a collection update and
        // ownership from the earlier run must not remain.
        ownedHeroesInfo = new Dictionary<string, ChampionInstance>();

        var heroesInfo = ClientDataModel.current.championsDM;
        heroList = heroesInfo.Select(s => s.Value).ToList();
        
        var userInfo = UserProfileManager.instance.userProfile;

        model = SceneTransitionManager.CurrentSceneDM as Model;

        var heroCount = 0;
        // If the profile has no champions the dictionary stays empty, and IsOwned then
        // reads every hero as unowned.
        if ( userInfo.champions != null )
        {
            for (var i = 0; i < heroList.Count; ++i)
            {
                // Unowned champions are stored as null on purpose: the sorts index this
                // dictionary directly only once IsOwned has found an entry.
                var userChampion = userInfo.champions.Select(s=>s.Value).FirstOrDefault(w=>w.championDM != null && w.championDM.id == heroList[i].id);
                if ( userChampion != null ) {
                    heroCount++;
                }
                ownedHeroesInfo[heroList[i].id] = userChampion;
            }
        }

        // Shows owned against total, e.g. 7 of 40.
        heroCounter.SetLocalizationParameters( heroCount, heroList.Count );

        // a sort configuration key is deleted in case there are no notifications present
        var hasNotification = false;
        if ( UserProfileUtils.instance.championNotifications != null ) {
            foreach ( var item in UserProfileUtils.instance.championNotifications.Values ) {
                if ( item != null && item.hasAnyNotification ) {
                    hasNotification = true;
                    break;
                }
            }
        }
        if ( !hasNotification ) {
            var sort = sortConfigs.FirstOrDefault(s=>s.name == ChampionCollectionSceneController.NOTIFICATION_SORT_KEY);
            if ( sort != null ) {
                sortConfigs.Remove(sort);    
            }
        }

        // Removing the notification preset can leave the saved index past the end: with three
        // presets and currentSort 2, losing one leaves two, so the index falls back to 0.
        if ( currentSort >= sortConfigs.Count ) {
            currentSort = 0;
        }

        // Must run before model.champion is cleared below, since ConfigureTable reads that
        // champion to choose the row to scroll to.
        ConfigureTable();
        // Set only after the table is configured, which releases OnBeginTransitionIn.
        tutorialReady = true;

        if (model != null && model.champion != null )
        {
            PopupManager.ShowPopup(
                PopupDataModel.ChampionDetails( 
                    model.champion, 
                    colorsConfig, 
                    OnHeroCollectionUpdatedHandler, 
                    model.championRecentlyUnlocked 
                )
            );
            // Cleared so a later Initialize from the popup's update callback neither reopens this
            // popup nor scrolls back to this champion.
            model.champion = null;
        }
    }

    public override IEnumerator OnBeginTransitionIn()
    {
        while (!tutorialReady) yield return null;

        yield return StartCoroutine(base.OnBeginTransitionIn());
    }
    
    private void ConfigureTable ()
    {
        sortLabel.text = AppLocalization.instance.Get(sortConfigs[currentSort].name);
        heroList.Sort( TypeSort );
        table.SetConfigureInstanceDelegate( ConfigureInstance );
        // Row count is a ceiling division of heroes by slots per row: 10 heroes with expectedItems
        // 3 gives 3 + 1 = 4 rows.
        table.ReloadData( (heroList.Count / expectedItems) + (heroList.Count % expectedItems == 0 ? 0 : 1));

        if ( IsInTutorial )
        {
            // Starts from the main tutorial champion and switches to the migration one during the
            // migration step.
            var tutId = TutorialHardcodeManager.tutorialChampion.id;
            if (TutorialState.currentStep == TutorialState.Step.MigrationChampion_PortraitButton)
            {
                tutId = MigrationTutorialHardcodeManager.tutorialChampion.id;
            }
            var tutIndex = heroList.FindIndex(h => h.id == tutId);
            if ( tutIndex < 0 ) {
                Log.Error("Couldn't find champion for tutorial");
                table.GotoTop();
            }
            else {
                // Converts a list index to its row: index 7 with 3 per row lands on row 2.
                table.GotoListItem( tutIndex / expectedItems, false );
            }
        } else if( model != null && model.champion != null )
        {
            // FindIndex yields -1 when the model's champion is not in the list, which falls back
            // to the top.
            var index = heroList.FindIndex(h => h.id == model.champion.championDM.id);
            if ( index < 0 ) {
                table.GotoTop();
            }
            else {
                table.GotoListItem( index / expectedItems, false );
            }
        }
        else
        {
            table.GotoTop();
        }
    }
    
    /// <summary>
    /// Fills row pos from heroList at max * pos + i, where max is the item controller's own slot
    /// count; positions past the end get a null definition and instance, e.g. 10 heroes, 3 slots,
    /// row 3 asks for 9, 10 and 11 and fills only 9.
    /// </summary>
    private void ConfigureInstance ( Transform t, int pos )
    {
        var t_listItem = t.GetComponent<ChampionCollectionListItemController>();
        var max = t_listItem.items.Length;
        var total = heroList.Count;
        for ( var i = 0; i < max; i++ ) {
            var index = max * pos + i;
            var dm = index < total ? heroList[index] : null;
            var user = dm != null ? ownedHeroesInfo.TryGetValue(dm.id) : null;
            t_listItem.Configure(
                i,
                new ChampionCollectionController.Structs.ChampionInfo
                {
                    championDM = dm,
                    championInstance = user
                },
                colorsConfig
            );

            t_listItem.onClickAction = OnHeroClicked;

            // During a portrait step, a slot holding either tutorial champion registers its button
            // as clickable with the matching tutorial controller and moves that controller's
            // container onto the slot.
            if (IsInTutorial && dm != null)
            {
                if (dm.id == TutorialHardcodeManager.tutorialChampion.id)
                {
                    tutorialController.availableButtons.Add(t_listItem.items[i].heroClickButton);
                    tutorialController.container.transform.position = t_listItem.items[i].transform.position;
                }

                if (dm.id == MigrationTutorialHardcodeManager.tutorialChampion.id)
                {
                    migrationTutorialController.availableButtons.Add(t_listItem.items[i].heroClickButton);
                    migrationTutorialController.container.transform.position = t_listItem.items[i].transform.position;
                }
            }
        }
    }

    private void OnHeroClicked ( ChampionCollectionController.Structs.ChampionInfo obj )
    {
        // The tutorial advances only when the clicked champion belongs to the current portrait
        // step; any other click still opens the popup.
        if (IsInTutorial)
        {
            if (TutorialState.currentStep == TutorialState.Step.Champion_PortraitButton && obj.championDM.id == TutorialHardcodeManager.tutorialChampion.id)
            {
                TutorialState.Advance();
            }
            else if (TutorialState.currentStep == TutorialState.Step.MigrationChampion_PortraitButton && obj.championDM.id == MigrationTutorialHardcodeManager.tutorialChampion.id)
            {
                TutorialState.Advance();
            }
        }
        // Swaps in the profile's current instance with the same id when the profile still has one;
        // otherwise the instance captured when the slot was configured is kept.
        if ( obj.championInstance != null ) {
            var validInstance = UserProfileManager.instance.userProfile.champions.TryGetValue(obj.championInstance.id);
            if ( validInstance != null ) {
                obj.championInstance = validInstance;
            }
            
        }
        PopupManager.ShowPopup(
            PopupDataModel.ChampionDetails( obj, colorsConfig, OnHeroCollectionUpdatedHandler )
        );
    }

    /// <summary>
    /// Runs the whole Initialize, so ownership, the counter, the sort presets and the table are all
    /// rebuilt.
    /// </summary>
    private void OnHeroCollectionUpdatedHandler ()
    {
        Initialize();
    }
    
    /// <summary>
    /// Steps to the next preset and wraps, so with three presets index 2 goes to 0; unlike
    /// ConfigureTable it always scrolls to the top and does no tutorial scrolling.
    /// </summary>
    public void OnSortButton () {
        currentSort++;
        if ( currentSort >= sortConfigs.Count ) {
            currentSort = 0;
        }

        heroList.Sort ( TypeSort );
        sortLabel.text = AppLocalization.instance.Get(sortConfigs[currentSort].name);
        table.ReloadData( (heroList.Count / expectedItems) + (heroList.Count % expectedItems == 0 ? 0 : 1) );
        table.GotoTop();
    }

    /// <summary>
    /// Compares in order over the active preset's sortOptions: the first comparer that returns
    /// nonzero decides, so later options only break ties. With [Hired, Alphabet], an owned and an
    /// unowned hero are ordered by ownership and two owned heroes by name. An empty option list
    /// makes every pair equal, and List.Sort is unstable, so equal heroes can change relative order
    /// between sorts.
    /// </summary>
    private int TypeSort ( ChampionDM a, ChampionDM b )
    {
        var cfg = sortConfigs[ currentSort ];
        var sort = 0;
        for ( var i = 0; i < cfg.sortOptions.Length; ++i ) {
            switch (cfg.sortOptions[i]) {
                case SortType.Alphabet:
                    sort = SortByNameAscending(a, b);
                    break;
                case SortType.Class:
                    sort = SortByClass(a, b);
                    break;
                case SortType.Faction:
                    sort = SortByFaction(a, b);
                    break;
                case SortType.ForceSide:
                    sort = SortByForceSide(a, b);
                    break;
                case SortType.Hired:
                    sort = SortByHired(a, b);
                    break;
                case SortType.Level:
                    sort = SortByHeroLevel(a, b);
                    break;
                case SortType.RarityLevel:
                    sort = SortByRarityLevel(a, b);
                    break;
                case SortType.TowerClass:
                    sort = SortByTowerAffinityScore(a, b);
                    break;
                case SortType.HaveNotification:
                    sort = SortByNotificationAvailable(a, b);
                    break;
                case SortType.BadgesToRecruit:
                    sort = SortByBadgesToRecruit(a, b);
                    break;
                default:
                    // An unhandled option leaves sort at 0, so the loop moves on to the next
                    // option.
                    Log.Error("Missing sort function: " + cfg.sortOptions[i]);
                    break;
            }
            if ( sort != 0 ) {
                break;            
            }
        }
        return sort;
    }

    private bool IsOwned ( ChampionDM champion ) {
        // Ids absent from ownedHeroesInfo count as unowned; true only for owned heroes.
        return ownedHeroesInfo.TryGetValue( champion.id ) != null;
    }
    
    #region Order functions

    /// <summary>
    /// Owned heroes come first; two owned or two unowned heroes tie.
    /// </summary>
    private int SortByHired(ChampionDM a, ChampionDM b)
    {
        if (IsOwned(a) && !IsOwned(b))
        {
            return -1;
        }
        if(!IsOwned(a) && IsOwned(b))
        {
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Light side comes before dark side; any pair involving another side ties.
    /// </summary>
    private int SortByForceSide(ChampionDM a, ChampionDM b)
    {
        if (a.forceSide == ForceSide.LIGHT_SIDE && b.forceSide == ForceSide.DARK_SIDE)
        {
            return -1;
        }
        if(a.forceSide == ForceSide.DARK_SIDE && b.forceSide == ForceSide.LIGHT_SIDE)
        {
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Factions outside these four get 0 and so sort ahead of REPUBLIC.
    /// </summary>
    private int GetFactionIndex(Faction faction)
    {
        switch (faction) {
            case Faction.REPUBLIC:      return 1;
            case Faction.REBELS:        return 2;
            case Faction.SEPARATISTS:   return 3;
            case Faction.EMPIRE:        return 4;
        }
        return 0;
    }

    /// <summary>
    /// Classes outside these four get 5 and so sort after SUPPORT.
    /// </summary>
    private int GetTowerAffinityIndex(TowerClass towerClass)
    {
        switch (towerClass) {
            case TowerClass.RANGE:      return 1;
            case TowerClass.SPAWNER:    return 2;
            case TowerClass.ARTILLERY:  return 3;
            case TowerClass.SUPPORT:    return 4;
        }
        return 5;
    }

    /// <summary>
    /// Ascending by index: EMPIRE against REBELS gives 4 - 2 = 2, so EMPIRE goes after.
    /// </summary>
    private int SortByFaction(ChampionDM a, ChampionDM b)
    {
        var factionA = GetFactionIndex(a.faction);
        var factionB = GetFactionIndex(b.faction);

        return factionA - factionB;
    }
    
    /// <summary>
    /// Highest rarity first; owned heroes use their current rarity and unowned ones their starting
    /// rarity, and the dictionary is indexed only after IsOwned found an entry.
    /// </summary>
    private int SortByRarityLevel(ChampionDM a, ChampionDM b) {
        var rarityA = IsOwned(a) ? ownedHeroesInfo[a.id].rarityLevel : a.startingRarityDM.rarityLevel;
        var rarityB = IsOwned(b) ? ownedHeroesInfo[b.id].rarityLevel : b.startingRarityDM.rarityLevel;

        return rarityB - rarityA;
    }
    
    /// <summary>
    /// Ascending by the underlying value of the class.
    /// </summary>
    private int SortByClass(ChampionDM a, ChampionDM b)
    {
        return a.championClass - b.championClass;
    }

    /// <summary>
    /// Highest level first, with unowned heroes counted as level 0.
    /// </summary>
    private int SortByHeroLevel(ChampionDM a, ChampionDM b)
    {
        var levelA = IsOwned(a) ? ownedHeroesInfo[a.id].level : 0;
        var levelB = IsOwned(b) ? ownedHeroesInfo[b.id].level : 0;

        return levelB - levelA;
    }

    /// <summary>
    /// Case-insensitive through lowercasing; the two-argument String.Compare compares under the
    /// current culture.
    /// </summary>
    private int SortByNameAscending(ILocalizedName a, ILocalizedName b)
    {
        return String.Compare( a.name.ToLower(), b.name.ToLower() );
    }
    
    private int SortByTowerAffinity(ChampionDM a, ChampionDM b)
    {
        return GetTowerAffinityIndex( a.affinity_TowerClass ) - 
            GetTowerAffinityIndex( b.affinity_TowerClass );
    }

    /// <summary>
    /// Orders by tower affinity first, then by the increase delta that the affinity tower reports
    /// for each hero, higher first.
    /// </summary>
    private int SortByTowerAffinityScore ( ChampionDM a, ChampionDM b ) {
        var sortedByAffinity = SortByTowerAffinity( a, b );
        if ( sortedByAffinity != 0 ) {
            return sortedByAffinity;
        }
        
        // One tower definition, found from a's class, serves both heroes: after a zero affinity
        // comparison they either share a class or both fall outside the four listed classes.
        var towerDMA = ClientDataModel.current.towersDM.Values.FirstOrDefault(w=>w.towerClass == a.affinity_TowerClass);
        var heroFactorA = IsOwned( a ) ? towerDMA.GetIncreaseDelta( ownedHeroesInfo[ a.id ]) : 0f;
        var heroFactorB = IsOwned( b ) ? towerDMA.GetIncreaseDelta( ownedHeroesInfo[ b.id ]) : 0f;
        // Higher increase delta sorts first; equal deltas compare as 0.
        return heroFactorB.CompareTo( heroFactorA );
    }

    /// <summary>
    /// Recruitable heroes come first, then promotable ones, then more badges of the hero's own
    /// currency: with 5 badges for a and 12 for b the result is 12 - 5 = 7, so b goes first.
    /// </summary>
    private int SortByBadgesToRecruit ( ChampionDM a, ChampionDM b ) {
        var notificationA = UserProfileUtils.instance.championNotifications.TryGetValue( a.id );
        var notificationB = UserProfileUtils.instance.championNotifications.TryGetValue( b.id );
        
        var canRecruitA = notificationA != null && notificationA.canRecruit;
        var canRecruitB = notificationB != null && notificationB.canRecruit;
        if ( canRecruitA != canRecruitB ) {
            return canRecruitA ? -1 : 1;
        }
        
        var canPromoteA = notificationA != null && notificationA.canPromote;
        var canPromoteB = notificationB != null && notificationB.canPromote;
        if ( canPromoteA != canPromoteB ) {
            return canPromoteA ? -1 : 1;
        }
        
        var totalBadgesA = UserProfileManager.instance.userProfile.currencies.TryGetValue( a.badge_currencyId );
        var totalBadgesB = UserProfileManager.instance.userProfile.currencies.TryGetValue( b.badge_currencyId );
        return totalBadgesB - totalBadgesA;
    }

    /// <summary>
    /// Recruitable first, then promotable, then any notification; heroes equal on all three tie.
    /// </summary>
    private int SortByNotificationAvailable ( ChampionDM a, ChampionDM b ) {
        var notificationA = UserProfileUtils.instance.championNotifications.TryGetValue( a.id );
        var notificationB = UserProfileUtils.instance.championNotifications.TryGetValue( b.id );
        
        var canRecruitA = notificationA != null && notificationA.canRecruit;
        var canRecruitB = notificationB != null && notificationB.canRecruit;
        if ( canRecruitA != canRecruitB ) {
            return canRecruitA ? -1 : 1;
        }
        
        var canPromoteA = notificationA != null && notificationA.canPromote;
        var canPromoteB = notificationB != null && notificationB.canPromote;
        if ( canPromoteA != canPromoteB ) {
            return canPromoteA ? -1 : 1;
        }

        var hasNotificationA = notificationA != null && notificationA.hasAnyNotification;
        var hasNotificationB = notificationB != null && notificationB.hasAnyNotification;
        return hasNotificationA != hasNotificationB ? ( hasNotificationA ? -1 : 1 ) : 0;
    }
    
    #endregion
    
    #region Types

    /// <summary>
    /// name is both the localization key for the sort label and the value matched against
    /// NOTIFICATION_SORT_KEY.
    /// </summary>
    [Serializable]
    public class SortConfig
    {
        public string name;
        public SortType[] sortOptions;
    }

    /// <summary>
    /// Unity serializes enum fields by integer value, so inserting or reordering members changes
    /// what already serialized sortOptions mean.
    /// </summary>
    public enum SortType
    {
        Hired,
        Faction,
        Class,
        ForceSide,
        Alphabet,
        RarityLevel,
        Level,
        TowerClass,
        HaveNotification,
        BadgesToRecruit
    }

    #endregion

    /// <summary>
    /// Tints a champion portrait white when owned, or notHiredColor otherwise, then activates the
    /// prefab a frame later. The icon proxy comes from a PortraitDetailsManager, else a
    /// ChampionBadgeController, else the given proxy; the tinted widget is that prefab's UIWidget,
    /// else its PortraitManager's portrait. Any missing link ends the coroutine before activation.
    /// </summary>
    public static IEnumerator SetPortraitColor( 
        PrefabProxy prefabProxy, 
        bool owned, 
        Color notHiredColor 
    ) {
        if ( prefabProxy == null || prefabProxy.Prefab == null ) {
            yield break;
        }

        var objectToGetTexture = prefabProxy;
        var detailsManager = prefabProxy.Prefab.GetComponent<PortraitDetailsManager>();
        if ( detailsManager != null ) {
            objectToGetTexture = detailsManager.championIconProxy;
        }
        else {
            var badgeController = prefabProxy.Prefab.GetComponent<ChampionBadgeController>();
            if ( badgeController != null ) {
                objectToGetTexture = badgeController.championIconProxy;
            }
        }

        if ( objectToGetTexture == null || objectToGetTexture.Prefab == null ) {
            yield break;
        }

        var widget = objectToGetTexture.Prefab.GetComponent<UIWidget>();
        if ( widget == null ) {
            var portrait = objectToGetTexture.Prefab.GetComponent<PortraitManager>();
            if ( portrait == null ) {
                Log.Warning("Unable to find portrait related to this prefab: {0}. Asset Disabled!");
                yield break;
            }

            widget = portrait.portrait;
        }
        if ( widget == null ) {
            Log.Warning("Null portrait!!! Asset Disabled!");
            yield break;
        }

        widget.color = owned ? Color.white : notHiredColor;

        yield return null;
        // Checked again after the one-frame wait, because the proxy or its prefab can be destroyed
        // in between, and destroyed Unity objects compare equal to null.
        if ( prefabProxy != null && prefabProxy.Prefab != null ) {
            prefabProxy.Prefab.SetActive ( true );    
        }
    }

    #region Model

    /// <summary>
    /// Scene input: the champion to scroll to and open on entry, and the recently-unlocked flag
    /// passed on to its details popup.
    /// </summary>
    public class Model : SceneModel
    {
        public ChampionCollectionController.Structs.ChampionInfo champion;
        public bool championRecentlyUnlocked = true;
    }
    
    #endregion

    /// <summary>
    /// On either Back2 tutorial step, back advances the tutorial and closes every popup first; the
    /// base handling always runs afterward.
    /// </summary>
    public override void OnBackButton ()
    {
        if (!TutorialState.IsDone) {
            if( TutorialState.currentStep == TutorialState.Step.Champion_Back2 ||
                TutorialState.currentStep == TutorialState.Step.MigrationChampion_Back2 ) 
            {
                TutorialState.Advance();
                PopupManager.ClearAllPopUps();
            }
        }
        
        base.OnBackButton();
    }
    
    /// <summary>
    /// Name of the preset removed when no champion has any notification.
    /// </summary>
    private const string NOTIFICATION_SORT_KEY = "heroCollectionSort_notification";
}
