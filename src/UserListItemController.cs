using System;
using System.Collections;
using BridaFen.Common.Singleton;
using LeaderBoards;
using UnityEngine;

/// <summary>
/// One row of a leaderboard: the player's position, name, picture and score, with the background
/// that marks the player's own row. The name and picture come from the users already known to
/// UserAvatarsManager. Rows are reused by the lists, so each SetData starts over.
/// </summary>
public class UserListItemController : MonoBehaviour
{
	[Serializable]
	public class UserRankData
	{
		public GameObject root;
		public UILabel positionLabel;
		public UILabel nameLabel;
		public UILabel scoreLabel;
		public UITexture userPicture;
		public GameObject normalBackground;
		public GameObject playerBackground;
	}

	public UserRankData userRankData;

	private Texture defaultPicture;

	void Awake()
	{
		if (userRankData != null && userRankData.userPicture != null)
		{
			// The prefab's own texture stands in while no picture is known.
			defaultPicture = userRankData.userPicture.mainTexture;
		}
	}

	/// <summary>
	/// Fills the row. With showPicture the user's picture is shown, downloaded first when the user has
	/// a Facebook id and no picture yet; otherwise the row keeps the default picture. heroesIds, when
	/// given, are the heroes the user played with.
	/// </summary>
	public IEnumerator SetData(string userId, int rankPosition, int score, bool showPicture, string[] heroesIds = null)
	{
		SetBackground(userId, rankPosition);

		if (userRankData.positionLabel != null)
		{
			userRankData.positionLabel.text = rankPosition.ToString();
		}
		if (userRankData.scoreLabel != null)
		{
			userRankData.scoreLabel.text = score.ToString();
		}

		FriendDataSmall user = UserAvatarsManager.GetUserAvatar(userId, null);
		if (userRankData.nameLabel != null)
		{
			userRankData.nameLabel.text = DisplayName(userId, user);
		}

		if (heroesIds != null)
		{
			SetHeroes(heroesIds);
		}

		if (userRankData.userPicture == null)
		{
			yield break;
		}

		userRankData.userPicture.mainTexture = defaultPicture;
		if (!showPicture || user == null)
		{
			yield break;
		}

		if (user.picture == null && !string.IsNullOrEmpty(user.fbId))
		{
			yield return StartCoroutine(Singleton<UserAvatarsManager>.instance.DownloadUserPicture(userId, user.fbId, UserAvatarsManager.PictureSize.BIG, UserAvatarsManager.PictureType.small));
		}

		Texture picture = UserAvatarsManager.GetUserPicture(userId, user.fbId);
		userRankData.userPicture.mainTexture = picture != null ? picture : defaultPicture;
	}

	/// <summary>
	/// The player's own row gets its own background.
	/// </summary>
	protected virtual void SetBackground(string userId, int rankPosition)
	{
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		bool isPlayer = profile != null && profile.basicUserData != null && profile.basicUserData._id.ToString() == userId;

		if (userRankData.normalBackground != null)
		{
			userRankData.normalBackground.SetActive(!isPlayer);
		}
		if (userRankData.playerBackground != null)
		{
			userRankData.playerBackground.SetActive(isPlayer);
		}
	}

	/// <summary>
	/// Rows that show heroes override this; a plain row shows none.
	/// </summary>
	protected virtual void SetHeroes(string[] heroesIds)
	{
	}

	/// <summary>
	/// Only the part of a name before its first '#' is shown. The player's own row shows the player's
	/// name; an unknown user shows nothing.
	/// </summary>
	static string DisplayName(string userId, FriendDataSmall user)
	{
		string name = user != null ? user.name : null;
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		if (string.IsNullOrEmpty(name) && profile != null && profile.basicUserData != null && profile.basicUserData._id.ToString() == userId)
		{
			name = profile.basicUserData.name;
		}

		if (string.IsNullOrEmpty(name))
		{
			return string.Empty;
		}
		return name.Split('#')[0];
	}
}
