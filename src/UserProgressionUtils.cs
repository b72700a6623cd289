/*
 * Converts between levels and cumulative XP for heroes and player rank using tables in
 * ClientDataModel, and builds the text listing what a rank-up unlocks. Level-to-XP lookups use
 * dictionaries keyed by the level as a string, while XP-to-level uses a binary search over sorted
 * lists.
 */
using BridaFen.Common.Singleton;
using System.Linq;
using System;
using System.Text;

public static class UserProgressionUtils  {
	public static int HeroLevelToXp(int level) {
		return ClientDataModel.current.championsXPRequirementsDM[level.ToString()].cumulativeXP;
	}

	public static int HeroXpToLevel(int localXp) {
		// BinarySearch returns the index of an exact match, or the complement of the index of the
		// first larger element. With thresholds [100, 250, 500], XP 250 matches index 1 and gives
		// level 2, 300 gives ~2 and so level 2, and 50 gives level 0. The list must be sorted
		// ascending.
		int i = ClientDataModel.current.championsXPRequirementsList.BinarySearch(localXp);
		return (i < 0) ? ~i : i + 1;
	}

	public static int HeroXpDelta(int level) {
		return ClientDataModel.current.championsXPRequirementsDM[level.ToString()].deltaXP;
	}
	
	public static int PlayerRankToXp(int level) {
		ClientDataModel clientDataModel = ClientDataModel.current;
		PlayerRankRequirementDM prDM = clientDataModel.playerRankRequirementsDM.TryGetValue(level.ToString());
		// A level missing from the table falls back to the cumulative XP of the max player rank.
		if(prDM == null) {
			return clientDataModel.playerRankRequirementsDM[clientDataModel.generalConfigDM.maxPlayerRank.ToString()].cumulativePlayerRankXP;
		}
		return prDM.cumulativePlayerRankXP;
	}
	
	public static int PlayerXpToRank(int localXp) {
		int rank = ClientDataModel.current.playerRankRequirementsList.BinarySearch(localXp);
		return (rank < 0) ? ~rank : rank + 1;
	}
	
	public static int PlayerRankDelta(int level) {
		return ClientDataModel.current.playerRankRequirementsDM[level.ToString()].delta;
	}

	public static int MaxRankLevel() {
		return ClientDataModel.current.playerRankRequirementsList.Count;
	}

	public static int MaxMissionEnergy(int playerRank) {
		return ClientDataModel.current.playerRankRequirementsDM[playerRank.ToString()].maxEnergyCap;
	}

	/// <summary>
	/// Both ranks are clamped to the max rank, and null is returned when they end up equal. A
	/// feature line is added when its required rank falls in (from, to]. The multiple-raid line
	/// appears only if the single-raid line did not.
	/// </summary>
	public static string GetPlayerRankLevelUnlockString(int from, int to) {
		from = Math.Min(from, ClientDataModel.current.generalConfigDM.maxPlayerRank);
		to = Math.Min(to, ClientDataModel.current.generalConfigDM.maxPlayerRank);

		if (from == to) return null;

		StringBuilder toReturn = new StringBuilder();

		int diff = MaxMissionEnergy(to) - MaxMissionEnergy(from);
		if (diff > 0) {
			toReturn.AppendLine(string.Format(AppLocalization.instance.Get("EnergyCapIncrease_Title"), diff));
		}

		var dm = ClientDataModel.current;
		if (from < dm.missionsControlVarsDM.requiredPlayerRankForRaid &&
		           dm.missionsControlVarsDM.requiredPlayerRankForRaid <= to) {
			toReturn.AppendLine(AppLocalization.instance.Get("LevelUp_RequiredPRForRaid"));
		}
		else if (from < dm.missionsControlVarsDM.requiredPlayerRankForMultipleRaid &&
			 dm.missionsControlVarsDM.requiredPlayerRankForMultipleRaid <= to) {
			toReturn.AppendLine(AppLocalization.instance.Get("LevelUp_RequiredPRForMultipleRaid"));
		}

		if (from < dm.generalConfigDM.taskUnlockPlayerRank &&
		    dm.generalConfigDM.taskUnlockPlayerRank <= to) {
			toReturn.AppendLine(AppLocalization.instance.Get("task_unlockPlayerRankMsg"));
			toReturn.AppendLine(AppLocalization.instance.Get("luck_unlockPlayerRankMsg"));
		}

		return toReturn.ToString();
	}

}
