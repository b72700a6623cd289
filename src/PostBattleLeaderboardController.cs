/*
 * Shows the friends leaderboard for the mission just played and, when the player's rank improved,
 * animates their row climbing from the old position to the new one. Start waits for the online
 * state, then ConfigureFriendsLeaderboard builds two sorted lists: the real ranking, and a copy
 * with the player's entry moved back to the old rank. The table shows the copy while isAnimating
 * is true. ShowAnimationCoroutine slides a duplicate of the player's row over the table and shifts
 * the rows it passes, then ends in StopAnimation, which reloads the table from the real list.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class PostBattleLeaderboardController : SceneController
{
	[SerializeField]
	public PreBattleFirstController.LeaderboardData leaderboardProperties;
	public float animationTime = 0.4f;
	public GameObject overlay;
	public GameObject rankUpParticles;

	// Facebook returns a 403 if you don't use your application's
	// Whitelisted Test Developers, and thus won't generate test data. The best way
	// to see this component in action is to enable this and use Unity's test data.
	public bool useFakeData;

	/// <summary>
	/// Starts true so rows built before the animation ends read the adjusted list; StopAnimation
	/// sets it false and nothing sets it back.
	/// </summary>
	private bool isAnimating = true;
	private PostBattleController.Model model;

	/// <summary>
	/// Real ranking for the mission, shown once the animation is over.
	/// </summary>
	private MissionLeaderboard friendsLeaderboard;
	/// <summary>
	/// Same scores with the player's entry moved back toward oldRankPosition; this is the order
	/// rows show while animating.
	/// </summary>
	private MissionLeaderboard fakeLeaderboard;

	private AnimatedScrollableList friendsTable;
	private UICamera friendsTableCamera;
	/// <summary>
	/// Copy of the player's row that is tweened over the table; StopAnimation destroys it.
	/// </summary>
	private Transform duplicateItem;
	/// <summary>
	/// Player's entry found in fakeLeaderboard; it stays null when the player is not in the list,
	/// and then the animation is skipped.
	/// </summary>
	private UserScore newPlayerScore;

	IEnumerator Start()
	{
		friendsTable = leaderboardProperties.friendsLeaderboardTable as AnimatedScrollableList;
		friendsTableCamera = friendsTable.GetComponent<UICamera>();
		rankUpParticles.SetActive(false);

		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		model = SceneTransitionManager.CurrentSceneDM as PostBattleController.Model;
		// With no scene model, falls back to the first world and mission so the lookups below
		// still have ids.
		if (model == null)
		{
			model = new PostBattleResultsController.Model
					{
						worldToReturn = ClientDataModel.current.worldsDM["C01W01"],
						lastMission = ClientDataModel.current.missionsDM["C01W01M01"],
					};
		}

		yield return StartCoroutine(ConfigureFriendsLeaderboard());
		// Started by name so OnStopAnimation can stop it with StopCoroutine(string).
		StartCoroutine("ShowAnimationCoroutine");
	}

	private IEnumerator ConfigureFriendsLeaderboard()
	{
		// First, we'll stall until facebook has our friends leaderboards.
		if (LeaderBoards.FriendsMissions.isLoadingFacebookWorldRanking)
		{
			leaderboardProperties.loadingFbDataContainer.SetActive(true);
		}

		// Polls once per frame until the Facebook load flag clears; the loading container is shown
		// only when this wait is needed.
		while (LeaderBoards.FriendsMissions.isLoadingFacebookWorldRanking)
		{
			yield return null;
		}

		leaderboardProperties.loadingFbDataContainer.SetActive(false);

		var tmpFriendsLeaderboard = LeaderBoards.FriendsMissions.GetMissionLeaderBoard(model.worldToReturn.id, model.lastMission.id);

		List<UserScore> tmpFriendsScores, fakeFriendsScores;
		// Three cases: real scores, five generated rows when useFakeData is set, or two empty
		// lists with the no-friends container shown.
		if (tmpFriendsLeaderboard != null && tmpFriendsLeaderboard.scores != null && tmpFriendsLeaderboard.scores.Length > 0)
		{
			tmpFriendsScores = new List<UserScore>(tmpFriendsLeaderboard.scores);
			fakeFriendsScores = new List<UserScore>(tmpFriendsLeaderboard.scores);
		}
		else if (useFakeData)
		{
			tmpFriendsScores = new List<UserScore>();
			for (var i = 0; i < 5; i++)
				tmpFriendsScores.Add(new UserScore
				                     {
										 name = "User " + i,
										 score = 5 - i,
				});

			fakeFriendsScores = new List<UserScore>(tmpFriendsScores);
			// Gives generated row 1 the player's id so the search below finds the player, and sets
			// oldRankPosition to 4 for the animation to start from.
			fakeFriendsScores[1].userId = Singleton<UserProfileManager>.instance.userProfile.basicUserData._id.ToString();
			model.oldRankPosition = 4;
		}
		else
		{
			tmpFriendsScores = new List<UserScore>();
			fakeFriendsScores = new List<UserScore>();
			leaderboardProperties.noFriendsDataContainer.SetActive(true);
		}

		fakeLeaderboard = new MissionLeaderboard { missionId = model.lastMission.id };
		fakeLeaderboard.scores = fakeFriendsScores.ToArray();
		fakeLeaderboard.SortAscending();

		friendsLeaderboard = new MissionLeaderboard { missionId = model.lastMission.id };
		friendsLeaderboard.scores = tmpFriendsScores.ToArray();
		friendsLeaderboard.SortAscending();

		// Finds the player's entry and bubbles it toward the end, swapping with each following
		// entry whose rankPosition is at most oldRankPosition. Example: player at index 1,
		// oldRankPosition 4, following rankPositions 3, 4, 5: two swaps put the player at index 3,
		// and the entry ranked 5 stops the walk.
		for (var i = 0; i < fakeLeaderboard.scores.Length; i++)
		{
			var playerScore = fakeLeaderboard.scores[i];
			if (playerScore.userId != Singleton<UserProfileManager>.instance.userProfile.basicUserData._id.ToString())
				continue;

			newPlayerScore = playerScore;
			for (var j = i + 1; j < fakeLeaderboard.scores.Length; j++)
			{
				if (fakeLeaderboard.scores[j].rankPosition > model.oldRankPosition)
					break;

				var aux = fakeLeaderboard.scores[j-1];
				fakeLeaderboard.scores[j-1] = fakeLeaderboard.scores[j];
				fakeLeaderboard.scores[j] = aux;
			}
			break;
		}

		// The table calls this delegate for every row it builds, so it has to be set before
		// ReloadData.
		this.leaderboardProperties.friendsLeaderboardTable.SetConfigureInstanceDelegate(ConfigureFriendLeaderboardInstance);
		this.leaderboardProperties.friendsLeaderboardTable.ReloadData(fakeLeaderboard.scores.Length);
		this.leaderboardProperties.friendsLeaderboardTable.GotoTop();
	}

	private void ConfigureFriendLeaderboardInstance(Transform t, int pos)
	{
		t.gameObject.SetActive(true);

		var controller = t.GetComponent<UserListItemController>();
		if (controller != null)
		{
			// pos indexes whichever list isAnimating selects; in all three cases above, both lists
			// hold the same number of entries.
			var score = isAnimating ? fakeLeaderboard.scores[pos] : friendsLeaderboard.scores[pos];
			controller.SetData(score);

			var isPlayer = newPlayerScore != null && score.userId == newPlayerScore.userId;
			// After the animation the particles follow the player's row; a recycled row that still
			// holds them but now shows someone else gets them hidden.
			if (!isAnimating && (isPlayer || rankUpParticles.transform.parent == t))
				ShowRankUpParticles(t, isPlayer);
		}
	}

	private IEnumerator ShowAnimationCoroutine()
	{
		// No animation when the player is absent or the old rank number is not larger than the new
		// one, since then there is no climb.
		if (newPlayerScore == null || model.oldRankPosition <= newPlayerScore.rankPosition)
		{
			StopAnimation();
			yield break;
		}

		// Turns off the table's UICamera so the table takes no input while rows move.
		friendsTableCamera.enabled = false;

		Transform movingItem = null;
		var ready = false;
		// Rows are fetched at rank minus one; the callback may arrive on a later frame, hence the
		// ready flag polled below.
		friendsTable.GoGetListItem(model.oldRankPosition - 1, true, t =>
		{
			movingItem = t;
			ready = true;
		});

		while (!ready)
			yield return null;

		if (movingItem == null)
		{
			StopAnimation();
			yield break;
		}
		// Hides the real row and animates a copy parented to the table, showing the player's new
		// score.
		duplicateItem = Instantiate(movingItem) as Transform;
		duplicateItem.parent = friendsTable.transform;
		duplicateItem.position = movingItem.position;
		duplicateItem.localScale = movingItem.localScale;
		movingItem.gameObject.SetActive(false);

		var item = duplicateItem.GetComponent<UserListItemController>();
		if (item != null)
			item.SetData(newPlayerScore);

		var widgets = duplicateItem.GetComponentsInChildren<UIWidget>();
		// Raising every widget depth by 50 draws the copy above the rows it passes over.
		foreach (var w in widgets)
			w.depth += 50;

		ShowRankUpParticles(duplicateItem, true);

		yield return new WaitForSeconds(0.5f);
		// Slides the copy 50 units right, out of line, before it rises.
		yield return StartCoroutine(HOTween
									.To(duplicateItem, animationTime, "localPosition", duplicateItem.localPosition + 50f * Vector3.right)
									.WaitForCompletion()
		);

		Transform goalItem = null;
		ready = false;
		friendsTable.GoGetListItem(newPlayerScore.rankPosition - 1, true, t =>
		{
			goalItem = t;
			ready = true;
		});

		while (!ready)
			yield return null;

		if (goalItem == null)
		{
			StopAnimation();
			yield break;
		}

		foreach (var t in friendsTable.GetListItemInstances())
		{
			// Rows above the goal row stay put; the others move down one listItemSize. While the
			// original row is hidden, only rows at or above its old slot move, filling the gap. If
			// it is active again, every row from the goal down moves.
			if (t.position.y > goalItem.position.y)
				continue;

			if (movingItem.gameObject.activeInHierarchy || t.position.y >= movingItem.position.y)
				HOTween.To(t, animationTime, "localPosition", t.localPosition + friendsTable.listItemSize * Vector3.down);
		}

		// World-space gap between the copy and the goal row; a zero gap skips the vertical tween.
		var diff = goalItem.position.y - duplicateItem.position.y;
		if (diff != 0f)
			yield return StartCoroutine(HOTween.To(duplicateItem, animationTime, "position", duplicateItem.position + diff * Vector3.up).WaitForCompletion());

		// Slides the copy 50 units back left into line at the goal row.
		yield return StartCoroutine(HOTween
		                            .To(duplicateItem, animationTime, "localPosition", duplicateItem.localPosition + 50f * Vector3.left)
		                            .WaitForCompletion()
		);

		StopAnimation();
	}

	private void ShowRankUpParticles(Transform parent, bool active)
	{
		rankUpParticles.transform.parent = parent;
		rankUpParticles.transform.localPosition = Vector3.zero;
		rankUpParticles.transform.localScale = Vector3.one;
		rankUpParticles.SetActive(active);
	}

	public override void OnBackButton()
	{
		// First press skips the animation; the next press leaves the scene.
		if (isAnimating)
			OnStopAnimation();
		else
			OnNextButton();
	}

	private void StopAnimation()
	{
		// Guard makes repeat calls harmless; isAnimating is cleared before ReloadData so rows
		// rebind to friendsLeaderboard and the player's row gets the particles.
		if (!isAnimating)
			return;

		isAnimating = false;

		friendsTable.ReloadData(friendsLeaderboard.scores.Length);
		if (duplicateItem != null)
			Destroy(duplicateItem.gameObject);

		overlay.SetActive(false);

		friendsTableCamera.enabled = true;
	}

	public void OnStopAnimation()
	{
		// StopCoroutine(string) stops only coroutines started with this name string.
		StopCoroutine("ShowAnimationCoroutine");
		StopAnimation();
	}

	public void OnNextButton()
	{
		// A recently unlocked planet takes priority over returning to the stage list.
		if (Singleton<UserProfileManager>.instance.IsPlanetRecentlyUnlocked())
		{
			SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene, new SceneModel());
		}
		else
		{
			SceneTransitionManager.PopToScene(SceneRegistry.StageSelectionScene, new StageSelectionController.Model
											  {
												  worldDM = model.worldToReturn,
												  fromMinigame = true,
											  });
		}
	}
}
