/*
 * Fills the xp bar with the player's saved rank once the game is online, using the player-rank
 * formulas for level conversions.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class PlayerRankBarController : XpBarController 
{

    /// <summary>
    /// Runs as a coroutine so the profile is read only after WaitForOnline completes.
    /// </summary>
    private IEnumerator Start()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        var profile = UserProfileManager.instance.userProfile;

        // Use the saved current xp and not the distributable.
        int currentXp = profile.basicUserData.playerRankPoints;
        int level = profile.playerRank;

        int maxLevel = ClientDataModel.current.generalConfigDM.maxPlayerRank;
        // At or above the configured maximum rank the bar is drawn full, and SetNewLevel is
        // skipped. The label shows that rank's delta xp as both current and total, e.g. a delta of
        // 500 reads as 500 of 500.
        if (level >= maxLevel)
        {
            int maxXp = GetDeltaXpFromLevel(maxLevel);
            xpLabel.SetLocalizationParameters(new object[]{maxXp, maxXp});
            levelLabel.text = maxLevel.ToString();
            xpBar.fillAmount = 1f;
            yield break;
        }

        SetNewLevel(currentXp, 0, false, 3);

    }

    public override int GetXpFromLevel(int level)
    {
        return UserProgressionUtils.PlayerRankToXp(level);
    }
    
    public override int GetLevelFromXp(int xp)
    {
		return UserProgressionUtils.PlayerXpToRank(xp);
    }

    public override int GetDeltaXpFromLevel(int level)
    {
        return UserProgressionUtils.PlayerRankDelta(level);
    }

    public override int GetMaxLevel()
    {
        return UserProgressionUtils.MaxRankLevel();
    }
}
