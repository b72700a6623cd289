/*
 * Caches per-user profile data (id, Facebook id, name, picture texture) in a static dictionary
 * keyed by user id, and downloads Facebook profile pictures into it. DownloadUserPicture builds a
 * picture URL with size and type parameters and passes it to DownloadUserAvatar.
 * DownloadUserAvatar skips users who already have a picture, checks the URL, and rejects downloads
 * whose PNG bytes match a reference texture made by loading a non-image page. SetUserInfo writes
 * only non-empty values, so ids, name and picture can arrive in separate calls.
 */
using BridaFen.Common.Singleton;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace LeaderBoards
{
	public class UserAvatarsManager : Singleton<UserAvatarsManager>
	{
		/// <summary>
		/// Format string that takes the Facebook id as its only argument.
		/// </summary>
		private const string pictureUrlFormat = "http://graph.facebook.com/{0}/picture";
        /// <summary>
        /// Values are pixel sizes, and DownloadUserPicture uses the same value for both width and
        /// height.
        /// </summary>
        public enum PictureSize
        {
			VERY_SMALL = 16,
            SMALL = 32,
            MEDIUM = 64,
            BIG = 128,
            EXTRA_BIG = 256
        }
        public enum PictureType
        {
            square,
            small,
            normal,
            large
        }
		
								
		/// <summary>
		/// Downloaded user profile pictures
		/// </summary>;
#region Downloaded pictures
		
		static Texture _bogusTexture = null;
		static byte[] _bogusTextureArray = null;
		/// <summary>
		/// Loads a web page as a texture. Because the page is not an image, the result is the
		/// texture the loader produces for data it cannot decode, and its PNG bytes become the
		/// reference used by IsBogus.
		/// </summary>
		static IEnumerator DownloadBogusTexture()
		{
			Debug.Log("obtaining an example bogus texture by trying to load an HTML page as a texture");
			_bogusTexture = new Texture();
			WWW www = new WWW("http://www.google.cl");
			yield return www;
			_bogusTexture = www.texture;
			_bogusTextureArray = (_bogusTexture as Texture2D).EncodeToPNG();
		}
		/// <summary>
		/// A missing texture counts as bogus; otherwise the texture's PNG bytes are compared with
		/// the reference. _bogusTextureArray has to be set first, and DownloadUserAvatar makes sure
		/// of that.
		/// </summary>
		static bool IsBogus( Texture text)
		{
			if (!text)
			{
				return true;
			}
			byte[] data = (text as Texture2D).EncodeToPNG();
			
			return Equivalent(data,_bogusTextureArray);
		}
		
		/// <summary>
		/// Byte-by-byte equality check that fails at once on different lengths. Both arrays must be
		/// non-null.
		/// </summary>
		public static bool Equivalent(byte[] bytes1, byte[] bytes2)
		{
			if (bytes1.Length != bytes2.Length)
			{
				return false;
			}
			
			for (int i = 0; i < bytes1.Length; i++)
			{
				if (!bytes1[i].Equals(bytes2[i]))
				{
					return false;
				}
			}
			
			return true;
		}

		static  Dictionary< string,FriendDataSmall> userPictures = new Dictionary<string, FriendDataSmall> ();
		

		public static Texture GetUserPicture (string userId, string fbId)
		{
            FriendDataSmall userData = GetUserAvatar(userId, fbId);
            if (userData != null) return userData.picture;
            return null;
		}


#endregion
		/// <summary>
		/// Instance coroutine, since it calls StartCoroutine. Example: MEDIUM with square gives
		/// width=64, height=64 and type=square, appended after a literal "?g".
		/// </summary>
		public IEnumerator DownloadUserPicture (string userId, string facebookId, PictureSize size, PictureType type)
		{
			int width  = (int)size;
			int height = (int)size;

			string url = string.Format (pictureUrlFormat, facebookId);
			

			string query = "&width=" + width.ToString ();
			query += "&height=" + height.ToString ();
			query += "&type=" + type.ToString ();
				
			if (query != string.Empty) {
				url = url + "?g" + query;
			}
			
			yield return StartCoroutine (DownloadUserAvatar (userId, facebookId, url));
			
		}

		/// <summary>
		/// Static coroutine that stores a picture only when the download decodes to something other
		/// than the reference texture.
		/// </summary>
		public static IEnumerator DownloadUserAvatar (string userId, string fbId, string pictureUrl)
		{
			if (string.IsNullOrEmpty (pictureUrl)) {
				Log.Warning("Unable to download picture from empty url: {0}. UserId: {1}, FbId: {2}", pictureUrl, userId, fbId);
				yield break;
			}
            if (string.IsNullOrEmpty(userId))
            {
                Log.Warning("Unable to set picture for empty id. userId: {0}, fbId: {1}", userId, fbId);

                yield break;
            }
            if (userPictures == null)
            {
                userPictures = new Dictionary<string, FriendDataSmall>();
            }

			// A user who already has a picture is not downloaded again.
			if (userPictures.ContainsKey(userId) && userPictures[userId].picture != null)
				yield break;

			Uri targetUri;

			if (!Uri.TryCreate (pictureUrl, UriKind.Absolute, out targetUri)) {
				Log.Warning("Unable to download picture. Url is not well formed. UserId: {0}, FbId: {1}, uri: {2}", userId, fbId, pictureUrl);
				yield break;
			}
			
			// The reference texture is fetched once, on the shared WorkQueue runner, before the
			// first comparison.
			if (_bogusTextureArray == null) {
				yield return WorkQueue.instance.StartCoroutine(DownloadBogusTexture());
			}

			WWW data = new WWW (pictureUrl);
			yield return data;
			
			if (data != null) {
					
				// The readable texture is used only for the bogus check and is destroyed straight
				// after. The stored picture is a separate non-readable texture.
				Texture2D readable = data.texture;
				bool usable = readable != null && !IsBogus(readable);
				if (readable != null) UnityEngine.Object.Destroy(readable);
				Texture picture = usable ? data.textureNonReadable : null;
				data.Dispose();
				if (picture != null) { 
                    SetUserInfo(userId, fbId, null, picture);
				} 
			}			
		}
		
		/// <summary>
		/// Looks up by userId and falls back to fbId only when userId is empty. Entries are stored
		/// under userId, so the fallback only finds an entry whose key equals that fbId.
		/// </summary>
		public static FriendDataSmall GetUserAvatar (string userId, string fbId = null)
		{
           string key = userId;
            if (string.IsNullOrEmpty(key))
            {
				key = fbId;
            }
			
			if (string.IsNullOrEmpty (key)) {
                Log.Warning("Unable to lookup for user avatar from empty id. userId: {0}, fbId: {1}", userId, fbId);
				return null;
			}
            
			return userPictures.TryGetValue (key);
		}

        /// <summary>
        /// Creates the entry the first time a userId is seen. Null or empty arguments leave
        /// existing fields untouched, so callers can update one field at a time.
        /// </summary>
        public static void SetUserInfo(string userId, string fbId, string name, Texture pictureData) {
            if (!userPictures.ContainsKey(userId)){userPictures[userId] = new FriendDataSmall(){ userId  = userId};}
            if (!string.IsNullOrEmpty(fbId))
                  userPictures[userId].fbId = fbId;
            if (!string.IsNullOrEmpty(name))
                    userPictures[userId].name = name;
            if (pictureData != null)
                    userPictures[userId].picture = pictureData;
        }
        /// <summary>
        /// Clears the selected fields of an existing entry and ignores unknown ids. The entry
        /// itself stays in the cache.
        /// </summary>
        public static void UnSetUserInfo(string userId, bool fbId, bool name, bool pictureData)
        {
            FriendDataSmall user = userPictures.TryGetValue(userId);
            if (user == null) return;
            if (fbId) user.fbId = string.Empty;
            if (name) user.name = string.Empty;
            if (pictureData) user.picture = null;
        }
	}
}
