/*
 * Shows a mission's top-users and friends leaderboards in two scrollable lists and keeps the tab
 * buttons in step with a slide panel. Configure stores the slider, world and mission and sets both
 * list cameras' depth. It fills both tables at once, then subscribes to world leaderboard updates
 * so later updates for the same world refill them, and OnDestroy unsubscribes. Each fill sorts a
 * temporary MissionLeaderboard copy, keeps at most tableMaxItems entries and gives the list a row
 * callback that indexes the trimmed array.
 */
using System;
using System.Linq;
using UnityEngine;

public class PreBattleLeaderboardController : MonoBehaviour
{
	private UserScoreSmall[] topScores;
	private UserScoreSmall[] friendScores;

	public int tableMaxItems = 50;

	public GameObject friendsButtonEnabled;
	public GameObject friendsButtonDisabled;
	public GameObject topButtonEnabled;
	public GameObject topButtonDisabled;

	public GameObject noFriendsContainer;
	public GameObject friendsLeaderboardContainer;
	public GameObject topLeaderboardContainer;
	public ScrollableList friendsTable;
	public ScrollableList topTable;

	public enum Tab
	{
		TOP, FRIENDS
	}

	public Tab currentTab { get; private set; }

	private AnimatedSlideWithOffset slider;
	private string worldId;
	private string missionId;

	void Awake()
	{
        friendsTable.camera.enabled = false;
        topTable.camera.enabled = false;
		// The empty-friends notice starts hidden, and ConfigureFriendsLeaderboard later sets it
		// from the score count.
		noFriendsContainer.SetActive(false);
	}

	public void Configure(AnimatedSlideWithOffset _slider, string _worldId, string _missionId, float depth)
	{
		this.slider = _slider;
        this.worldId = _worldId;
        this.missionId = _missionId;

		this.friendsTable.camera.depth = depth;
		this.topTable.camera.depth = depth;

		// The stored worldId always passes the world check, so both tables fill now, and the
		// subscription that follows catches later refreshes.
		HandleLeaderboardsUpdate(worldId);
		LeaderBoards.FriendsMissions.worldLeaderboardUpdated += HandleLeaderboardsUpdate;
	}

	void OnDestroy()
	{
		LeaderBoards.FriendsMissions.worldLeaderboardUpdated -= HandleLeaderboardsUpdate;
	}

	private void HandleLeaderboardsUpdate(string _worldId)
	{
		// Updates for other worlds leave the tables as they are.
		if (!worldId.Equals(_worldId))
		{
			return;
		}

		ConfigureTopLeaderboard();
		ConfigureFriendsLeaderboard();
	}

	private void ConfigureFriendsLeaderboard()
	{
		MissionLeaderboard leaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(worldId, missionId, LeaderBoards.LeaderboardType.Friends);
		// A missing board and null scores both become an empty array, so Length, Take and
		// ReloadData work; for example, no scores shows the notice and reloads 0 rows.
		if (leaderboard == null) {
			friendScores = new UserScoreSmall[0];
		} else {
			friendScores = leaderboard.scores;
			if (friendScores == null) friendScores = new UserScoreSmall[0];
		}
		// The notice depends on the count before trimming.
		noFriendsContainer.SetActive(friendScores.Length == 0);

		var tempLeaderboard = new MissionLeaderboard() { missionId = missionId, scores = friendScores };
		tempLeaderboard.SortAscending();
		// With 80 scores and tableMaxItems 50, the first 50 after sorting are kept; the row
		// callback indexes this array, so it must match the count passed to ReloadData.
		friendScores = tempLeaderboard.scores.Take(tableMaxItems).ToArray();

		friendsTable.SetConfigureInstanceDelegate(ConfigureFriendInstance);
		friendsTable.ReloadData(friendScores.Length);
		friendsTable.GotoTop();
	}

	private void ConfigureTopLeaderboard()
	{
		MissionLeaderboard leaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(worldId, missionId, LeaderBoards.LeaderboardType.TopUsers);
		if (leaderboard == null) {
			topScores = new UserScoreSmall[0];
		} else {
			topScores = leaderboard.scores;
			if (topScores == null) topScores = new UserScoreSmall[0];
		}

		var tempLeaderboard = new MissionLeaderboard() { missionId = missionId, scores = topScores };
		tempLeaderboard.SortAscending();
		topScores = tempLeaderboard.scores.Take(tableMaxItems).ToArray();

		topTable.SetConfigureInstanceDelegate(ConfigureTopInstance);
		topTable.ReloadData(topScores.Length);
		topTable.GotoTop();
	}

	/// <summary>
	/// The list calls this with a row index into friendScores; a row without the item component is
	/// left as it is.
	/// </summary>
	private void ConfigureFriendInstance(Transform t, int pos)
	{
		var boardItem = t.GetComponent<PreBattleLeaderboardListItemController>();
		if (boardItem != null)
		{
			boardItem.Configure(friendScores[pos]);
		}
	}

	private void ConfigureTopInstance(Transform t, int pos)
	{
		var boardItem = t.GetComponent<PreBattleLeaderboardListItemController>();
		if (boardItem != null)
		{
			boardItem.Configure(topScores[pos]);
		}
	}

	/// <summary>
	/// This only records the tab; Update reads it every frame to switch the buttons.
	/// </summary>
	public void ChangeTab(Tab tab)
	{
		currentTab = tab;
	}

	void Update()
	{
		if (slider == null) return;
		// While the slider is in its Start state, both disabled buttons show and neither enabled
		// one does; when visible on FRIENDS, the friends enabled button and the top disabled
		// button show.
		var hidden = slider.currentState == AnimatedSlideWithOffset.CurrentState.Start;

		friendsButtonEnabled.SetActive(!hidden && currentTab == Tab.FRIENDS);
		friendsButtonDisabled.SetActive(hidden || currentTab != Tab.FRIENDS);

		topButtonEnabled.SetActive(!hidden && currentTab == Tab.TOP);
		topButtonDisabled.SetActive(hidden || currentTab != Tab.TOP);
	}
}
