/*
 * Fills one leaderboard row from a score. It picks a background from whether the row is the local
 * user's and whether its rank is within topFirstPositions, then sets the name label and loads the
 * avatar picture in a coroutine. Configure stops earlier coroutines first, so a download started
 * for a previous score can't replace this row's picture.
 */
using System;
using System.Collections;
using BridaFen.Common.Singleton;
using LeaderBoards;
using UnityEngine;

public class PreBattleLeaderboardListItemController : MonoBehaviour
{
	public GameObject normalBackground;
	public GameObject userBackground;
	public GameObject firstPositionContainer;
	public int topFirstPositions = 5;

	public UILabel nameLabel;
	public UITexture userPicture;
	private Texture defaultPicture;

	void Awake()
	{
		// The texture set in the scene is kept as the fallback whenever no picture is found.
		defaultPicture = userPicture.mainTexture;
	}

	public void Configure(UserScoreSmall score)
	{
		StopAllCoroutines();

		var scoreUserId = score.userId;
		var scoreRankPosition = score.rankPosition;

		var localUserId = UserProfileManager.instance.userProfile.basicUserData._id.ToString();

		// Ranks at or below topFirstPositions show only the first-position container; with the
		// default 5, rank 3 hides both backgrounds whoever the user is.
		normalBackground.SetActive(scoreUserId != localUserId && scoreRankPosition > topFirstPositions);
		userBackground.SetActive(scoreUserId == localUserId && scoreRankPosition > topFirstPositions);
		firstPositionContainer.SetActive(scoreRankPosition <= topFirstPositions);

		// Avatar
		FriendDataSmall userAvatar = UserAvatarsManager.GetUserAvatar(scoreUserId);
		string name = string.Empty;
		// The default is shown at once and stays if there is no avatar or the download finds
		// nothing.
		userPicture.mainTexture = defaultPicture;
		if (userAvatar != null)
		{
			StartCoroutine(DownloadUserPicture(userAvatar));
			if (!string.IsNullOrEmpty(userAvatar.name))
			{
				// Only the text before the first '#' is shown, so "abc#12" gives "abc".
				string[] fbUser = userAvatar.name.Split('#');
				name = fbUser.Length > 0 ? fbUser[0] : string.Empty;
			}
		}

		nameLabel.SetLocalizationParameters(scoreRankPosition, name, score.score);
	}

	private IEnumerator DownloadUserPicture(FriendDataSmall userAvatar)
	{
		if (userAvatar == null)
		{
			yield break;
		}

		// A download runs only when no picture is held yet and a fb id exists; the picture is then
		// read back, with the default used if it is null.
		if (userAvatar.picture == null && !string.IsNullOrEmpty(userAvatar.fbId))
		{
			yield return StartCoroutine(UserAvatarsManager.instance.DownloadUserPicture(userAvatar.userId, userAvatar.fbId, UserAvatarsManager.PictureSize.BIG, UserAvatarsManager.PictureType.small));
		}

		Texture userPicture = UserAvatarsManager.GetUserPicture(userAvatar.userId, userAvatar.fbId);

		this.userPicture.mainTexture = userPicture == null ? defaultPicture : userPicture;

		yield break;
	}
}
