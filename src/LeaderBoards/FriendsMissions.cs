/*
 * Keeps an in-memory cache of per-world leaderboards keyed by world id, each holding per-mission
 * friend and top-user score lists, and raises worldLeaderboardUpdated when a world's data changes.
 * GetNewWorldRanking fetches a world from the session service and stores it through
 * SetWorldLeaderBoard, which also pushes each listed user's id, Facebook id and name into
 * UserAvatarsManager. AddUserToLeaderBoard and AddCurrentUserToFriendsWorldRanking merge local
 * scores into the cache, creating world and mission entries when absent and writing back through
 * SetMissionLeaderBoard. GetMissionProgressByWorld reshapes a world's friend lists against the
 * client data model's mission order for display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Linq;

namespace LeaderBoards
{
	public static class FriendsMissions
	{
		public delegate void WorldLeaderboardUpdated(string worldId);
	    /// <summary>
	    /// Raised with the world id after world or mission leaderboard data is stored; subscribers
	    /// can then read the new data through GetWorldLeaderBoard or GetMissionLeaderBoard.
	    /// </summary>
	    public static event WorldLeaderboardUpdated worldLeaderboardUpdated;
		/// <summary>
		/// Stores the player's playing friend's picture and facebook info by worldId
		/// </summary>
		public static WorldsFriends playingFriends;

		/// <summary>
		/// Gets a list of the player's playing friends by worldId
		/// </summary>
		/// <returns>The playing friends by world identifier.</returns>
		/// <param name='worldId'>
		/// The world unique identifier.
		/// </param>
		public static FriendPicture[] GetPlayingFriendsByWorldId (string worldId)
		{ 
			
			// A missing cache, a missing world, or a null or empty picture array all return null,
			// so callers never receive an empty array.
			if (FriendsMissions.playingFriends == null || FriendsMissions.playingFriends.worlds == null) {
				return null;
			}
			

			// The single-argument lookup is treated here as returning null for a world that is not
			// present.
			WorldFriends theWorldFriends = FriendsMissions.playingFriends.worlds.TryGetValue (worldId);
			
			if (theWorldFriends == null) {
				return null;
			}
		
			if (theWorldFriends.pictures == null || theWorldFriends.pictures.Length == 0) {
				return null;
			}
			
			return theWorldFriends.pictures;
		} 
		/// <summary>
		/// Public flag that is true from the start of GetNewWorldRanking until its response has
		/// been stored.
		/// </summary>
		public static bool isLoadingWorldRanking = false;
		/// <summary>
		/// Coroutine, so it has to be run by a MonoBehaviour. It sends the player's Facebook access
		/// token only when the profile is logged in with Facebook, and an empty token otherwise.
		/// </summary>
		public static IEnumerator GetNewWorldRanking (string worldId)
		{	
			isLoadingWorldRanking = true;
			bool requestReady = false;
			string accessToken = UserProfileManager.instance.userProfile.IsLoggedWithFacebook ? UserProfileManager.instance.userProfile.socialData.facebookAccessToken : string.Empty;
			// The callback stores the payload, which raises the event once, and then releases the
			// wait loop below.
			SessionManager.instance.GetWorldRankings (worldId, accessToken, x=>{SetWorldLeaderBoard(x.payload); requestReady = true;});
			
			// Yields one frame at a time until the callback has run.
			while (!requestReady) {
				yield return null;
			}
			
			isLoadingWorldRanking = false;

		    // The event therefore fires twice for one fetch: once inside SetWorldLeaderBoard and
		    // once here.
		    if (worldLeaderboardUpdated != null)
		    {
		        worldLeaderboardUpdated(worldId);
		    }
		}
		/// <summary>
		/// Cache of world leaderboards keyed by world id. SetWorldLeaderBoard replaces entries
		/// whole, and SetMissionLeaderBoard and AddUserToLeaderBoard patch them per mission.
		/// </summary>
		static Dictionary <string,WorldLeaderboards> worlds = new Dictionary <string, WorldLeaderboards> ();
		
		
		public static void SetWorldLeaderBoard (WorldLeaderboards leaderBoard)
		{
			// Overwrites any previous entry for the world, including missions that were merged in
			// locally.
			worlds[leaderBoard.worldId ]= leaderBoard;

			// Registers each user's ids and name with the avatar cache. No picture is passed, so a
			// picture already stored for that user is kept.
			for(int i=0, total= leaderBoard.usersData.Length; i < total; i++){
					UserAvatarsManager.SetUserInfo(leaderBoard.usersData[i].userId,leaderBoard.usersData[i].fbId,leaderBoard.usersData[i].name, null);
			}
	        if (worldLeaderboardUpdated != null)
	        {
	            worldLeaderboardUpdated(leaderBoard.worldId);
	        }
		}


	    /// <summary>
	    /// Upserts one mission list of the given type into the world's entry, matching on
	    /// missionId. For a new world only the list of the given type is created, and the other
	    /// list stays null. Appending a new mission returns before the event is raised, while
	    /// replacing an existing one falls through to it.
	    /// </summary>
	    public static void SetMissionLeaderBoard(string worldId, MissionLeaderboard leaderboard, LeaderboardType type)
        {
            if (!worlds.ContainsKey(worldId))
            {
                if (type == LeaderboardType.Friends)
                {
                    worlds.Add(worldId, new WorldLeaderboards() { worldId = worldId, friends = new[] { leaderboard } });
                }
                else if (type == LeaderboardType.TopUsers)
                {
                    worlds.Add(worldId, new WorldLeaderboards() { worldId = worldId, topUsers = new[] { leaderboard } });
                }

            }
            else
            {
                if (type == LeaderboardType.Friends)
                {
                    int missionIndex = GetMissionIndex(worlds[worldId].friends, leaderboard.missionId);
                    if (missionIndex == -1)
                    {
                        // Arrays have a fixed size, so an append goes through a List and a new
                        // array is written back.
                        var friends = worlds[worldId].friends.ToList();
                        friends.Add(leaderboard);
                        worlds[worldId].friends = friends.ToArray();
                        return;
                    }
                    else
                    {
                        worlds[worldId].friends[missionIndex] = leaderboard;
                    }

                }
                else if (type == LeaderboardType.TopUsers)
                {
                     int missionIndex = GetMissionIndex(worlds[worldId].topUsers, leaderboard.missionId);
                    if (missionIndex == -1)
                    {
                        var topUsers = worlds[worldId].topUsers.ToList();
                        topUsers.Add(leaderboard);
                        worlds[worldId].topUsers = topUsers.ToArray();
                        return;
                    }
                    else
                    {
                        worlds[worldId].topUsers[missionIndex] = leaderboard;
                    }

                }
            }
	        if (worldLeaderboardUpdated != null)
	        {
	            worldLeaderboardUpdated(worldId);
	        }
			
		}
		/// <summary>
		/// Linear search by missionId. Returns the first matching index, or -1 when the array is
		/// null, empty or has no match.
		/// </summary>
		private static int GetMissionIndex (MissionLeaderboard[] missions, string missionId)
		{
			if (missions == null || missions.Length == 0) {
				return -1;
			}
			int result = -1;
			for (int i =0, total = missions.Length; i<total ; i++) {
				if (missions [i].missionId == missionId) {
					result = i;
					break;

				}
			}
			return result;
		}

		/// <summary>
		/// Null when the world has not been cached.
		/// </summary>
		public static WorldLeaderboards GetWorldLeaderBoard (string worldId)
		{
			return worlds.TryGetValue (worldId);
		}

	 
		/// <summary>
		/// Merges the current player's own mission scores into the world's friends leaderboard.
		/// When nothing is cached yet, it first seeds one score-less friends list per data-model
		/// mission and stores them via SetWorldLeaderBoard.
		/// </summary>
		public static void AddCurrentUserToFriendsWorldRanking(string worldId)
		{
			var worldRanking = GetWorldLeaderBoard(worldId);
			if (worldRanking == null)
			{
				Log.Info ("There is no enough data to add user to world leaderboard: {0}", worldId);
				if (ClientDataModel.current.worldsDM.ContainsKey(worldId) && ClientDataModel.current.worldsDM[worldId].missions != null && ClientDataModel.current.worldsDM[worldId].missions.Count > 0)
				{
					 worldRanking = new WorldLeaderboards(){worldId = worldId};
					 // Example: a world with 3 missions in the data model gets three friends
					 // lists, with ids taken from missions[0] to missions[2] and no scores.
					 worldRanking.friends = new MissionLeaderboard[ClientDataModel.current.worldsDM[worldId].missions.Count];
					 for(int m =0, mTotal = worldRanking.friends.Length; m < mTotal; m++)
					 {
						 worldRanking.friends[m]= new MissionLeaderboard(){missionId = ClientDataModel.current.worldsDM[worldId].missions[m].id};
					 }
					 SetWorldLeaderBoard(worldRanking);
				}
				
			}
			// Still null when the world is in neither the cache nor the data model, so there is
			// nothing to merge.
			if(worldRanking == null || worldRanking.friends == null) return;
			for(int m =0, mTotal = worldRanking.friends.Length; m < mTotal; m++)
			{
				// Only missions the player has progress for are added, and AddUserToLeaderBoard
				// keeps the higher of the old and new scores.
				if(UserProfileManager.instance.userProfile.missions!=null && UserProfileManager.instance.userProfile.missions.ContainsKey(worldRanking.friends[m].missionId))
				{
					MissionProgress mission = UserProfileManager.instance.userProfile.missions[worldRanking.friends[m].missionId];
					var user  =UserProfileManager.instance.userProfile.basicUserData;
					AddUserToLeaderBoard(LeaderboardType.Friends,worldId,mission.id,user._id.ToString(),user.name, mission.score);
				}
			}


	        if (worldLeaderboardUpdated != null)
	        {
	            worldLeaderboardUpdated(worldId);
	        }
		}
        /// <summary>
        /// True only when the world is cached and has a list of the requested type for the mission.
        /// A type other than Friends or TopUsers skips both checks, so it returns true as soon as
        /// the world exists.
        /// </summary>
        public static bool ExistsLeaderboardData(string worldId, string missionId, LeaderboardType type)
        {
			if(worlds == null || worlds.Count == 0)
				return false;
            WorldLeaderboards worldData = worlds.TryGetValue(worldId);
            if (worldData == null)
                return false;
            if (type == LeaderboardType.Friends && GetMissionIndex(worldData.friends, missionId) == -1)
                return false;
            if (type == LeaderboardType.TopUsers && GetMissionIndex(worldData.topUsers, missionId) == -1)
                return false;
            
            return true;

        }
		/// <summary>
		/// Returns null for an unknown world, a null list of the requested type, no matching
		/// mission, or an unknown type.
		/// </summary>
		public static MissionLeaderboard GetMissionLeaderBoard (string worldId, string missionId,LeaderboardType type)
		{
			WorldLeaderboards worldRanking = GetWorldLeaderBoard (worldId);
			if (worldRanking == null) {
				return null;
			}            
            switch (type)
            {
                case LeaderboardType.Friends:
                    if (worldRanking.friends == null) return null;
                    return worldRanking.friends.FirstOrDefault(w => w.missionId == missionId);
                case LeaderboardType.TopUsers:
                    if (worldRanking.topUsers == null) return null;
                    return worldRanking.topUsers.FirstOrDefault(w => w.missionId == missionId); 
                default:
                    return null;
            }
			
		}
		/// <summary>
		/// Records a user's score in one mission list. If that list is missing, it creates the
		/// world and/or mission with this single score and returns without raising the event.
		/// Otherwise an existing entry keeps the higher score, and a new user is appended, except
		/// on TopUsers where a score below the current last place is refused.
		/// </summary>
		public static void AddUserToLeaderBoard (LeaderboardType type, string worldId, string missionId, string userId, string userName, int score)
		{	
            MissionLeaderboard missionRanking = GetMissionLeaderBoard(worldId, missionId, type);
            if (missionRanking == null)
            {
                Log.Warning ("There is no base leaderboard data to add new user {0} to leaderboard: world: {1}, missionId: {2}", userName, worldId, missionId);                
                WorldLeaderboards worldRanking = worlds.TryGetValue (worldId);
                if (worldRanking == null)
                {
                    worldRanking = new WorldLeaderboards() { worldId = worldId };
                    if (type == LeaderboardType.Friends)
                    {
                        worldRanking.friends = new[] { new MissionLeaderboard(missionId, new[] { new UserScoreSmall(userId, score) }) };
                    }
                    else if (type == LeaderboardType.TopUsers)
                    {
                        worldRanking.topUsers = new[] { new MissionLeaderboard(missionId, new[] { new UserScoreSmall(userId, score) }) };
                    }
                    // Stored directly rather than through SetWorldLeaderBoard, so there is no
                    // avatar registration and no event here.
                    worlds[worldId] = worldRanking;
                    Log.Debug("New World [{0}] and mission [{1}] added", worldId, missionId);
                }
                else
                {
                    MissionLeaderboard missionRanking2= new MissionLeaderboard(missionId,new[] { new UserScoreSmall(userId, score) });
                    List<MissionLeaderboard> newMissions = null;
                    if (type == LeaderboardType.Friends)
                    {
                        newMissions = worldRanking.friends != null ? worldRanking.friends.ToList() : new List<MissionLeaderboard>();
                        newMissions.Add(missionRanking2);
                        worldRanking.friends = newMissions.ToArray();
                    }
                    else if (type == LeaderboardType.TopUsers)
                    {
                        newMissions = worldRanking.topUsers != null ? worldRanking.topUsers.ToList() : new List<MissionLeaderboard>();
                        newMissions.Add(missionRanking2);
                        worldRanking.topUsers = newMissions.ToArray();
                    }
                    
                    Log.Debug("New Mission added to world {0}", worldId);

                }
                
                
                
                return;
            }
			

			int score_user_index = -1;
			if (missionRanking.scores != null) {
				// There is no break, so if the user appears more than once, the last occurrence is
				// the one updated.
				for(int i =0, total = missionRanking.scores.Length; i<total;i++){		
					if(missionRanking.scores[i].userId.Equals(userId)){
							score_user_index = i;
					}
				}
			}
			
			//User already on ranking
			if(score_user_index >= 0){
				// Example: a stored 120 against a new 90 stays 120; a new 150 replaces it.
				missionRanking.scores[score_user_index].score = Mathf.Max(missionRanking.scores[score_user_index].score,score);
							Log.Debug ("Setting user [{0}] with data: World: {1}, Mission: {2}, Score: {3}", userId, worldId, missionId, missionRanking.scores [score_user_index].score);
				
			}
			else {
				List<UserScoreSmall> friendScores  = missionRanking.scores != null ? missionRanking.scores.ToList() :  new List<UserScoreSmall>() ;
                // Sorted by rank position ascending, and the last element is taken as last place.
                // Example: with last place 500, an incoming 450 is refused, while 500 or more is
                // appended. The sorted order is also what gets written back.
                if(friendScores.Count > 0 && type == LeaderboardType.TopUsers)
                {
                    friendScores.Sort(new UserScoreSmall.SortByRankPositionAscending());
                    if (score < friendScores[friendScores.Count - 1].score)
                    {
                        Log.Warning("Can't add user to top leaderboard if it's own score is less than the last one. Score: {0}, lastOne: {1}", score, friendScores[friendScores.Count - 1].score); 
                        return;
                    }
                }
                friendScores.Add(new UserScoreSmall(userId, score));
                missionRanking.scores = friendScores.ToArray();
				Log.Debug ("Adding user [{0}] with data: World: {1}, Mission: {2}, Score: {3}", userId, worldId, missionId, score);
			}
			
            // Writes the list back by missionId, which replaces the existing slot and raises the
            // event.
            SetMissionLeaderBoard(worldId, missionRanking, type);
		}
		
		
	    /// <summary>
	    /// Builds a display list of friend mission scores aligned to the data model's mission order
	    /// for the world. Returns null if the world is missing from the cache or the model, or if
	    /// the model has no missions. The side argument is used only to choose the id for the extra
	    /// first slot.
	    /// </summary>
	    public static MissionLeaderboard [] GetMissionProgressByWorld(string worldId, ForceSide side){
			
			WorldLeaderboards worldLeaderBoardData = GetWorldLeaderBoard (worldId);
			if (worldLeaderBoardData == null) {
				Log.Warning("No data found for WorldId {0}", worldId);
				return null;
			}
			
			if(!ClientDataModel.current.worldsDM.ContainsKey(worldId))
			{
				Log.Warning("There is no base data to make mission progress by world ... World {0} not found in datamodel!",worldId);
				return null;
			}
			
			List<MissionDM> missionsDmData = ClientDataModel.current.worldsDM[worldId].missions;
			if (missionsDmData== null || missionsDmData.Count == 0)
			{
				Log.Warning("There is no base data to make mission progress by world. Missions array found in datamodel for world {0} is empty", worldId);
				return null;
			}
			
			List<MissionLeaderboard> missions_transform = new List<MissionLeaderboard>();
			List<MissionLeaderboard> missions_rearranged = new List<MissionLeaderboard>();
			
			//First, make all the missions_transform NON null for easy logic; those who are found, will be added the info
			for (int i= 0; i < missionsDmData.Count; i++) {
				// Missions that are absent from the friends data get a placeholder carrying only
				// the id, so the index lookups below never hit null.
				MissionLeaderboard missionResult = worldLeaderBoardData.friends.FirstOrDefault(w => w.missionId == missionsDmData[i].id);
				if (missionResult == null) {
                    missions_transform.Add(new MissionLeaderboard() { missionId = missionsDmData[i].id});
				} else {
                   
					missions_transform.Add(missionResult) ;
				}
				
				// missions_rearranged gets one blank entry per mission, and the backward pass
				// below fills them in.
				missions_rearranged.Add(new MissionLeaderboard());
				
			}
			
			
			// Walks backwards from the second-to-last slot, so the last slot keeps its blank
			// entry. Slot Count-2 is named "extra" and takes mission i's scores unchanged. Each
			// earlier slot i takes mission i+1's id and mission i's scores, minus users already
			// placed in slots filled earlier in this pass. Example with missions A,B,C,D: slot 2
			// gets C's scores, slot 1 is named C and gets B's scores minus slot 2's users, and
			// slot 0 is named B.
			for(int i = missions_rearranged.Count-2; i>= 0; i--){
				if(i == missions_rearranged.Count-2){
					missions_rearranged[i].missionId = "extra";
					missions_rearranged[i].scores = missions_transform[i].scores;	
				} else
				{
					missions_rearranged[i].missionId = missions_transform[i+1].missionId;
					UserScoreSmall[] originalScores = missions_transform[i].scores;
					// A slot whose source has no scores still takes the shifted id but keeps its
					// blank scores.
					if(originalScores == null || originalScores.Length == 0) continue;
					List<UserScoreSmall> list = new List<UserScoreSmall>(originalScores.Length);
					for(int j = 0; j< originalScores.Length; j++){
						if(!IsUserInAGivenMission(originalScores[j].userId,missions_rearranged)){
							list.Add(originalScores[j]);
						}
					}
					missions_rearranged[i].scores = list.ToArray();
				}
			}
			
			//Add mission 0 on the first position
			List<MissionLeaderboard> missionsZero = worldLeaderBoardData.friends.Where (w => w.missionId == "0").ToList ();
			if (missionsZero.Count > 0) {
				UserScoreSmall [] oldmissionScores = missionsZero.First().scores;
				string newfirstMissionId = ClientDataModel.current.missionsDM.Where (w => w.Value.forceSide == side && w.Value.worldDM!= null && w.Value.worldDM.id == worldId && w.Value.missionIndex == 1).Select (s => s.Value.id).First ();
				
				int missionReferenceIndex = -1;
				for(missionReferenceIndex = 0; missionReferenceIndex < missions_rearranged.Count; missionReferenceIndex++){
					if(missions_rearranged[missionReferenceIndex].missionId == newfirstMissionId){break;}
				}
				
				missions_rearranged.Insert(0, new MissionLeaderboard(newfirstMissionId, oldmissionScores.ToArray()));
			}
			
			return missions_rearranged.ToArray ();
		}
		
		/// <summary>
		/// True when userId appears in any list's scores. Lists whose scores are null are skipped.
		/// </summary>
		static bool IsUserInAGivenMission (string userId, IList<MissionLeaderboard> missions)
		{
			bool thisExist = false;
			for (int i =0, total = missions.Count; i<total; i++) {
				
				if (missions [i].scores == null) {
					continue;
				}
				
				for (int j =0, total2= missions[i].scores.Length; j<total2; j++) {
					if (userId == missions[i].scores [j].userId) {
						thisExist = true;
						break;
					}
				}
				if (thisExist) {
					break;
				}
			}
			return thisExist;
		}
	}
	
}
