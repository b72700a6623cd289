/*
 * Shows one rarity tier of a champion in one of four states. A missing tier shows coming soon; a
 * tier level at or below the champion's rarity is unlocked; one level above is next to unlock;
 * anything higher is locked. Unlocked tiers show completion percentage, a progress bar and a
 * notification marker, and clicking them opens the perk tree popup with the stored update
 * callback. Clicking a locked tier checks a dynamic tutorial step.
 */
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class RarityPerksItemController : MonoBehaviour
{
	public const string dynamicTutorialId = "DT_LockedRarity";

	public GameObject titleContainer;
    public GameObject lockedContainer;
    public GameObject lockedContainer2;
    public GameObject unlockedContainer;
    public GameObject comingSoonContainer;
    private ChampionRarityDM championRarityDM;
	private ChampionInstance championInstance;
    private System.Action onUpdatedPerks;

    public List<GameObject> titleRarityStars;
    public UILabel unlockedPercentage;
    public UISprite unlockedBar;
    public UILabel badgesNeededLabel;

    public GameObject perkNotification;

    public void Configure(ChampionRarityDM _championRarityDM, ChampionInstance _championInstance, System.Action _onUpdatedPerks)
    {
        championInstance = _championInstance;
        championRarityDM = _championRarityDM;
        onUpdatedPerks = _onUpdatedPerks;

        // Everything is hidden first, so exactly one state container ends up visible, plus the
        // title for real tiers.
        HideEverything();
        
        if (championRarityDM == null)
        {
            comingSoonContainer.SetActive(true);
            return;
        }

        titleContainer.SetActive(true);
        for (int i = 0; i < titleRarityStars.Count; i++)
        {
            titleRarityStars[i].SetActive(championRarityDM.rarityLevel >= i + 1);
        }

        // With champion rarity 2, tiers 1 and 2 are unlocked, tier 3 is next to unlock, and tier 4
        // and above are locked.
        if (championRarityDM.rarityLevel <= championInstance.rarityLevel)
        {
            ConfigureUnlocked();
        }
        else if (championInstance.rarityLevel + 1 == championRarityDM.rarityLevel)
        {
            ConfigureNextToUnlock();
        }
        else
        {
            ConfigureLocked();
        }
    }

    private void ConfigureNextToUnlock()
    {
        lockedContainer.SetActive(true);
        // Shows the champion's badge currency balance beside the tier's badgesCost.
        badgesNeededLabel.SetLocalizationParameters(new object[] { UserProfileManager.instance.userProfile.currencies.TryGetValue(championInstance.championDM.badge_currencyId), championRarityDM.badgesCost});

	}

    private void ConfigureLocked()
    {
        lockedContainer2.SetActive(true);

    }

    private void ConfigureUnlocked()
    {
		unlockedContainer.SetActive(true);
        float percentagePerkTreeProgress = championInstance.GetPerkTreeCompletitionProgress(championRarityDM);
        // Progress is a 0..1 fraction: 0.456 shows "46" via N0 rounding and fills the bar to
        // 0.456.
        unlockedPercentage.SetLocalizationParameters(new object[] { (percentagePerkTreeProgress * 100.0f).ToString("N0") });
        unlockedBar.fillAmount = percentagePerkTreeProgress;
        ChampionNotification c = UserProfileUtils.instance.championNotifications.TryGetValue(championInstance.championId);
        // Shown only when the champion has a notification entry listing this tier's id.
        perkNotification.SetActive(c != null && c.rarityNotifications.Contains(championRarityDM.id));
    }

	public void HideEverything()
	{
        titleContainer.SetActive(false);
        lockedContainer.SetActive(false);
        lockedContainer2.SetActive(false);
		unlockedContainer.SetActive(false);
		comingSoonContainer.SetActive(false);
	}

    public void OnUnlockedClick()
    {
        // The tutorial advances only at the Perk2 steps; the popup opens in every tutorial state.
        if(!TutorialState.IsDone)
		{
			if(TutorialState.currentStep == TutorialState.Step.Champion_Perk2 ||
			TutorialState.currentStep == TutorialState.Step.MigrationChampion_Perk2)
			{
				TutorialState.Advance();
			}
        }

        Log.Debug("RarityPerksItemController.OnUnlockedClick()");
		PopupManager.ShowPopup(new PerkTreePopUpController.Model(){ scene = SceneRegistry.PerkTreePopUpScene, championInstance = championInstance, championRarityDM = championRarityDM, onUpdatedPerksCb = onUpdatedPerks});
	}

    public void OnLockedClick()
    {
		DynamicTutorialsState.instance.CheckStepById (dynamicTutorialId, championInstance.championDM.forceSide);
    }
}
