/*
 * Lists where an item can be obtained: missions that drop it, store and daily store offers, and
 * achievements. Start defers the Initialize coroutine to the online-ready state. Initialize
 * resolves the item as a currency or a relic, waits for ItemLocationManager to finish loading,
 * then builds sorted lists of mission locations, offer ids and achievement ids. ChangeFilter sets
 * three boundaries that split the table's row indices into mission, offer and achievement ranges,
 * and ConfigureInstance uses them to configure each row. Choosing a mission or an offer pushes the
 * matching scene and closes the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;

public class HowToGetItemPopupController : PopupController {

    public class Model : PopupDataModel {
        public string itemId;
    }

    /// <summary>
    /// One mission-and-difficulty entry at which the item can drop; available marks the entries the
    /// player can play now.
    /// </summary>
    public class MissionItemLocation {
        public MissionDM missionDM;
        public bool available;
        public int difficulty;
        public int stars;
        public ItemLocation.MissionItemPriority priority;
    }

    /// <summary>
    /// The order matters: ChangeFilter() steps through these by integer value and wraps from ALL
    /// back to AVAILABLE.
    /// </summary>
    enum FilterType {
        AVAILABLE,
        MISSION,
        STORE,
        ACHIEVEMENT,
        ALL
    }

    public RewardIconHandler itemIconPrefab;
    public Transform iconParent;
    public UIButton filterButton;
    public UILabel filterLabel;
    public GameObject emptyContainer;
    public GameObject loadingContainer;
    public ScrollableList table;

    HowToGetItemPopupController.Model popupModel;

    List<MissionItemLocation> missionLocations;
    List<MissionItemLocation> availableLocations;

    string[] offerIds;
    string[] achievementIds;

    FilterType currentFilter;

    int filterSize1; // missions x available missions
    int filterSize2; // filterSize1 + store offers
    int filterSize3; // all three

    protected override void Awake() {
        base.Awake();
        PopupManager.popupIdCounter++;
        table.camera.depth = camera.depth + 1;
        // The popup opens in a loading state with filtering disabled; only a completed Initialize
        // reverses this, so an early exit leaves it loading.
        emptyContainer.SetActive(false);
        loadingContainer.SetActive(true);
        filterButton.isEnabled = false;
    }

    protected override void Start() {
        Singleton<InitializationManager>.instance.ExecuteOnState(
            InitializationManager.State.OnlineReady, () => {
            StartCoroutine(Initialize());
        });

        if(model == null && Application.isEditor) {
            // when testing screen directly, GoOnline in InitializationManager.
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady,
                                                                     Singleton<InitializationManager>.instance.GoOnline);
        }
    }

    IEnumerator Initialize() {
        popupModel = model as HowToGetItemPopupController.Model;
        if(popupModel == null && Application.isEditor) {
            popupModel = new Model() { itemId = "HL0001_CURRENCY" };
        }

        RewardIconHandler icon = Instantiate(itemIconPrefab) as RewardIconHandler;
        iconParent.MakeChild(icon.transform, this.gameObject.layer);

        // The id is tried as a currency first and only then as a relic; the first match supplies
        // the title and the icon type.
        CurrencyDM c = ClientDataModel.current.currenciesDM.TryGetValue(popupModel.itemId);
        if(c == null) {
            RelicDM r = ClientDataModel.current.relicsDM.TryGetValue(popupModel.itemId);
            if(r == null) {
                Log.Error("Invalid item for id {0}", popupModel.itemId);
                yield break;
            } else {
                message.text = r.name;
                StartCoroutine(icon.SetIcon(RewardType.RELICS, popupModel.itemId));
            }
        } else {
            message.text = c.name;
            StartCoroutine(icon.SetIcon(RewardType.CURRENCY, popupModel.itemId));
        }

        // Polls once per frame until the manager exists and has finished loading, since the item
        // locations come from it.
        while(Singleton<ItemLocationManager>.instance == null
            || Singleton<ItemLocationManager>.instance.isLoading) {
            yield return 0;
        }

        ItemLocation data = Singleton<ItemLocationManager>.instance.itemLocations.TryGetValue(popupModel.itemId);
        if(data == null) {
            Log.Error("Couldn't find item locations for id {0}", popupModel.itemId);
            yield break;
        }

        missionLocations = new List<MissionItemLocation>();
        // Each mission lists one priority per difficulty; every difficulty whose priority is not
        // NEVER becomes one entry.
        foreach(ItemLocation.MissionItemLocation m in data.missions.Values) {
            MissionDM mission = ClientDataModel.current.missionsDM.TryGetValue(m.id);
            bool worldUnlocked = MissionUtils.IsWorldUnlocked(mission.worldDM);
            bool missionUnlocked = worldUnlocked && MissionUtils.IsMissionUnlocked(mission);

            int highestDifficulty = MissionUtils.GetMissionHighestDifficulty(mission);

            for(int i = 0; i < m.priorities.Length; i++) {
                if(m.priorities[i] != ItemLocation.MissionItemPriority.NEVER) {
                     // index for priorities is difficulty - 1
                    int difficulty = (i + 1);
                    int stars = 0;
                    // Difficulties below the highest one reached get maxStars, the highest gets
                    // the saved stars plus one, and higher ones stay at 0. For example, with
                    // highestDifficulty 2 and three priorities, difficulty 1 gets maxStars,
                    // difficulty 2 gets the stored stars + 1 and difficulty 3 gets 0; only the
                    // first two can be available, through i < highestDifficulty.
                    if(difficulty < highestDifficulty) {
                        stars = ClientDataModel.maxStars;
                    } else if(difficulty == highestDifficulty) {
                        MissionProgress p = Singleton<UserProfileManager>.instance.userProfile.missions.TryGetValue(m.id);
                        if(p != null) {
                            stars = (int) p.starsAmount + 1;
                        }
                    }
                    MissionItemLocation loc = new MissionItemLocation() {
                        missionDM = mission,
                        available = worldUnlocked && missionUnlocked && i < highestDifficulty,
                        difficulty = difficulty,
                        stars = stars,
                        priority = m.priorities[i]
                    };
                    missionLocations.Add(loc);
                }
            }
        }
        // Sorted before filtering, so availableLocations keeps the same order.
        missionLocations.Sort(SortMissions);
        availableLocations = missionLocations.FindAll(m => m.available);

        // Each offer id goes into the regular store list or the daily list depending on which
        // dictionary holds it; an id found in neither is dropped.
        List<StoreOfferDM> storeOffers = data.storeOffers.FindAll(o => ClientDataModel.current.storeDM.ContainsKey(o))
            .Select(o => ClientDataModel.current.storeDM[o]).ToList();

        List<DailyStoreOfferDM> dailyOffers = data.storeOffers.FindAll(o => ClientDataModel.current.dailyStoreDM.ContainsKey(o))
            .Select(o => ClientDataModel.current.dailyStoreDM[o]).ToList();

        storeOffers.Sort(SortOffers);
        dailyOffers.Sort(SortOffers);

        // Regular offers come before daily ones in offerIds, each group in its own sorted order.
        List<string> orderedOffers = storeOffers.Select(o => o.id).ToList();
        orderedOffers.AddRange(dailyOffers.Select(o => o.id).ToArray());
        offerIds = orderedOffers.ToArray();

        // Unlike the offers, achievements are fetched with the indexer, so every id in
        // data.achievements must exist in achievementsDM.
        List<AchievementDM> achievements = data.achievements.Select(a => ClientDataModel.current.achievementsDM[a]).ToList();
        achievements.Sort(SortAchievements);
        achievementIds = achievements.Select(a => a.id).ToArray();

        // The table is configured only once all three lists exist, because ChangeFilter and
        // ConfigureInstance index into them.
        table.SetConfigureInstanceDelegate(ConfigureInstance);
        ChangeFilter(FilterType.AVAILABLE);
        loadingContainer.SetActive(false);
        filterButton.isEnabled = true;
    }

    /// <summary>
    /// Orders by mission id with string.Compare, then by difficulty ascending.
    /// </summary>
    int SortMissions(MissionItemLocation m1, MissionItemLocation m2) {
        int dif = string.Compare(m1.missionDM.id, m2.missionDM.id);
        if(dif == 0) {
            dif = m1.difficulty - m2.difficulty;
        }
        return dif;
    }

    /// <summary>
    /// Compares the two offers' currency alternatives pairwise up to the shorter list and stops at
    /// the first difference; for example, soft 100 against soft 200 gives -100 and puts the cheaper
    /// offer first. Extra alternatives on the longer list are ignored.
    /// </summary>
    int SortOffers(StoreOfferDM o1, StoreOfferDM o2) {
        int len = Mathf.Min(o1.currencyAlternatives.Length, o2.currencyAlternatives.Length);
        int dif = 0;
        for(int i = 0; i < len && dif == 0; i++) {
            dif = SortByCurrencyAlternative(o1.currencyAlternatives[i], o2.currencyAlternatives[i]);
        }
        if(dif == 0) {
            // use sort index only if both have exactly the same alternatives to sort by
            dif = o1.sortIndex - o2.sortIndex;
        }
        return dif;
    }

    /// <summary>
    /// Daily offers are ordered by currency, then by amount ascending, then by sortIndex.
    /// </summary>
    int SortOffers(DailyStoreOfferDM o1, DailyStoreOfferDM o2) {
        int dif = SortByCurrency(o1.currencyId, o2.currencyId);
        if(dif == 0) {
            dif = o1.amount - o2.amount;
        }
        if(dif == 0) {
            dif = o1.sortIndex - o2.sortIndex;
        }
        return dif;
    }

    int SortByCurrencyAlternative(CurrencyAlternativeDM alt1, CurrencyAlternativeDM alt2) {
        int dif = SortByCurrency(alt1.currencyId, alt2.currencyId);
        // favor soft
        if(dif == 0) {
            dif = alt1.amount - alt2.amount;
        }
        return dif;
    }

    /// <summary>
    /// Soft currency ranks first and asc second; equal ids, or two different other currencies,
    /// compare as 0 and fall through to the caller's tie-breaks.
    /// </summary>
    int SortByCurrency(string c1, string c2) {
        if(c1 != c2) {
            if(c1 == KnownCurrency.softCurrency.ToString()) {
                return -1;
            } else if(c2 == KnownCurrency.softCurrency.ToString()) {
                return 1;
            } else if(c1 == KnownCurrency.asc.ToString()) {
                return -1;
            } else if(c2 == KnownCurrency.asc.ToString()) {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Orders by the trophy type's enum value, then by id.
    /// </summary>
    int SortAchievements(AchievementDM ach1, AchievementDM ach2) {
        int dif = (int) ach1.trophyType - (int) ach2.trophyType;
        return dif == 0 ? string.Compare(ach1.id, ach2.id) : dif;
    }

    /// <summary>
    /// Row index ranges are [0, filterSize1) for missions, [filterSize1, filterSize2) for offers
    /// indexed from 0, and [filterSize2, filterSize3) for achievements. Under AVAILABLE the mission
    /// range reads availableLocations, otherwise missionLocations. Rows without the list item
    /// component are left unconfigured.
    /// </summary>
    void ConfigureInstance(Transform t, int pos) {
        HowToGetItemPopupListItemController listItem = t.GetComponent<HowToGetItemPopupListItemController>();
        if(listItem != null) {
            if(pos < filterSize1) {
                if(currentFilter == FilterType.AVAILABLE) {
                    listItem.ConfigureMission(availableLocations[pos], GoToMission);
                } else {
                    listItem.ConfigureMission(missionLocations[pos], GoToMission);
                }
            } else if(pos < filterSize2) {
                listItem.ConfigureStoreOffer(offerIds[pos - filterSize1], GoToStore);
            } else if(pos < filterSize3) {
                listItem.ConfigureAchievement(achievementIds[pos - filterSize2]);
            }
        }
    }

    /// <summary>
    /// Moves to the next filter and wraps with modulo over the enum's value count: with five
    /// values, ALL (4) becomes (4+1)%5 = 0, which is AVAILABLE. This relies on the values being 0
    /// to n-1.
    /// </summary>
    public void ChangeFilter() {
        int l = System.Enum.GetValues(typeof(FilterType)).Length;
        ChangeFilter((FilterType)(((int) currentFilter + 1) % l));
    }

    void ChangeFilter(FilterType filter) {
        currentFilter = filter;
        // The label key is built from the enum name, so renaming a FilterType value needs a
        // matching localization key.
        filterLabel.text = Singleton<AppLocalization>.instance.Get("HowToGetItem_Filter_" + currentFilter.ToString());

        // Single-kind filters collapse the other ranges to empty: STORE sets filterSize1 to 0 so
        // offers start at row 0, ACHIEVEMENT sets both to 0, and MISSION sets both to the mission
        // count so nothing follows the missions.
        int size = 0;
        switch(currentFilter) {
            case FilterType.ALL:
                size = missionLocations.Count + offerIds.Length + achievementIds.Length;
                filterSize1 = missionLocations.Count;
                filterSize2 = filterSize1 + offerIds.Length;
                break;
            case FilterType.MISSION:
                size = missionLocations.Count;
                filterSize1 = size;
                filterSize2 = size;
                break;
            case FilterType.STORE:
                size = offerIds.Length;
                filterSize1 = 0;
                filterSize2 = size;
                break;
            case FilterType.ACHIEVEMENT:
                size = achievementIds.Length;
                filterSize1 = 0;
                filterSize2 = 0;
                break;
            case FilterType.AVAILABLE:
                size = availableLocations.Count + offerIds.Length + achievementIds.Length;
                filterSize1 = availableLocations.Count;
                filterSize2 = filterSize1 + offerIds.Length;
                break;
        }
        filterSize3 = size;

        emptyContainer.SetActive(size == 0);

        table.ReloadData(size);
        table.GotoTop();
        // Deactivating and reactivating the table object runs its disable and enable handling
        // again after the reload.
        table.gameObject.SetActive(false);
        table.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens stage selection for the mission's world with a pre-battle model for the chosen
    /// difficulty, then closes this popup through the right-button path.
    /// </summary>
    void GoToMission(MissionDM mission, int difficulty) {
        SceneTransitionManager.PushToScene(SceneRegistry.StageSelectionScene, new StageSelectionController.Model() {
            worldDM = mission.worldDM,
            preBattleModel = PopupDataModel.PreBattle(mission.worldDM, mission, difficulty, false)
        });
        OnRightButton();
    }

    /// <summary>
    /// Opens the store on the given category with the offer to open, then closes this popup the
    /// same way.
    /// </summary>
    void GoToStore(string offerId, OfferCategory category) {
        SceneTransitionManager.PushToScene(SceneRegistry.StoreScene, new StoreController.Model() {
            category = category,
            openOfferId = offerId
        });
        OnRightButton();
    }

    void OnDestroy() {
        // Balances the increment in Awake.
        PopupManager.popupIdCounter--;
    }
}
