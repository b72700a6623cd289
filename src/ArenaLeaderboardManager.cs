/*
 * Drives an arena event's leaderboard panel, which has friends, top and optional top-100 tabs,
 * each made of a container and an EventLeaderboardSwitch. Start shows the friends tab first and
 * waits until the game is online. It then refreshes the current event's user data and
 * leaderboards, and fills the tables only when an event exists and has not ended. Each Configure
 * method binds a row delegate to its ScrollableList and reloads the list with a row count; the
 * delegates read score arrays from the arena manager controller by row position. The top table may
 * get one extra promotion marker row, whose place is kept in promotionIndex and shared between
 * ConfigureTopLeaderboard and its row delegate.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections;

public class ArenaLeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// The Show methods toggle containers and switches in pairs. top100RankingContainer may be left
    /// unassigned; ConfigureTop100Ranking and TurnOffLeaderboards both skip that tab when it is
    /// null.
    /// </summary>
    public GameObject                   friendsLeaderboardContainer;
    public GameObject                   noFriendsDataContainer;
    public GameObject                   topLeaderboardContainer;
    public GameObject                   top100RankingContainer;
    public EventLeaderboardSwitch       friendsLeaderboardButton;
    public EventLeaderboardSwitch       topLeaderboardButton;
    public EventLeaderboardSwitch       top100RankingButton;
    public ScrollableList               friendsLeaderboardTable;
    public ScrollableList               topLeaderboardTable;
    public ScrollableList               top100RankingTable;

    /// <summary>
    /// Row position of the promotion marker in the top table. The value 0 means no marker, because
    /// the row delegate then maps every row straight to a score. It is assigned only when the day's
    /// promotion fraction is positive.
    /// </summary>
    private int                         promotionIndex;
    private EventManagerArenaController managerController
    {
        // Read from the singleton on every access. Because of the 'as' cast, the value is null
        // whenever the current manager controller is not an EventManagerArenaController.
        get { return SWTDEventManager.instance.managerController as EventManagerArenaController; }
    }

    private IEnumerator Start()
    {
        // Runs before any wait, so the panel has a visible tab while the connection is pending.
        // ConfigureFriendsLeaderboard may switch to the top tab later.
        ShowFriendLeaderboard();

        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        if (SWTDEventManager.instance.currentEvent != null)
        {
            // The two refreshes are awaited one after the other, so the event state checked below
            // is read only after both have finished.
            yield return StartCoroutine(SWTDEventManager.instance.RefreshCurrentEventUserDataCoroutine());
            yield return StartCoroutine(SWTDEventManager.instance.TryRefreshLeaderboardsCoroutine());
        }

        // With no event, or with an ended one, none of the tables is configured and the friends
        // tab stays shown.
        if (SWTDEventManager.instance.currentEvent == null ||
            SWTDEventManager.instance.currentEvent != null && SWTDEventManager.instance.currentEvent.state == SWTDEventState.ENDED)
        {
            yield break;
        }

        // The three tables are set up independently. An empty top or top-100 array leaves that
        // table unloaded, while the friends table is always reloaded.
        ConfigureFriendsLeaderboard();
        ConfigureTopLeaderboard();
        ConfigureTop100Ranking();
    }

    private void ConfigureFriendsLeaderboard()
    {
        ArenaUserScore[] friendsScores = managerController.friendsScores;

        // With no friend scores, the top tab is shown instead and the no-friends notice is turned
        // on. The friends table is still reloaded, with zero rows.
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
        // Here friendsScores holds the top scores. An empty array leaves the top table
        // unconfigured and promotionIndex untouched.
        ArenaUserScore[] friendsScores = managerController.topScores;

        if (friendsScores.Length == 0)
            return;

        float promotionTime = 0.0f;
        EventDayDM dayDM = SWTDEventManager.instance.currentEventDay;
        ArenaEventBasicData eventUserData = UserProfileManager.instance.userProfile.arenaEventUserData;
        BracketPromotionDM bracketPromotionDM;
        // The fraction comes from the promotion entry for the user's current bracket, indexed by
        // day, so dayIndex 1 reads days[0]. promotionTime stays 0 when any of these is missing: a
        // current day, arena user data, an entry for the bracket, or an array slot for that day.
        if (dayDM != null && 
            eventUserData != null &&
            ClientDataModel.current.bracketPromotionsDM.TryGetValue((Bracket)eventUserData.currentBracket, out bracketPromotionDM) &&
            dayDM.dayIndex - 1 < bracketPromotionDM.days.Length)
        {
            promotionTime = bracketPromotionDM.days[dayDM.dayIndex - 1];
        }

        if (promotionTime > 0)
        {
            // The fraction of the top list is turned into a row index. For example, 0.5 with 10
            // scores gives 5, so the marker sits after the first five entries.
            promotionIndex = (promotionTime * friendsScores.Length).CeilToInt();
        }

        topLeaderboardTable.SetConfigureInstanceDelegate(ConfigureTopLeaderboardInstance);
        // One extra row is reserved for the marker; the row delegate shifts every later row back
        // by one. With promotionIndex 5 and 10 scores, the table has 11 rows.
        topLeaderboardTable.ReloadData(promotionIndex > 0 ? friendsScores.Length + 1 : friendsScores.Length);
        topLeaderboardTable.GotoTop();
    }

    private void ConfigureTop100Ranking()
    {
        if (top100RankingContainer == null)
            return;

        ArenaUserScore[] friendsScores = managerController.top100Scores;

        if (friendsScores.Length == 0)
            return;

        top100RankingTable.SetConfigureInstanceDelegate(ConfigureTop100RankingInstance);
        top100RankingTable.ReloadData(friendsScores.Length);
        top100RankingTable.GotoTop();
    }

    private void ConfigureFriendLeaderboardInstance(Transform t, int pos)
    {
        // ScrollableList calls this for each row it fills, and pos indexes friendsScores directly.
        // Rows without an EventFriendLeaderboardItem are left unchanged. SetData runs as a
        // coroutine owned by this manager, not by the row.
        EventFriendLeaderboardItem controller = t.GetComponent<EventFriendLeaderboardItem>();
        if (controller != null)
        {
            ArenaUserScore userProgression = managerController.friendsScores[pos];
            StartCoroutine(controller.SetData(userProgression.userId,
                                              userProgression.rankPosition,
                                              userProgression.score,
                                              true,
                                              userProgression.heroesId));
        }
    }

    private void ConfigureTopLeaderboardInstance(Transform t, int pos)
    {
        EventFriendLeaderboardItem controller = t.GetComponent<EventFriendLeaderboardItem>();
        if (controller != null)
        {
            // Rows before the marker, or every row when promotionIndex is 0, map to
            // topScores[pos]. The marker row shows the promotion item, and later rows map to
            // topScores[pos - 1]. Traced with promotionIndex 5 and 10 scores: pos 4 shows
            // topScores[4], pos 5 shows the marker and pos 10 shows topScores[9].
            if (pos < promotionIndex || promotionIndex == 0)
            {
                ArenaUserScore userProgression = managerController.topScores[pos];
                StartCoroutine(controller.SetData(userProgression.userId,
                                                  userProgression.rankPosition,
                                                  userProgression.score,
                                                  false,
                                                  userProgression.heroesId));
            }
            else if (pos == promotionIndex)
            {
                controller.SetPromotionItem();
            }
            else
            {
                ArenaUserScore userProgression = managerController.topScores[pos - 1];
                StartCoroutine(controller.SetData(userProgression.userId,
                                                  userProgression.rankPosition,
                                                  userProgression.score,
                                                  false,
                                                  userProgression.heroesId));
            }
        }
    }

    private void ConfigureTop100RankingInstance(Transform t, int pos)
    {
        EventFriendLeaderboardItem controller = t.GetComponent<EventFriendLeaderboardItem>();
        if (controller != null)
        {
            // Same as the friends rows but reading top100Scores. Like friend rows, these pass true
            // as the fourth SetData argument, whereas top rows pass false.
            ArenaUserScore userProgression = managerController.top100Scores[pos];
            StartCoroutine(controller.SetData(userProgression.userId,
                                              userProgression.rankPosition,
                                              userProgression.score,
                                              true,
                                              userProgression.heroesId));
        }
    }

    public void ShowFriendLeaderboard()
    {
        // Each Show method first hides every tab, then activates one container and sets its switch
        // to the on sprite.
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

    public void ShowTop100Ranking()
    {
        TurnOffLeaderboards();
        top100RankingContainer.SetActive(true);
        top100RankingButton.SetActive(true);
    }

    private void TurnOffLeaderboards()
    {
        // noFriendsDataContainer is not touched here, so once ConfigureFriendsLeaderboard turns it
        // on, it stays active across tab switches.
        friendsLeaderboardContainer.SetActive(false);
        friendsLeaderboardButton.SetActive(false);
        // The top-100 switch is only reset together with its container, so both may be left
        // unassigned as a pair.
        if (top100RankingContainer != null)
        {
            top100RankingContainer.SetActive(false);
            top100RankingButton.SetActive(false);
        }

        topLeaderboardContainer.SetActive(false);
        topLeaderboardButton.SetActive(false);
    }
}
