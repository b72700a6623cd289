/*
 * One row of the how-to-get list, holding a mission, a store and an achievement sub-view and
 * showing only the one it was configured as. Each public Configure call first switches the visible
 * sub-view and clears both callbacks, then configures the chosen sub-view. A click calls Execute
 * on both the mission and the store sub-views.
 */
using System;
using UnityEngine;

public class HowToGetItemPopupListItemController : MonoBehaviour {

    enum ListItemType {
        MISSION,
        STORE,
        ACHIEVEMENT
    }

    public HowToGetItemPopupMissionController mission;
    public HowToGetItemPopupStoreController store;
    public HowToGetItemPopupAchievementController achievement;

    public void ConfigureMission(HowToGetItemPopupController.MissionItemLocation location,
                          Action<MissionDM, int> cb) {
        Configure(ListItemType.MISSION);
        mission.Configure(location);
        // A mission that isn't available keeps the null callback set by Configure.
        if(location.available) {
            mission.cb = cb;
        }
    }

    public void ConfigureStoreOffer(string offerId,
                             Action<string, OfferCategory> cb) {
        Configure(ListItemType.STORE);
        store.Configure(offerId);
        store.cb = cb;
    }

    public void ConfigureAchievement(string achievementId) {
        Configure(ListItemType.ACHIEVEMENT);
        achievement.Configure(achievementId);
    }

    void Configure(ListItemType itemType) {
        mission.gameObject.SetActive(itemType == ListItemType.MISSION);
        store.gameObject.SetActive(itemType == ListItemType.STORE);
        achievement.gameObject.SetActive(itemType == ListItemType.ACHIEVEMENT);

        // Clearing here keeps the row from holding a callback left over from an earlier
        // configuration.
        mission.cb = null;
        store.cb = null;
    }

    void OnClick() {
        // Both Execute calls run on every click whatever the item type; the callbacks set by the
        // last Configure are what differ between item types.
        mission.Execute();
        store.Execute();
    }
}
