/*
 * Drives one post-battle slot. A Configure overload sets it empty, for a champion or for the
 * player rank, and works out where the XP bar starts and where the unbonused gain ends.
 * ShowAnimation fills the normal bar level by level, and when the multiplier exceeds 1 it fills
 * the bonus bar with the rest. While configured, Update rebuilds currentXp each frame from
 * whichever bar is animating. The bonus step reads that rewritten value after its half-second
 * wait.
 */
using UnityEngine;
using System.Collections;

using Holoville.HOTween;

public class PostBattleSlotController : MonoBehaviour {

	private enum BarType {
		NormalBar,
		SpecialBar
	}

	private enum ConfigureType {NONE, CHAMPION, PLAYER_RANK}

	/// <summary>
	/// Lowest nonzero fill target, and the tween duration used once skipping.
	/// </summary>
	private const float minBarAnimation = 0.01f;

	public GameObject heroContainer;
	public GameObject emptyContainer;
	public GameObject xpBarContainer;

	// Bonus slot
	public GameObject bonusXpContainer;

	public UILabel levelLabel;
	public UILabel xpLabel;
	
	public UISprite xpBar;
	public UISprite bonusXpBar;

	public GameObject characterPortrait;
	public HeroUpgradeEffect[] lvlUpEffects;

	/// <summary>
	/// Seconds for a full bar; each segment lasts this times the distance filled. Once skipping it
	/// is set to minBarAnimation and stays that way for this slot.
	/// </summary>
	private float animationBarDuration = 4.0f;

	private int currentXp, newXp, diffXp, xpBonus, xpNoBonus, currentLevelMinXp, nextLevelMinXp, newLevel, newLevelNoBonus, currentLevel;
	private int levelCap;
	private float startFillAmount, endFillAmount;
	private bool skipAnimation;
	private float bonusXpMultiplier;

	private ConfigureType configureType;
	private BarType currentBarType;
	
	public void Configure() {
		heroContainer.SetActive(false);
		emptyContainer.SetActive(true);
		xpBarContainer.SetActive(false);
		bonusXpContainer.SetActive(false);
		configureType = ConfigureType.NONE;
	}
	
	// For Heroes
	public void Configure(ChampionInstance oldHero, ChampionInstance newChampion, float bonusXpMultiplier) {
		heroContainer.SetActive(true);
		emptyContainer.SetActive(false);
		xpBarContainer.SetActive(true);
		bonusXpContainer.SetActive(false);
		bonusXpBar.gameObject.SetActive(false);
		this.bonusXpMultiplier = bonusXpMultiplier;

		StartCoroutine(PortraitDetailsManager.LoadPortraitDetailsCoroutine(
			PortraitDetailsManager.ImageType.Portrait,
			newChampion.championDM.id,
			characterPortrait,
			PortraitDetailsManager.ShowOptions.MiniGamePortraitConfig,
			(portrait) => {
			StartCoroutine(portrait.LoadChampionPortrait(newChampion.championDM, PortraitDetailsManager.ImageType.Portrait));
		}));

		currentXp = oldHero.xp;
		currentLevel = oldHero.level;
		newXp = newChampion.xp;
		newLevel = newChampion.level;
		levelCap = newChampion.currentMaxLevel;

		diffXp = newXp - currentXp;

		// Bonus
		xpBonus = diffXp;
		// xpNoBonus is the gain without the multiplier: 300 gained at 1.5 gives 200, and the other
		// 100 goes to the bonus bar.
		xpNoBonus = Mathf.FloorToInt(xpBonus / bonusXpMultiplier * 1);
		newLevelNoBonus = UserProgressionUtils.HeroXpToLevel(currentXp + xpNoBonus);

		levelLabel.SetLocalizationParameters(currentLevel, newChampion.currentMaxLevel);

		// A capped hero shows a full bar with the cap level's delta as both numbers and returns
		// before configureType is set; ShowAnimation then only fires its callback because the
		// level is at the cap.
		if(currentLevel >= levelCap) {
			// Hero is already level capped
			xpBar.fillAmount = 1;
			int levelCapXp = ClientDataModel.current.championsXPRequirementsDM [currentLevel.ToString()].deltaXP;
			xpLabel.SetLocalizationParameters(levelCapXp, levelCapXp);
			return;
		} else {
			currentLevelMinXp = UserProgressionUtils.HeroLevelToXp(currentLevel);
			nextLevelMinXp = UserProgressionUtils.HeroLevelToXp(currentLevel + 1);
			int lvlXp = currentXp - currentLevelMinXp;
			int nextLvlXp = nextLevelMinXp - currentLevelMinXp;
			// Fraction of the current level already filled: XP 150 in a level spanning 100 to 300
			// gives 50 / 200 = 0.25.
			startFillAmount = 1f * lvlXp / (1f * nextLvlXp);
			xpBar.fillAmount = startFillAmount;
			xpLabel.SetLocalizationParameters(lvlXp, nextLvlXp);

			// XP For the Normal bar
			if(newLevel >= levelCap) {
				endFillAmount = 0;
			} else {
				int xpLvlOffset  = UserProgressionUtils.HeroLevelToXp(newLevelNoBonus);
				int nextLvlXpOffset  = UserProgressionUtils.HeroLevelToXp(newLevelNoBonus + 1);
				endFillAmount = 1f * (currentXp + xpNoBonus - xpLvlOffset) / (1f * (nextLvlXpOffset - xpLvlOffset));
			}

		}

		configureType = ConfigureType.CHAMPION;
	}
	
	// For Players
	public void Configure(int oldXp, int oldLevel, float bonusXpMultiplier) {
		bonusXpContainer.SetActive(false);
		bonusXpBar.gameObject.SetActive(false);

		currentXp = oldXp;
		currentLevel = oldLevel;
		// Unlike the hero overload, the new totals are read from the live profile, so the profile
		// must already hold the post-battle values.
		newXp = UserProfileManager.instance.userProfile.basicUserData.playerRankPoints;
		newLevel = UserProfileManager.instance.userProfile.playerRank;
		levelCap = ClientDataModel.current.generalConfigDM.maxPlayerRank;
		this.bonusXpMultiplier = bonusXpMultiplier;

		diffXp = newXp - currentXp;

		// Bonus
		xpBonus = diffXp;
		xpNoBonus = Mathf.FloorToInt(xpBonus / bonusXpMultiplier);
		newLevelNoBonus = UserProgressionUtils.PlayerXpToRank(currentXp + xpNoBonus);

		levelLabel.SetLocalizationParameters(currentLevel);
		
		if(currentLevel >= levelCap) {
			// Player is already rank capped
			xpBar.fillAmount = 1;
			int levelCapXp = ClientDataModel.current.playerRankRequirementsDM [currentLevel.ToString()].delta;
			xpLabel.SetLocalizationParameters(levelCapXp, levelCapXp);
			return;
		} else {
			currentLevelMinXp = UserProgressionUtils.PlayerRankToXp(currentLevel);
			nextLevelMinXp = UserProgressionUtils.PlayerRankToXp(currentLevel + 1);
			int lvlXp = currentXp - currentLevelMinXp;
			int nextLvlXp = nextLevelMinXp - currentLevelMinXp;
			startFillAmount = 1f * lvlXp / (1f * nextLvlXp);
			xpBar.fillAmount = startFillAmount;
			xpLabel.SetLocalizationParameters(lvlXp, nextLvlXp);

			if(newLevelNoBonus >= levelCap) {
				endFillAmount = 0;
			} else {
				int xpLvlOffset  = UserProgressionUtils.PlayerRankToXp(newLevelNoBonus);
				int nextLvlXpOffset  = UserProgressionUtils.PlayerRankToXp(newLevelNoBonus + 1);
				endFillAmount = 1f * (currentXp + xpNoBonus - xpLvlOffset) / (1f * (nextLvlXpOffset - xpLvlOffset));
			}
		}

		configureType = ConfigureType.PLAYER_RANK;
	}
	
	public IEnumerator ShowAnimation(System.Action cb) {

		// Empty or capped slots fire the callback at once, so a caller that counts callbacks still
		// completes.
		if(configureType == ConfigureType.NONE || currentLevel >= levelCap) {
			if(cb != null) {
				cb();
			}
			yield break;
		}
		
		// Normal Bar
		float startExp = startFillAmount;
		// Target in level units is the whole levels gained plus the end fill: a start of 0.25 and
		// one level up ending at 0.5 gives 1.5.
		float finalExp = 1f * (newLevelNoBonus - currentLevel) + endFillAmount;

		if(finalExp > startExp && currentLevel < levelCap) {
			yield return StartCoroutine(ShowBarAnimation(startExp, finalExp, BarType.NormalBar));
		}

		// Bonus Bar
		if(bonusXpMultiplier > 1) {
			bonusXpContainer.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			
			// The bonus bar starts where the normal bar stopped, with any whole-level part
			// stripped so only the fraction is used.
			startFillAmount = endFillAmount;
			float currentDeltaLevel = Mathf.FloorToInt(startFillAmount);
			startFillAmount -= currentDeltaLevel;

			bonusXpBar.fillAmount = startFillAmount;
			bonusXpBar.gameObject.SetActive(true);

			if(configureType == ConfigureType.CHAMPION) {
				int lvlMinXp = UserProgressionUtils.HeroLevelToXp(newLevel);
				int nextLvlMinXp = UserProgressionUtils.HeroLevelToXp(newLevel + 1);
				// currentXp here is the value Update last derived from the normal bar, about the
				// old XP plus xpNoBonus. Adding diffXp minus xpNoBonus therefore targets the full
				// new XP inside newLevel.
				endFillAmount = (1f * (currentXp + diffXp - xpNoBonus) - lvlMinXp) / (1f * (nextLvlMinXp - lvlMinXp));
				endFillAmount -= currentDeltaLevel;

			} else if(configureType == ConfigureType.PLAYER_RANK) {
				int lvlMinXp = UserProgressionUtils.PlayerRankToXp(newLevel);
				int nextLvlMinXp = UserProgressionUtils.PlayerRankToXp(newLevel + 1);
				endFillAmount = (1f * (currentXp + diffXp - xpNoBonus) - lvlMinXp) / (1f * (nextLvlMinXp - lvlMinXp));
				endFillAmount -= currentDeltaLevel;
			}

			startExp = startFillAmount;
			// Bonus target is the levels gained beyond the unbonused level plus the end fill.
			finalExp = 1f * (newLevel - newLevelNoBonus) + endFillAmount;
			yield return StartCoroutine(ShowBarAnimation(startExp, finalExp, BarType.SpecialBar));
		}

		if(cb != null) {
			cb();
		}


	}
	
	private IEnumerator ShowBarAnimation(float startPercent, float endPercent, BarType barType) {


		int counter = 0;
		
		// Splits the target into one segment per level. A target of 1.5 from 0.25 animates 0.25 to
		// 1, then 0 to 0.5, and stops at -0.5. A whole target such as 2 ends with a zero-length
		// segment.
		while(endPercent >= 0) {
			if(skipAnimation) {
				startPercent = endPercent;
				animationBarDuration = minBarAnimation;
			}

			// Once the bonus bar wraps into a new level, the normal bar is hidden and only the
			// bonus bar shows.
			if(counter > 0 && barType == BarType.SpecialBar) {
				xpBar.gameObject.SetActive(false);
			}

			float percent = (endPercent > 1) ? 1 : endPercent;
			bool isLast = endPercent > 0;

			yield return StartCoroutine(UpdateBarAnim(barType, percent, startPercent, isLast));
			
			endPercent --;
			startPercent = 0;
			counter ++;
		}
	}
	
	private IEnumerator UpdateBarAnim(BarType barType, float end, float start = 0, bool isLast = false)
	{

		UISprite uiSpriteBar = null;

		switch(barType) {
		case BarType.NormalBar :
			uiSpriteBar = xpBar;
			break;
		case BarType.SpecialBar :
			uiSpriteBar = bonusXpBar;
			break;
		}

		if(uiSpriteBar == null) {
			yield break;
		}

		currentBarType = barType;
		// A tiny nonzero end is raised to minBarAnimation so the bar visibly moves.
		if(end > 0 && end < minBarAnimation) {
			end = minBarAnimation;
		}
		EaseType easeType = isLast ? EaseType.EaseOutQuad : EaseType.Linear;
		// Duration scales with distance: 0.75 of a bar at 4 seconds per bar takes 3 seconds.
		Tweener barAnim = HOTween.To(uiSpriteBar, animationBarDuration * (end - start), new TweenParms().Prop("fillAmount", end).Ease(easeType));
		yield return StartCoroutine(barAnim.WaitForCompletion());
		barAnim.Kill();
		// A segment that reaches a full bar is a level up. The level, label and effects update,
		// and the XP bounds move to the new level; once capped, the next bound stays at the
		// current level. The bar resets to empty unless the cap is reached.
		if(end >= 1) {
			currentLevel ++;
			levelLabel.SetLocalizationParameters(currentLevel, levelCap);

			foreach(HeroUpgradeEffect lvlUp in lvlUpEffects) {
				lvlUp.ShowEffect(HeroUpgradeEffect.EffectType.HeroLvUp);
			}
			int next = currentLevel < levelCap ? currentLevel + 1 : currentLevel;
			if(configureType == ConfigureType.CHAMPION) {
				currentLevelMinXp = UserProgressionUtils.HeroLevelToXp(currentLevel);
				nextLevelMinXp = UserProgressionUtils.HeroLevelToXp(next);
			} else if(configureType == ConfigureType.PLAYER_RANK) {
				currentLevelMinXp = UserProgressionUtils.PlayerRankToXp(currentLevel);
				nextLevelMinXp = UserProgressionUtils.PlayerRankToXp(next);
			}

			if(currentLevel < levelCap) {
				uiSpriteBar.fillAmount = 0;
			}
		}
	}

    private void Update() {

		if(configureType != ConfigureType.NONE) {
			// if not rank cap
			
			if(currentLevel < levelCap) {
				// Maps the animating bar's fill back to XP: a fill of 0.5 over a 200-XP level
				// starting at 100 gives currentXp 200 and a label of 100 / 200.
				int nextLvlXp = nextLevelMinXp - currentLevelMinXp;
				if(currentBarType == BarType.NormalBar) {
					currentXp = Mathf.RoundToInt(xpBar.fillAmount * nextLvlXp) + currentLevelMinXp;
				} else {
					currentXp = Mathf.RoundToInt(bonusXpBar.fillAmount * nextLvlXp) + currentLevelMinXp;
				}

				xpLabel.SetLocalizationParameters(currentXp - currentLevelMinXp, nextLvlXp);

			} else if(configureType == ConfigureType.CHAMPION) {
				// Once capped, the label shows the cap level's delta as both values.
				int levelCapXp = ClientDataModel.current.championsXPRequirementsDM [currentLevel.ToString()].deltaXP;
				xpLabel.SetLocalizationParameters(levelCapXp, levelCapXp);
			} else if(configureType == ConfigureType.PLAYER_RANK) {
				int levelCapXp = ClientDataModel.current.playerRankRequirementsDM [currentLevel.ToString()].delta;
				xpLabel.SetLocalizationParameters(levelCapXp, levelCapXp);
			}
		}
		
	}

	/// <summary>
	/// Takes effect only at the start of the next bar segment; a tween already running keeps its
	/// duration.
	/// </summary>
	public void SkipAnimation() {
		skipAnimation = true;
	}
}
