/*
 * Leaderboard row that can stand in as a promotion marker. SetPromotionItem hides the user rank
 * data and shows promotionItem, and SetBackground reverses that before running the base background
 * logic.
 */
using UnityEngine;

public class EventUserListItemController : UserListItemController
{
    public GameObject                   promotionItem;
    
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
