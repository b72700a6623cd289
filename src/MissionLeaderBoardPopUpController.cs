/*
 * Shows a mission leaderboard popup whose view switches between a friends ranking and a top
 * ranking. Once the online-ready state is reached, Start reads the popup's data model, or builds
 * one from a sample session response when none of this type is present, and destroys the popup it
 * replaces. It then pads and sorts the friends scores, loads them into one scrollable list, and
 * starts a coroutine that requests the top ranking and fills the second list. Both lists fill
 * their rows through delegates that read the shared missionPopup model, and dismissing the popup
 * shows the replaced popup again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionLeaderBoardPopUpController : PopupController {
	public ScrollableList friendsLeaderboardTable;
	public ScrollableList topLeaderboardTable;
	public Transform leaderboardsContainer;
	public UILabel switchLeaderBoardLabel;

	protected string currentMissionId;
	protected Model missionPopup;
	private bool isFriendLeaderboard = true;

	protected override void Start() {
		// All setup happens inside this callback, so missionPopup is null until the online state
		// is reached, and the other methods that read it depend on this having run.
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, delegate {
			model = PopupManager.CurrentPopupDM;
			missionPopup = PopupManager.CurrentPopupDM as Model;
			// A missing popup model, or one of another type, falls back to the first mission of a
			// sample friends response from the session manager.
			if (missionPopup == null) {
				Log.Warning("No Data To Load ...");
				missionPopup = new Model();
				RankingWorldFbFriendsRankingResponse myFakeResponse = Singleton<SessionManager>.instance.GetFakeWorldFacebookFriendsRankingresponse();
				missionPopup.friendsLeaderboard = myFakeResponse.payload.missions[0];
				currentMissionId = myFakeResponse.payload.missions[0].missionId;
			}
			else {
				currentMissionId = missionPopup.currentMissionId;
			}

			// The replaced popup is destroyed while this one is open; OnDismissButton shows it
			// again from the same data.
			if(missionPopup.oldPopUpData != null) {
				PopupManager.DestroyPopup(missionPopup.oldPopUpData);
			}

			// The list camera renders one depth step above this popup's camera so its rows draw
			// over it.
			friendsLeaderboardTable.camera.depth = camera.depth + 1;
			// One blank UserScore is always appended as a padding row, so 4 real scores become 5
			// rows, and with no friends data the array holds just that blank entry. After this
			// block existsFriendsLeaderboard is therefore always true.
			if (missionPopup.existsFriendsLeaderboard) {
				var scoreList = missionPopup.friendsLeaderboard.scores.ToList();
				scoreList.Add(new UserScore());
				missionPopup.friendsLeaderboard.scores = scoreList.ToArray();
			} else {
				missionPopup.friendsLeaderboard = new MissionLeaderboard();
				missionPopup.friendsLeaderboard.missionId = currentMissionId;
				missionPopup.friendsLeaderboard.scores = new UserScore[1];
				missionPopup.friendsLeaderboard.scores[0] = new UserScore();
			}

			// This count includes the padding row.
			int powerCount = missionPopup.friendsLeaderboard.scores != null ? missionPopup.friendsLeaderboard.scores.Length : 0;

			missionPopup.friendsLeaderboard.SortAscending();

			friendsLeaderboardTable.SetConfigureInstanceDelegate(ConfigureFriendLeaderboardInstance);
			friendsLeaderboardTable.ReloadData(powerCount);
			friendsLeaderboardTable.GotoTop();

			StartCoroutine(ConfigureTopLeaderboard());

		});
	}

	private IEnumerator ConfigureTopLeaderboard() {
		int loadingPoUpId = LoadingPopupManager.ShowLoadingPopup(0f, LoadingParams.Small);
		bool requestReady = false;
		Singleton<SessionManager>.instance.GetMissionTopRanking(currentMissionId, delegate (RankingMissionTopRankingResponse response) {
			requestReady = true;
			missionPopup.topLeaderboard = response.payload;
		});
		while (!requestReady) {
			yield return null;
		}
		LoadingPopupManager.ClearLoadingPopup(loadingPoUpId);

		// With no top ranking scores the switch button's parent is hidden, so the view can never
		// leave the friends list, and the top list is left unconfigured.
		if(missionPopup.topLeaderboard == null || missionPopup.topLeaderboard.scores == null || missionPopup.topLeaderboard.scores.Length == 0) {
			switchLeaderBoardLabel.gameObject.transform.parent.gameObject.SetActive(false);
			yield break;
		}

		topLeaderboardTable.camera.depth = camera.depth + 1;

		// The null check here cannot fail because the check above already returned for null
		// scores.
		int powerCount = missionPopup.topLeaderboard.scores != null ? missionPopup.topLeaderboard.scores.Length : 0;

		missionPopup.topLeaderboard.SortAscending();

		topLeaderboardTable.SetConfigureInstanceDelegate(ConfigureTopLeaderboardInstance);
		topLeaderboardTable.ReloadData(powerCount);
		topLeaderboardTable.GotoTop();
	}


	public override void OnDismissButton() {
		base.OnDismissButton();
		PopupManager.DestroyPopup(missionPopup);
		if (missionPopup.oldPopUpData != null) {
			PopupManager.ShowPopup(missionPopup.oldPopUpData);
		}

	}

	/// <summary>
	/// The last index is never filled. With 5 entries, positions 0 to 3 get data and position 4
	/// stays as the blank padding row. The trailing true is the only difference from the top list's
	/// call.
	/// </summary>
	void ConfigureFriendLeaderboardInstance(Transform t, int pos) {
		UserListItemController listItemController = t.GetComponent<UserListItemController>();
		if (listItemController != null && pos < missionPopup.friendsLeaderboard.scores.Length-1) {
			UserScore data = missionPopup.friendsLeaderboard.scores[pos];
			StartCoroutine(listItemController.SetData(
				data.userId,
				data.name,
				data.rankPosition,
				data.rankPoints,
				data.score,
				data.pictureUrl,
				true));
		}
	}


	/// <summary>
	/// There is no padding in the top list, so every position maps directly to a score.
	/// </summary>
	void ConfigureTopLeaderboardInstance(Transform t, int pos) {
		UserListItemController listItemController = t.GetComponent<UserListItemController>();
		if (listItemController != null) {
			UserScore data = missionPopup.topLeaderboard.scores[pos];
			StartCoroutine(listItemController.SetData(
				data.userId,
				data.name,
				data.rankPosition,
				data.rankPoints,
				data.score,
				data.pictureUrl,
				false));
		}
	}


	/// <summary>
	/// isFriendLeaderboard starts true, so the first call shows the top list. A switch happens only
	/// when the target list has scores; otherwise neither the view nor the flag changes.
	/// </summary>
	public void SwitchLeaderboard() {
		if (!isFriendLeaderboard && missionPopup.existsFriendsLeaderboard) {
			ShowFriendsLeaderboard();
			isFriendLeaderboard = true;
		}  else if(isFriendLeaderboard && missionPopup.existsTopLeaderboard) {
			ShowTopLeaderboard();
			isFriendLeaderboard = false;
		}
	}

	/// <summary>
	/// The label names the other list, which is the target of the next switch. Visibility is
	/// toggled on each table's grandparent object, not on the table itself.
	/// </summary>
	private void ShowFriendsLeaderboard() {
		if (switchLeaderBoardLabel != null) {
			switchLeaderBoardLabel.text = Singleton<AppLocalization>.instance.Get("UI_TopRankingButton");
		}
		if (friendsLeaderboardTable != null) {
			topLeaderboardTable.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
			Log.Debug("Switching on friendsLeaderboard");
			friendsLeaderboardTable.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
		}
	}

	private void ShowTopLeaderboard() {
		if (switchLeaderBoardLabel != null) {
			switchLeaderBoardLabel.text = Singleton<AppLocalization>.instance.Get("UI_FriendsRankingButton");
		}
		if (topLeaderboardTable != null) {
			friendsLeaderboardTable.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
			Log.Debug("Switching on topLeaderboard");
			topLeaderboardTable.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The data handed to this popup through PopupManager. Both exists properties are true only for
	/// a non-null, non-empty scores array.
	/// </summary>
	public class Model : PopupDataModel {
		public string currentMissionId;
		public MissionLeaderboard friendsLeaderboard;
		public MissionLeaderboard topLeaderboard;
		public PopupDataModel oldPopUpData;

		public bool existsFriendsLeaderboard {
			get {
				return friendsLeaderboard != null && friendsLeaderboard.scores != null && friendsLeaderboard.scores.Length > 0;
			}
		}

		public bool existsTopLeaderboard {
			get {
				return topLeaderboard != null && topLeaderboard.scores != null && topLeaderboard.scores.Length > 0;
			}
		}
	}
}
