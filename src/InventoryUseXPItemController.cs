/*
 * Lets the player choose how many copies of one champion XP item to apply, previews the resulting
 * level, HP and attack, and then animates the XP bar toward that result. Configure takes a
 * snapshot of the champion's XP, level and level-cap XP, looks up the item's XP value and resets
 * the amount to one. The +/- handlers clamp the amount and re-run the preview chain
 * RefreshUseAmount → RefreshLevel → RefreshXp. Use and Cancel only report the chosen amount (or
 * -1) through the callback. ShowAnimation is called separately: it fills the bar level by level,
 * and FinishAnimation snaps to the final state, stops the sound and fires the finish callback
 * after a delay.
 */
using System;
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class InventoryUseXPItemController : MonoBehaviour {
	/// <summary>
	/// Set by ShowAnimation and cleared only when FinishAnimationCoroutine ends its delay;
	/// ShowAnimation ignores calls while it is true.
	/// </summary>
	public bool isAnimating { get; private set; }
	public GameObject portraitProxy;
	public UIButton decreaseButton;
	public UIButton increaseButton;
	public UIButton useButton;
	public UIButton cancelButton;
	public UILabel useAmountLabel;
	public UILabel xpLabel;
	public UILabel attackLabel;
	public UILabel hpLabel;
	public UILabel nameLabel;
	public UILabel titleLabel;
	public UILabel useSubTitleLabel;
	public UISprite xpBarSprite;
	public AudioClip xpBarSfx;
	/// <summary>
	/// Seconds to wait after the final state is shown before isAnimating clears and
	/// animationFinishCallback runs.
	/// </summary>
	public float animationFinishDelay;
	/// <summary>
	/// Seconds to fill the bar across one whole level; a partly filled level gets a proportional
	/// share of this time.
	/// </summary>
	public float xpBarFillTime = 1f;

	public GameObject levelUpContainer;
	public UILabel levelUpLabel;

	// ----- IMPLEMENTATION -----
	Action<int> onUseItemCallback;
	/// <summary>
	/// Invoked at most once per animation, from FinishAnimationCoroutine, and only if not null.
	/// </summary>
	Action animationFinishCallback;

	/// <summary>
	/// Read live from the inventory item, so the upper limit on the use amount follows the current
	/// stock.
	/// </summary>
	int itemAmount { get { return inventoryItem.amount; } }
	int itemUseAmount;
	/// <summary>
	/// The starting values are fixed in Configure; every preview and the animation measure from
	/// them rather than from the champion's live values.
	/// </summary>
	int startingXp;
	int startingLevel;
	/// <summary>
	/// XP at the champion's current max level; every computed target XP is clamped to this.
	/// </summary>
	int maxLevelXp;

	InventoryItem inventoryItem;
	ChampionInstance champInstance;

	ChampionXPItemDM xpDM;
	PortraitDetailsManager portraitManager;
	AudioManager.RepeatingSfx currentSfx;

	/// <summary>
	/// Makes FinishAnimation run once per Configure, whether it is reached from the end of the
	/// coroutine or from an external skip call.
	/// </summary>
	bool animationSkipped;
	/// <summary>
	/// Records that the coroutine already played the level-up effect, so FinishAnimation does not
	/// play it a second time.
	/// </summary>
	bool levelUpShown;

	public void Configure(ChampionInstance ch, InventoryItem invItem, Action<int> callback, Action animCb) {
		// Stops any portrait load or animation left over from a previous configuration before its
		// state is overwritten.
		StopAllCoroutines();

		onUseItemCallback = callback;
		animationFinishCallback = animCb;
		inventoryItem = invItem;
		champInstance = ch;

		startingXp = champInstance.xp;
		startingLevel = champInstance.level;
		maxLevelXp = UserProgressionUtils.HeroLevelToXp(champInstance.currentMaxLevel);

		isAnimating = false;
		animationSkipped = false;
		levelUpShown = false;

		// With no XP data for the item, the dialog reports -1 (the same as cancel) and returns
		// before the labels and use amount are set.
		if (!ClientDataModel.current.championXPItemsDM.TryGetValue(invItem.id, out xpDM)) {
			Log.Error("invItem.id {0} doesnt exists in championXPItemsDM table", invItem.id);
			onUseItemCallback(-1);
			return;
		}

		titleLabel.SetLocalizationParameters(inventoryItem.name);
		useSubTitleLabel.SetLocalizationParameters(inventoryItem.name);
        nameLabel.text = ch.championDM.name;
		StartCoroutine(LoadPortrait());

		itemUseAmount = 1;
		RefreshUseAmount();
	}

	/// <summary>
	/// The first call creates the portrait manager through a coroutine that hands it back via the
	/// lambda; later calls reuse it and only swap the shown champion. In both cases the image load
	/// at the end runs after portraitManager is set.
	/// </summary>
	IEnumerator LoadPortrait() {
		if (portraitManager == null) {
			yield return StartCoroutine(PortraitDetailsManager.LoadPortraitDetailsCoroutine(
				PortraitDetailsManager.ImageType.Portrait,
				champInstance.championId,
				portraitProxy,
				PortraitDetailsManager.ShowOptions.MiniGamePortraitConfig,
				(pm) => { portraitManager = pm; }
			));
		} else {
			portraitManager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo() {
				championInstance = champInstance,
				championDM = champInstance.championDM,
			}, PortraitDetailsManager.ShowOptions.MiniGamePortraitConfig);
		}

		StartCoroutine(portraitManager.LoadChampionPortrait(champInstance.championDM, PortraitDetailsManager.ImageType.Portrait, true));
	}

    void RefreshUseAmount() {
		// Decrease is disabled at 1, increase at the stock limit, and use below 1. RefreshLevel
		// may disable increase again when the preview reaches max level.
		decreaseButton.isEnabled = itemUseAmount > 1;
		increaseButton.isEnabled = itemUseAmount < itemAmount;
		useButton.isEnabled = itemUseAmount > 0;

		useAmountLabel.text = itemUseAmount.ToString();

        // For example, startingXp 120 with xpAmount 50 and three copies gives 270, then clamped to
        // maxLevelXp.
        var xp = Mathf.Min(maxLevelXp, startingXp+itemUseAmount*xpDM.xpAmount);
        var newLevel = UserProgressionUtils.HeroXpToLevel(xp);

        RefreshLevel(newLevel, xp);
	}

    void RefreshLevel(int champTempLevel, int currentXp) {
		// The level-up banner shows only when the previewed level is above the starting level.
		levelUpContainer.SetActive(champTempLevel > startingLevel);
		levelUpLabel.SetLocalizationParameters(champTempLevel);
		hpLabel.text = champInstance.CalculateBaseMaxHP(champTempLevel).ToString();
		attackLabel.text = champInstance.CalculateBaseDamage(champTempLevel).ToString();

		// Already MAX
		if (champTempLevel >= champInstance.currentMaxLevel) {
			xpBarSprite.fillAmount = 1;
			var maxDelta = UserProgressionUtils.HeroXpDelta(champInstance.currentMaxLevel);
			xpLabel.SetLocalizationParameters(maxDelta, maxDelta);
			increaseButton.isEnabled = false;
		} else {
			var minLevelXp = UserProgressionUtils.HeroLevelToXp(champTempLevel);
			var maxLevelXp = UserProgressionUtils.HeroLevelToXp(champTempLevel+1);
			
			// The bar shows progress inside the level. For example, if the level starts at 200,
			// the next starts at 300 and xp is 270, the bar shows 70 of 100.
			var currentDelta = currentXp - minLevelXp;
			var nextDelta = maxLevelXp - minLevelXp;

			RefreshXp(currentDelta, nextDelta);
		}
	}

    void RefreshXp(int currentDelta, int nextDelta) {
		// Float division, so 70 / 100 gives a fill of 0.7.
		xpBarSprite.fillAmount = 1f * currentDelta / (1f * nextDelta);
        xpLabel.SetLocalizationParameters(currentDelta, nextDelta);
	}

    public void ShowAnimation() {
        if (isAnimating)
            return;

        isAnimating = true;
		decreaseButton.isEnabled = false;
		increaseButton.isEnabled = false;
		useButton.isEnabled = false;
		cancelButton.isEnabled = false;
		// Resets the bar to the starting state so the animation begins from the old XP.
		RefreshLevel(startingLevel, startingXp);

		// The repeating sound keeps playing until FinishAnimation stops it.
		currentSfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(xpBarSfx);

        StartCoroutine(ShowAnimationCoroutine());
    }

    IEnumerator ShowAnimationCoroutine() {
        var currentXp = startingXp;
        var currentLevel = startingLevel;
        var goalXp = Mathf.Min(maxLevelXp, startingXp+itemUseAmount*xpDM.xpAmount);
        
        // Each outer pass handles one level. The inner loop lerps the delta from the current
        // position to the full level over a time proportional to what is left. For example, with a
        // 1s fill time and 70 of 100 done, the pass takes 0.3s.
        while (currentXp < goalXp) {
            var currentLevelMinXp = UserProgressionUtils.HeroLevelToXp(currentLevel);
            var nextLevelMinXp = UserProgressionUtils.HeroLevelToXp(currentLevel+1);

            var currentDelta = currentXp-currentLevelMinXp;
            var nextDelta = nextLevelMinXp-currentLevelMinXp;
            var time = this.xpBarFillTime * (nextDelta - currentDelta) / nextDelta;

            var t = 0f;
            // The inner loop ends when the time runs out or the goal is reached. Because a frame
            // can step past goalXp, the bar may overshoot slightly; FinishAnimation later snaps it
            // to the exact value.
            while (t < time && currentXp < goalXp) {
                var delta = (int)Mathf.Lerp(currentDelta, nextDelta, (t / time));
                RefreshXp(delta, nextDelta);
                currentXp = delta+currentLevelMinXp;
                yield return null;
                t += Time.deltaTime;
            }

            // Still short of the goal after filling this level, so the loop moves to the next
            // level's start, plays the level-up effect and redraws the labels.
            if (currentXp < goalXp) {
                if (currentLevel < champInstance.currentMaxLevel) {
                    currentXp = nextLevelMinXp;
                    currentLevel += 1;
                }
                
                portraitManager.ShowLevelUpEffect();
				levelUpShown = true;

                RefreshLevel(currentLevel, currentXp);
            }
        }

        FinishAnimation();
    }

    /// <summary>
    /// Public so the UI can skip the animation; it is also called at the end of
    /// ShowAnimationCoroutine.
    /// </summary>
    public void FinishAnimation() {
        if (animationSkipped)
            return;

        animationSkipped = true;

        // Must come before the StartCoroutine below, otherwise it would also stop the finish
        // coroutine.
        StopAllCoroutines();
		currentSfx.Stop();

        // Recomputes the exact final target so that a skip or a frame overshoot ends on the
        // correct numbers.
        var xp = Mathf.Min(maxLevelXp, startingXp + itemUseAmount*xpDM.xpAmount);
        var level = UserProgressionUtils.HeroXpToLevel(xp);

		RefreshLevel(level, xp);
		// Plays the effect once if the level rose but the coroutine never reached a level
		// boundary, for example when skipped early.
		if (!levelUpShown && level > startingLevel) portraitManager.ShowLevelUpEffect();

        StartCoroutine(FinishAnimationCoroutine());
    }

    IEnumerator FinishAnimationCoroutine() {
        yield return new WaitForSeconds(animationFinishDelay);

        isAnimating = false;

        if (animationFinishCallback != null) {
            animationFinishCallback();
        }
    }

    public void OnCancelButton() {
        // -1 means cancel, the same value Configure sends when the item has no XP data.
        onUseItemCallback(-1);
    }

    public void OnUseButton() {
        // Only reports the amount; the caller decides whether to run ShowAnimation.
        onUseItemCallback(itemUseAmount);
    }

    public void OnAddButton() {
        ++itemUseAmount;
        // Clamped to the stock, then the buttons and preview are recomputed.
        itemUseAmount = Mathf.Min(itemAmount, itemUseAmount);
        RefreshUseAmount();
    }

    public void OnDecreaseButton() {
        --itemUseAmount;
        // The floor here is 0 even though the decrease button disables at 1; at 0 the use button
        // is disabled.
        itemUseAmount = Mathf.Max(0, itemUseAmount);
        RefreshUseAmount();
    }
}
