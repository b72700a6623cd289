/*
 * Leaderboard row that shows up to heroesProxy.Length hero portraits on top of the base user row
 * and can turn into a promotion marker. SetPromotionItem and SetBackground swap between the marker
 * and the user rank data, leaving only one of them visible.
 */
using UnityEngine;

public class EventFriendLeaderboardItem : UserListItemController
{
    public GameObject                   promotionItem;
    public PrefabProxy[]                heroesProxy;

    protected override void SetHeroes(string[] heroesIds)
    {
        // Stops portrait loads still running from an earlier call on this row, both on this item
        // and on each proxy.
        StopAllCoroutines();
        foreach (PrefabProxy proxy in heroesProxy)
        {
            proxy.StopAllCoroutines();
        }

        int i = 0;
        // Slots are filled pairwise with ids, and an id unknown to championsDM hides its slot.
        // With 3 proxies and 2 ids, slots 0 and 1 follow the ids and slot 2 is hidden by the loop
        // below.
        for (; i < heroesProxy.Length && i < heroesIds.Length; i++)
        {
            ChampionDM meta = ClientDataModel.current.championsDM.TryGetValue(heroesIds[i]);
            heroesProxy[i].gameObject.SetActive(meta != null);
            if (meta != null)
            {
                StartCoroutine(heroesProxy[i].ChangeAssetCoroutine(meta.portraitAssetName, meta.metaGameBundleId));
            }
        }

        for (; i < heroesProxy.Length; i++)
        {
            heroesProxy[i].gameObject.SetActive(false);
        }
    }

    public void SetPromotionItem()
    {
        userRankData.root.SetActive(false);
        promotionItem.SetActive(true);
    }

    protected override void SetBackground(string userId, int rankPosition)
    {
        userRankData.root.SetActive(true);
        promotionItem.SetActive(false);
        base.SetBackground(userId, rankPosition);
    }
}
