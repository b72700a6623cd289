/*
 * Shows avatars of friends playing a world. Configure fills one slot per picture record, up to the
 * number of slots, and hides the leftover slots; with no records it hides the whole object. Each
 * filled slot loads its picture in its own coroutine, downloading it first when the avatar record
 * has no picture yet.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PlanetSelectionFriendsController : MonoBehaviour 
{
    public UITexture[] playingFriends;

    public void Configure(string worldId)
    {
        FriendPicture[] picturesData = LeaderBoards.FriendsMissions.GetPlayingFriendsByWorldId(worldId);
        bool hasPicturesData = picturesData != null && picturesData.Length > 0;
        gameObject.SetActive(hasPicturesData);
        if (!hasPicturesData) return;

        // i lives outside the loop so the while below starts at the first unused slot. With 5
        // slots and 3 pictures, slots 0-2 are shown and 3-4 are hidden.
        int i = 0;
        for (; i < playingFriends.Length && i < picturesData.Length; i++)
        {
            // Visibility is switched on each texture's parent object, not on the texture itself.
            playingFriends[i].transform.parent.gameObject.SetActive(true);            
            StartCoroutine(UpdateAvatar(i, picturesData[i]));
        }

        // Disables the rest
        while (i < playingFriends.Length)
        {
            playingFriends[i++].transform.parent.gameObject.SetActive(false);
        }
    }

    IEnumerator UpdateAvatar(int index, FriendPicture pictureData)
    {
        // Get Avatar
        FriendDataSmall userAvatarInfo =
            LeaderBoards.UserAvatarsManager.GetUserAvatar(pictureData.userId, System.String.Empty);

        // Without an avatar record the slot keeps its texture. A cached picture is used at once;
        // otherwise the picture is downloaded, and the texture is set only if a picture is found
        // afterwards.
        if (userAvatarInfo != null)
        {
            if (userAvatarInfo.picture == null)
            {
                // Start downloading and wait to the end
                yield return StartCoroutine(Singleton<LeaderBoards.UserAvatarsManager>.instance.DownloadUserPicture(
					pictureData.userId, userAvatarInfo.fbId, LeaderBoards.UserAvatarsManager.PictureSize.BIG, LeaderBoards.UserAvatarsManager.PictureType.normal));

                // Set new avatar
                Texture userAvatar = LeaderBoards.UserAvatarsManager.GetUserPicture(pictureData.userId, null);
                if (userAvatar != null)
                {
                    playingFriends[index].mainTexture = userAvatar;
                }
            }
            else
            {
                playingFriends[index].mainTexture = userAvatarInfo.picture;
            }
        }
    }
}
