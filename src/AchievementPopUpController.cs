/*
 * Shows an achievement popup once initialization reaches the online-ready state. The model's
 * achievement sets the medal sprite and fills the reward slots, and planetary achievements also
 * trigger a completion report. After that the inherited timed display starts. Without a model, a
 * placeholder bronze achievement with two random rewards is built. In the editor, initialization
 * is also pushed online so the popup can open by itself.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class AchievementPopUpController : BaseAchievementPopUpController
{
    public UISprite medalSprite;

    public AchievementRewardController[] rewardContainers;
    private Model popupModel;

    protected override void Start()
    {
        base.Start();

        // Initialize reads ClientDataModel.current, so it is queued for the online-ready state
        // rather than called here.
        Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

        if (model == null && Application.isEditor)
        {
            // In the editor with no model, going online once boot is ready is what lets the queued
            // Initialize above fire.
            Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
        }
    }

    private void Initialize()
    {
        popupModel = model as Model;

        if (popupModel == null)
        {
            popupModel = new Model();
            popupModel.achievement = new AchievementDM(new PlayerRankAchievementDM("test", 2));
            popupModel.achievement.achievementRewardId = "AR0002";
            popupModel.achievement.rewards.rewardItems = new[]
            {
                RewardUtils.CreateRandomReward(),
                RewardUtils.CreateRandomReward()
            };
            popupModel.achievement.trophyType = TrophyType.BRONZE;
        }

        for (int i = 0; i < rewardContainers.Length; i++)
        {
            // Hides every slot first; only slots that get a reward below are shown again, so
            // unused slots stay hidden.
            rewardContainers[i].transform.parent.gameObject.SetActive(false);
        }

        medalSprite.spriteName = AchievementUtils.GetMedalSpriteName(popupModel.achievement.trophyType);

        if (popupModel.achievement.rewards == null || popupModel.achievement.rewards.rewardItems == null || popupModel.achievement.rewards.rewardItems.Length == 0)
        {
        }
        else
        {
            // Fills one rewardContainer per reward item; items beyond the number of containers
            // are not shown.
            for (int i = 0; i < popupModel.achievement.rewards.rewardItems.Length && i < rewardContainers.Length; i++)
            {
                RewardItem rewardItem = popupModel.achievement.rewards.rewardItems[i];
                rewardContainers[i].transform.parent.gameObject.SetActive(true);
                rewardContainers[i].Configure(rewardItem.rewardType, rewardItem.rewardId, rewardItem.rewardAmount);
            }
        }

        if (popupModel.achievement.achievementType == AchievementType.PLANETARY_ACHIEVEMENT)
        {
            // The lookup result is null-checked, so a planetary achievement missing from the stars
            // data is simply not reported.
            var achievementDM = ClientDataModel.current.planetaryStarsAchievementDM.TryGetValue(popupModel.achievement.id);
            if (achievementDM != null)
            {
                Reporting.PlanetaryAchCompleted(achievementDM);
            }
        }

        ShowContainer();
    }

    public class Model : PopupDataModel
    {
        public AchievementDM achievement;
    }
}
