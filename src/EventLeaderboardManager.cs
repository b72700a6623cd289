/*
 * Drives a challenge event's leaderboard panel with friends and top tabs. Start shows the friends
 * tab, waits until online, refreshes user data and leaderboards, and fills both tables only while
 * an event exists and has not ended. Row delegates read score arrays from the challenge manager
 * controller by row position. The top table can hold one promotion marker row at promotionIndex,
 * which ConfigureTopLeaderboard sets and its row delegate reads.
 */
using UnityEngine;
using System.Collections;

public class EventLeaderboardManager : MonoBehaviour
{
    public GameObject                   friendsLeaderboardContainer;
    public GameObject                   noFriendsDataContainer;
    public GameObject                   topLeaderboardContainer;
    public EventLeaderboardSwitch       friendsLeaderboardButton;
    public EventLeaderboardSwitch       topLeaderboardButton;
    public ScrollableList               friendsLeaderboardTable;
    public ScrollableList               topLeaderboardTable;

    /// <summary>
    /// Row of the promotion marker in the top table; 0 means no marker row. It is assigned only
    /// when the day's promotion fraction is positive.
    /// </summary>
    private int                         promotionIndex;

    private IEnumerator Start()
    {
        ShowFriendLeaderboard();

        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        if (SWTDEventManager.instance.currentEvent != null)
        {
            yield return StartCoroutine(SWTDEventManager.instance.RefreshCurrentEventUserDataCoroutine());
            // The state check below is read only after both refreshes have finished, one after the
            // other.
            yield return StartCoroutine(SWTDEventManager.instance.TryRefreshLeaderboardsCoroutine());
        }

        if (SWTDEventManager.instance.currentEvent == null ||
            SWTDEventManager.instance.currentEvent != null && SWTDEventManager.instance.currentEvent.state == SWTDEventState.ENDED)
        {
            yield break;
        }

        ConfigureFriendsLeaderboard();
        ConfigureTopLeaderboard();
    }

    private void ConfigureFriendsLeaderboard()
    {
        // The manager controller is cast with 'as' on every access, which gives null when it is
        // not an EventManagerChallengeController.
        UserScore[] friendsScores = (SWTDEventManager.instance.managerController as EventManagerChallengeController).friendsScores;

        // With no friend scores, the top tab and the no-friends notice are shown, and the friends
        // table is still reloaded with zero rows.
        if (friendsScores.Length == 0)
        {
            ShowTopLeaderboard();
            noFriendsDataContainer.SetActive(true);
        }

        friendsLeaderboardTable.SetConfigureInstanceDelegate(ConfigureFriendLeaderboardInstance);
        friendsLeaderboardTable.ReloadData(friendsScores.Length);
        friendsLeaderboardTable.GotoTop();
    }

    private void ConfigureTopLeaderboard()
    {
        UserScore[] friendsScores = (SWTDEventManager.instance.managerController as EventManagerChallengeController).topScores;

        // friendsScores holds the top scores here; an empty array leaves the table unconfigured.
        if (friendsScores.Length == 0)
            return;

        float promotionTime = 0.0f;
        EventDayDM dayDM = SWTDEventManager.instance.currentEventDay;
        ChallengeEventBasicData eventUserData = UserProfileManager.instance.userProfile.challengeEventUserData;
        BracketPromotionDM bracketPromotionDM;
        // The fraction is looked up by the user's challenge bracket and by day, with dayIndex 1
        // reading days[0]. promotionTime stays 0 if any part of the lookup is missing or out of
        // range.
        if (dayDM != null && 
            eventUserData != null &&
            ClientDataModel.current.bracketPromotionsDM.TryGetValue((Bracket)eventUserData.currentBracket, out bracketPromotionDM) &&
            dayDM.dayIndex - 1 < bracketPromotionDM.days.Length)
        {
            promotionTime = bracketPromotionDM.days[dayDM.dayIndex - 1];
        }

        if (promotionTime > 0)
        {
            // Example: 0.5 with 10 scores gives index 5, so the marker follows the first five
            // entries.
            promotionIndex = (promotionTime * friendsScores.Length).CeilToInt();
        }

        topLeaderboardTable.SetConfigureInstanceDelegate(ConfigureTopLeaderboardInstance);
        // The extra row holds the marker; later rows read the score one index back.
        topLeaderboardTable.ReloadData(promotionIndex > 0 ? friendsScores.Length + 1 : friendsScores.Length);
        topLeaderboardTable.GotoTop();
    }

    private void ConfigureFriendLeaderboardInstance(Transform t, int pos)
    {
        // Friend rows use the base UserListItemController, while top rows need
        // EventUserListItemController for the marker. Rows lacking the component are skipped.
        UserListItemController controller = t.GetComponent<UserListItemController>();
        if (controller != null)
        {
            UserScore userProgression = (SWTDEventManager.instance.managerController as EventManagerChallengeController).friendsScores[pos];
            StartCoroutine(controller.SetData(userProgression.userId, userProgression.rankPosition, userProgression.score, true));
        }
    }

    private void ConfigureTopLeaderboardInstance(Transform t, int pos)
    {
        EventUserListItemController controller = t.GetComponent<EventUserListItemController>();
        if (controller != null)
        {
            // With promotionIndex 5 and 10 scores: pos 4 shows topScores[4], pos 5 shows the
            // marker and pos 10 shows topScores[9].
            if (pos < promotionIndex || promotionIndex == 0)
            {
                UserScore userProgression = (SWTDEventManager.instance.managerController as EventManagerChallengeController).topScores[pos];
                StartCoroutine(controller.SetData(userProgression.userId, userProgression.rankPosition, userProgression.score, true));
            }
            else if (pos == promotionIndex)
            {
                controller.SetPromotionItem();
            }
            else
            {
                UserScore userProgression = (SWTDEventManager.instance.managerController as EventManagerChallengeController).topScores[pos - 1];
                StartCoroutine(controller.SetData(userProgression.userId, userProgression.rankPosition, userProgression.score, true));
            }
        }
    }

    public void ShowFriendLeaderboard()
    {
        // Each Show method hides both tabs, then activates one container and turns its switch on.
        TurnOffLeaderboards();
        friendsLeaderboardContainer.SetActive(true);
        friendsLeaderboardButton.SetActive(true);
    }

    public void ShowTopLeaderboard()
    {
        TurnOffLeaderboards();
        topLeaderboardContainer.SetActive(true);
        topLeaderboardButton.SetActive(true);
    }

    private void TurnOffLeaderboards()
    {
        // noFriendsDataContainer is left as it is, so it stays active across tab switches once
        // shown.
        friendsLeaderboardContainer.SetActive(false);
        friendsLeaderboardButton.SetActive(false);
        topLeaderboardContainer.SetActive(false);
        topLeaderboardButton.SetActive(false);
    }
}
