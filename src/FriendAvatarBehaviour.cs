using System.Collections;
using UnityEngine;
using LeaderBoards;

/// <summary>
/// Shows a friend's name and, once downloaded, their avatar.
/// </summary>
public class FriendAvatarBehaviour : MonoBehaviour
{
	public UITexture friendPict;
	public UILabel friendNameLabel;
	public string friendName;
	
	void SetFriendName(string name)
	{
		friendName = name;

		// The name is stored even when there is no label to show it.
		if (friendNameLabel == null)
		{
			return;
		}

		friendNameLabel.text = friendName;
	}

	public IEnumerator SetFriendAvatar(string friendId, string friendName, string pictureUrl)
	{
		SetFriendName(friendName);

		if (friendPict == null)
		{
			yield break;
		}
        
        yield return StartCoroutine(UserAvatarsManager.DownloadUserAvatar(friendId, null, pictureUrl));

		Texture avatar = UserAvatarsManager.GetUserPicture(friendId, null);

		// On a failed download the existing texture is kept.
		if (avatar != null)
		{
			friendPict.mainTexture = avatar;
		}
	}
}
