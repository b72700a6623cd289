/*
 * Renders one row of the task reward list. The row owns a reward icon created in Awake, and each
 * Configure call shows the reward's icon, its amount and the container for its kind (fixed, extra
 * or box). ConfigureLuck fills the luck texts separately, and a click passes the stored reward to
 * onClickAction.
 */
using System;
using UnityEngine;

#region 0.- Using Common
using BridaFen.Common.Singleton;
#endregion

public class TaskDetailRewardListItemController : MonoBehaviour
{
    #region 1.- Variables
    public enum ItemType
    {
        FIXED,
        EXTRA,
        BOX,
    }

    public RewardIconHandler rewardIconPrefab;
    public Transform iconParent;
    public UILabel amountLabel;

    public GameObject fixedContainer;
    public GameObject extraContainer;
    public GameObject boxContainer;
    public GameObject particlesContainer;

    public UILabel luckLabel;
    public UILabel boxLuckLabel;
    public UILabel boxAmountLabel;

    public Action<RewardItem> onClickAction;

    RewardIconHandler rewardIcon;
    RewardItem reward;
    #endregion


    #region 2.- MonoBehaviours
    void Awake() {
        // The icon is created once per row and placed under iconParent on the row's layer; later
        // Configure calls reuse it.
        rewardIcon = GameObject.Instantiate(rewardIconPrefab) as RewardIconHandler;
        iconParent.MakeChild(rewardIcon.transform, gameObject.layer);
    }
    #endregion

    public void Configure(RewardItem _reward, ForceSide side, ItemType itemType)
    {
        // Stops an icon load started by an earlier Configure so it cannot overwrite the icon of
        // the new reward.
        StopAllCoroutines();

        reward = _reward;

        StartCoroutine(rewardIcon.SetIcon(reward.rewardType, reward.rewardId, 0));

        int amount = reward.rewardAmount;
        amountLabel.text = amount.ToString();

        fixedContainer.SetActive(itemType == ItemType.FIXED);
        extraContainer.SetActive(itemType == ItemType.EXTRA);
        boxContainer.SetActive(itemType == ItemType.BOX);

        // Particles show for every extra reward and for box rewards with a positive amount.
        particlesContainer.SetActive(itemType == TaskDetailRewardListItemController.ItemType.EXTRA ||
            (itemType == TaskDetailRewardListItemController.ItemType.BOX && amount > 0));


        // The box text switches its key on an amount of 0 (empty versus not empty) and receives
        // the amount as its parameter.
        boxAmountLabel.text = Singleton<AppLocalization>.instance.Get(amount == 0? "TaskDetail_EmptyBox" : "TaskDetail_NotEmptyBox");
        boxAmountLabel.SetLocalizationParameters(new object[] { amount });

        // To pass the Collider TaskRewardListItem to Forward Camera :)
        gameObject.SetForceSide(side);
    }

    public void ConfigureLuck(float luck) {
        // P2 gives a percentage with two decimals, so 0.125 becomes about 12.50 %, with symbol
        // placement set by the current culture. A luck of exactly 0 shows a localized text on
        // luckLabel, while the box label still gets the percentage.
        string luckString = luck.ToString("P2");
        luckLabel.text = (luck == 0)? Singleton<AppLocalization>.instance.Get("PreBattle_GachaReward"): luckString;
        boxLuckLabel.SetLocalizationParameters(new object[] { luckString });
    }

    #region 5.- Button
    /// <summary>
    /// Forwards the reward from the latest Configure call, and does nothing when no handler is set.
    /// </summary>
    void OnClick() {
        if(onClickAction != null)
            onClickAction(reward);
    }
    #endregion
 
}
