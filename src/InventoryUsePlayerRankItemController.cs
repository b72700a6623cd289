/*
 * Runs the player rank XP item dialog. The player picks how many items to use while a preview
 * shows the rank and XP bar they would reach, capped at the max rank's XP. After the popup applies
 * the items on the server, it calls ShowAnimation, which fills the bar rank by rank from the
 * starting values. FinishAnimation runs at the end of the fill or when the player skips it; it
 * snaps to the final state, waits animationFinishDelay and then calls the animation callback.
 * Starting XP and rank are captured in Configure and used by every later step, so Configure must
 * run before the items are used.
 */
using BridaFen.Common.Singleton;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InventoryUsePlayerRankItemController : MonoBehaviour
{
    public UIButton decreaseButton;
    public UIButton increaseButton;
    public UIButton useButton;
    public UIButton cancelButton;
    public UILabel useAmountLabel;
    public UILabel xpLabel;
    public UILabel titleLabel;
    public UILabel useSubTitleLabel;
    public UILabel levelLabel;
    public UISprite xpBarSprite;    
    public AudioClip xpBarSfx;
    /// <summary>
    /// Pause between showing the final state and calling the finish callback.
    /// </summary>
    public float animationFinishDelay;
    public HeroUpgradeEffect levelUpEffect;

    /// <summary>
    /// Seconds to fill the bar across one whole rank; a partial rank takes a matching share of this
    /// time.
    /// </summary>
    public float xpBarFillTime = 1f;
    Action<int> onUseItemCallback;
    Action animationFinishCallback;

    int itemUseAmount;
    int startingXp;
    int startingRank;
    int maxLevelXp;
    InventoryItem inventoryItem;
    RankXPItemDM xpDM;
    AudioManager.RepeatingSfx currentSfx;
    /// <summary>
    /// Set once FinishAnimation has run, so a second call from the back button or from the end of
    /// the fill does nothing.
    /// </summary>
    bool animationSkipped;
    /// <summary>
    /// Records whether the fill loop already played the level-up effect, so FinishAnimation does
    /// not play it again.
    /// </summary>
    bool levelUpShown;
    
    public bool isAnimating { get; private set; }

    /// <summary>
    /// Read live from the item, unlike the sell dialog, which captures the amount once.
    /// </summary>
    int itemAmount { get { return inventoryItem.amount; } }

    public void Configure(InventoryItem invItem, Action<int> callback, Action animCb)
    {
        var profile = Singleton<UserProfileManager>.instance.userProfile;
        // Stops animation coroutines left from an earlier use before the state is reset.
        StopAllCoroutines();

        onUseItemCallback = callback;
        animationFinishCallback = animCb;

        inventoryItem = invItem;
        // Taken before the server call changes the profile, because the animation starts from
        // these values.
        startingXp = profile.basicUserData.playerRankPoints;
        startingRank = profile.playerRank;

        maxLevelXp = UserProgressionUtils.PlayerRankToXp(UserProgressionUtils.MaxRankLevel());
        isAnimating = false;
        animationSkipped = false;
        levelUpShown = false;

        // Without the XP value per item nothing can be previewed, so the dialog reports cancel
        // (-1), which makes the popup hide it.
        if (!ClientDataModel.current.rankXPItemsDM.TryGetValue(invItem.id, out xpDM))
        {
            Log.Error("invItem.id {0} doesnt exists in rankXPItemsDM table", invItem.id);
            onUseItemCallback(-1);
            return;
        }

        titleLabel.SetLocalizationParameters(inventoryItem.name);
        useSubTitleLabel.SetLocalizationParameters(inventoryItem.name);

        itemUseAmount = 1;
        RefreshUseAmount();
    }

    void RefreshUseAmount()
    {
        decreaseButton.isEnabled = itemUseAmount > 1;
        increaseButton.isEnabled = itemUseAmount < itemAmount;
        useButton.isEnabled = itemUseAmount > 0;
        useAmountLabel.text = itemUseAmount.ToString();
        // Preview XP: 900 plus 3 items at 50 each gives 1050, capped at maxLevelXp and then
        // converted to the rank it falls in.
        var modifiedXp = Mathf.Min(maxLevelXp, startingXp + itemUseAmount * xpDM.xpAmount);
        var tempRank = UserProgressionUtils.PlayerXpToRank(modifiedXp);
        RefreshRank(tempRank, modifiedXp);
    }

    void RefreshRank(int tempRank, int currentXp)
    {
        levelLabel.SetLocalizationParameters(tempRank);
        var maxRank = UserProgressionUtils.MaxRankLevel();

        // At max rank the bar is full and the label shows the last rank's span as both values.
        // Increase is also disabled, so no further items can be added.
        if (tempRank >= maxRank)
        {
            xpBarSprite.fillAmount = 1;
            var maxDelta = UserProgressionUtils.PlayerRankDelta(maxRank);
            xpLabel.SetLocalizationParameters(maxDelta, maxDelta);
            levelLabel.SetLocalizationParameters(maxRank);
            increaseButton.isEnabled = false;
        }
        else
        {
            var currentRankMinXp = UserProgressionUtils.PlayerRankToXp(tempRank);
            var nextRankMinXp = UserProgressionUtils.PlayerRankToXp(tempRank + 1);
            // Progress within the rank: a rank starting at 1000 with the next at 1500 and XP at
            // 1200 gives 200 of 500.
            var currentDelta = currentXp - currentRankMinXp;
            var nextDelta = nextRankMinXp - currentRankMinXp;
            RefreshXp(currentDelta, nextDelta);
        }
    }

    void RefreshXp(int currentDelta, int nextDelta)
    {
        // Float division, so 200 of 500 gives a fill of 0.4.
        xpBarSprite.fillAmount = (1f * currentDelta)/(1f * nextDelta);        
        xpLabel.SetLocalizationParameters(currentDelta, nextDelta);
    }

    public void ShowAnimation()
    {
        if (isAnimating)
        {
            return;
        }

        // The buttons stay disabled for the rest of the animation; the popup closes the dialog
        // afterwards.
        isAnimating = true;
        decreaseButton.isEnabled = false;
        increaseButton.isEnabled = false;
        useButton.isEnabled = false;
        cancelButton.isEnabled = false;

        // Resets the display to the state before use, since the preview was left showing the goal.
        RefreshRank(startingRank, startingXp);
        currentSfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(xpBarSfx);
        StartCoroutine(ShowAnimationCoroutine());
    }

    IEnumerator ShowAnimationCoroutine()
    {
        int currentXp = startingXp;
        int currentRank = startingRank;
        // The same capped goal as the preview.
        var goalXp = Mathf.Min(maxLevelXp, startingXp + itemUseAmount * xpDM.xpAmount);
        var maxRank = UserProgressionUtils.MaxRankLevel();

        while (currentXp < goalXp)
        {           
            var currentRankMinXp = UserProgressionUtils.PlayerRankToXp(currentRank);            
            var nextRankMinXp = UserProgressionUtils.PlayerRankToXp(currentRank + 1);           
            var currentDelta = currentXp - currentRankMinXp;
            var nextDelta = nextRankMinXp - currentRankMinXp;
            // The time scales with the part of the rank left to fill: with xpBarFillTime 1,
            // starting at 200 of 500, this segment takes 0.6 seconds.
            var time = xpBarFillTime * (nextDelta - currentDelta)/nextDelta;
            var t = 0f;          
            while (t < time && currentXp < goalXp)
            {
                // Interpolates toward the top of the rank. The loop ends once the interpolated XP
                // reaches the goal, and FinishAnimation then sets the exact final values.
                var tempDelta = (int)Mathf.Lerp(currentDelta, nextDelta, t/time);
                RefreshXp(tempDelta, nextDelta);
                currentXp = tempDelta + currentRankMinXp;
                yield return null;
                t += Time.deltaTime;                
            }

            // The goal lies beyond this rank, so XP moves to the start of the next rank, the
            // level-up effect plays and the bar is redrawn at the new rank.
            if (currentXp < goalXp)
            {
                if (currentRank < maxRank)
                {                    
                    currentXp = nextRankMinXp;                    
                    currentRank++;
                }                
                
                levelUpEffect.ShowEffect(HeroUpgradeEffect.EffectType.HeroLvUp);
                levelUpShown = true;
                RefreshRank(currentRank, currentXp);
            }
        }

        FinishAnimation();
    }
    
    /// <summary>
    /// Reached from the end of the fill, or from the popup's back button to skip it. It stops the
    /// fill and its repeating sound, then shows the final rank and XP directly.
    /// </summary>
    public void FinishAnimation()
    {
        if (animationSkipped)
        {
            return;
        }

        animationSkipped = true;
        StopAllCoroutines();
        currentSfx.Stop();

        
        var goalXp = Mathf.Min(maxLevelXp, startingXp + itemUseAmount * xpDM.xpAmount);
        var goalRank = UserProgressionUtils.PlayerXpToRank(goalXp);
        RefreshRank(goalRank, goalXp);

        // A skipped animation that crossed a rank still shows one level-up effect.
        if(!levelUpShown && goalRank > startingRank)
        {
            levelUpEffect.ShowEffect(HeroUpgradeEffect.EffectType.HeroLvUp);            
        }
                
        StartCoroutine(FinishAnimationCoroutine());
    }

    IEnumerator FinishAnimationCoroutine()
    {
        yield return new WaitForSeconds(animationFinishDelay);
        // isAnimating stays true through the delay, so the popup's back button keeps calling
        // FinishAnimation, which returns at once.
        isAnimating = false;
        if (animationFinishCallback != null)
        {
            animationFinishCallback();
        }
    }

    public void OnCancelButton()
    {
        // -1 is the cancel signal the popup checks for.
        onUseItemCallback(-1);
    }

    public void OnUseButton()
    {
        onUseItemCallback(itemUseAmount);
    }

    public void OnAddButton()
    {
        itemUseAmount++;
        // Clamped to the owned count; RefreshUseAmount may then disable increase sooner if the
        // preview reaches the max rank.
        itemUseAmount = Mathf.Min(itemAmount, itemUseAmount);
        RefreshUseAmount();
    }

    public void OnDecreaseButton()
    {
        itemUseAmount--;
        itemUseAmount = Mathf.Max(0, itemUseAmount);
        RefreshUseAmount();
    }
}
