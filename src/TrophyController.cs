/*
 * Shows the achievement collection as category filter buttons and a two-column list. Start waits
 * for the online state, then counts, per category, completed achievements and listed ones, keeping
 * listed ones in localAchievementsData. Categories with nothing listed are dropped, the rest
 * sorted and shown as buttons, and the first is selected, which fills the list. The sort button
 * cycles between trophy type and progress order and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class TrophyController : SceneController {
    #region Enums / Structs
    private enum SortType {
        TROPHY_TYPE, PROGRESS
    }

    /// <summary>
    /// A struct, so a copy from the dictionary must be written back after changing it.
    /// </summary>
    public struct AchievementCounter {
        public AchievementCategory achCategory;
        public int completed;
        public int total;
    }
    #endregion

    #region Fields

    public UILabel amountLabel;
    public UILabel sortLabel;

    public ScrollableList buttonTable;
    public ScrollableList table;

    private SortType currentSort;
    private string currentFilter;
    private List<AchievementCounter> buttonList;
    private List<AchievementDM> currentAchivementList;
    private Dictionary<string, AchievementDM> localAchievementsData;
    #endregion

    #region Initialization
    private IEnumerator Start() {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
        localAchievementsData = new Dictionary<string, AchievementDM>();
        Dictionary<string, AchievementCounter> counters = new Dictionary<string, AchievementCounter>();

        ClientDataModel clientData = ClientDataModel.current;

        foreach (AchievementCategory category in clientData.achievementCategoryDM.Values) {
            // Category ids must be unique; Dictionary.Add throws on a duplicate.
            counters.Add(category.id, new AchievementCounter { achCategory = category });
        }

        int total = 0;

        foreach (AchievementDM achievementDM in clientData.achievementsDM.Values) {
            if (!string.IsNullOrEmpty(achievementDM.category)) {
                AchievementCounter counter;
                if (counters.TryGetValue(achievementDM.category, out counter)) {

                    Achievement userAch = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.achievements.TryGetValue(achievementDM.id);
                    // Only progress of exactly 1.0 counts as completed, whatever the visibility or
                    // type, so a category's completed count can include achievements that are not
                    // listed.
                    if (userAch != null && userAch.progress == 1.0f) {
                        total += 1;
                        counter.completed += 1;
                    }

                    // Listed when flagged visible or already completed, and only if its type is
                    // enabled.
                    if (achievementDM.isVisibleInCollection || (!achievementDM.isVisibleInCollection && userAch != null && userAch.progress == 1.0f)) {
                        if (clientData.IsAchievementEnabled(achievementDM.achievementType)) {
                            counter.total += 1;
                            localAchievementsData.Add(achievementDM.id, achievementDM);
                        }
                    }
                    // Writes the modified copy back; without this the counts would be lost.
                    counters[achievementDM.category] = counter;
                }
            }
        }
        buttonList = new List<AchievementCounter>(counters.Values);
        // Categories with nothing listed get no button; the rest sort by ascending sortIndex.
        buttonList.RemoveAll(item => { return item.total == 0; });
        buttonList.Sort((a, b) => { return a.achCategory.sortIndex - b.achCategory.sortIndex; });

        // Shows completed over listed across all categories.
        amountLabel.SetLocalizationParameters(total, localAchievementsData.Count);

        table.SetConfigureInstanceDelegate(ConfigureInstance);
		buttonTable.SetConfigureInstanceDelegate(ConfigureButtonInstance);
		
		buttonTable.ReloadData(buttonList.Count);
        buttonTable.GotoTop();

        currentSort = SortType.TROPHY_TYPE;
        currentFilter = null;

        if (buttonList != null && buttonList.Count > 0) {
            OnFilterSelected(buttonList[0].achCategory.id);
        }
    }

    private void ConfigureButtonInstance(Transform t, int pos) {
        TrophyFilterButton button = t.GetComponent<TrophyFilterButton>();
        AchievementCounter dm = buttonList[pos];
        button.Configure(dm, dm.achCategory.id == currentFilter, OnFilterSelected);
    }

    private void ConfigureInstance(Transform t, int pos) {
        TrophyListItem trophy = t.GetComponent<TrophyListItem>();
        int itemCount = currentAchivementList.Count;
        // Row pos holds entries 2*pos and 2*pos + 1; with 5 entries, row 2 gets entry 4 and an
        // empty second cell.
        AchievementDM achievementDM1 = (2 * pos < itemCount) ? currentAchivementList[2 * pos] : null;
        AchievementDM achievementDM2 = (2 * pos + 1 < itemCount) ? currentAchivementList[2 * pos + 1] : null;

        Achievement achievement1 = null;
        if (achievementDM1 != null) {
            // Left null when the profile has no record for this achievement.
            BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.achievements.TryGetValue(achievementDM1.id, out achievement1);
        }
        
        Achievement achievement2 = null;
        if (achievementDM2 != null) {
            BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.achievements.TryGetValue(achievementDM2.id, out achievement2);
        }
        trophy.Configure(0, achievementDM1, achievement1);
        trophy.Configure(1, achievementDM2, achievement2);
    }
    #endregion

    #region Clicks

    private void OnFilterSelected(string newFilter) {
        // Reselecting the current category does nothing, so the list keeps its scroll and order.
        if (newFilter == currentFilter) {
            return;
        }

        currentFilter = newFilter;

        // Only existing button instances are updated; each marks itself selected when its id
        // matches.
        foreach (Transform t in buttonTable.GetListItemInstances()) {
            TrophyFilterButton bt = t.GetComponent<TrophyFilterButton>();
            bt.selected = (bt.achievementFilter == currentFilter);
        }

        // Order here is the dictionary's; ReloadTable sorts it.
        currentAchivementList = localAchievementsData.Values.Where(item => { return item.category == currentFilter; }).ToList();

        ReloadTable();
    }

    private void ReloadTable() {
        string sortLabelStr = string.Empty;
        switch (currentSort) {
            case SortType.TROPHY_TYPE:
                currentAchivementList.Sort(SortByTrophyType);
                sortLabelStr = "Trophy_SortTrophyType";
                break;
            case SortType.PROGRESS:
                currentAchivementList.Sort(SortByProgress);
                sortLabelStr = "Trophy_SortProgress";
                break;
        }

        sortLabel.text = AppLocalization.instance.Get(sortLabelStr);
        // Rows are the count divided by two, rounded up, e.g. 5 entries give 2 + 1 = 3 rows.
        table.ReloadData(currentAchivementList.Count / 2 + currentAchivementList.Count % 2);
        table.GotoTop();
    }

    #endregion

    #region Sort
    /// <summary>
    /// Ascending by trophy type value, then by name for equal types.
    /// </summary>
    private int SortByTrophyType(AchievementDM ach1, AchievementDM ach2) {
        int diff = (int)ach1.trophyType - (int)ach2.trophyType;
        return (diff == 0) ? string.Compare(ach1.name, ach2.name) : diff;
    }

    /// <summary>
    /// Highest progress first, missing profile records counting as 0; equal progress sorts by name,
    /// e.g. 0.5 comes before 0.2.
    /// </summary>
    private int SortByProgress(AchievementDM ach1, AchievementDM ach2) {

        float progress1 = 0.0f;
        float progress2 = 0.0f;
        Achievement achievement;

		if (BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.achievements.TryGetValue(ach1.id,out achievement)){
            progress1 = achievement.progress;
        }

		if (BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.achievements.TryGetValue(ach2.id, out achievement))
        {
            progress2 = achievement.progress;
        }
        
        if (progress1 < progress2) {
            return 1;
        }
        else if(progress1 > progress2) {
            return -1;
        }
        else {
            return string.Compare(ach1.name, ach2.name);
        }
    }
    #endregion

    #region UI Callbacks / Utils

    public void OnSortButton() {
        // Steps to the next SortType and wraps to the first; with two values it toggles.
        currentSort = (SortType)(((int)currentSort + 1) % Enum.GetValues(typeof(SortType)).Length);
        ReloadTable();
    }

    public void OnLeftArrowButton() {
		// Drags the filter row by one button width; the left arrow drags right to reveal earlier
		// buttons.
		buttonTable.Drag(buttonTable.listItemSize * Vector3.right);
	}

	public void OnRightArrowButton() {
		buttonTable.Drag(buttonTable.listItemSize * Vector3.left);
	}
	#endregion
}
