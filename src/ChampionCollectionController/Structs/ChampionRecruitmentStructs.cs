/*
 * Holds the data for one champion's recruitment screen and a set of Unity-serializable view groups
 * that show or hide their widgets and fill their labels from that data. Each view's SetState takes
 * the previous and the new ChampionRecruitmentInfo. Only HeroStatsContents reads the previous one,
 * to decide whether attack and hp changes are animated or written directly. The five states split
 * into two groups: NotHired and ReadyToHire drive the top widgets, and Normal, ReadyToPromote and
 * Full drive the bottom ones. ViewAllStatsContent is filled from a ChampionInstance directly,
 * while every other view reads ClientDataModel.current and singletons for currency, luck and rank
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;
using BridaFen.Common.Singleton;
using System;

namespace ChampionCollectionController.Structs
{
    /// <summary>
    /// Serializable so its three colors can be edited in the Unity inspector wherever a serialized
    /// field holds it.
    /// </summary>
    [System.Serializable]
    public class ColorsConfig
    {
        public Color notHiredColor;
        public Color lightSideColor;
        public Color darkSideColor;
    }

    /// <summary>
    /// Pairs the champion definition with the player's owned instance. The views treat a null
    /// championInstance as a champion the player does not own and fall back to definition values.
    /// </summary>
    public class ChampionInfo
    {
        public ChampionDM championDM;
        public ChampionInstance championInstance;
    }

    /// <summary>
    /// The state chooses which widgets each view shows, and the badge counts feed the counter
    /// labels. A null championInfo still lets the views set visibility, but their labels are left
    /// untouched.
    /// </summary>
    public class ChampionRecruitmentInfo
    {
        public CurrentState state;

        public ColorsConfig colorsConfig;

        public ChampionInfo championInfo;

        public int requiredBadges;
        public int currentBadges;

        /// <summary>
        /// Depends only on the badge counts, not on state. For example, 10 of 10 gives true and 9
        /// of 10 gives false, and a required count of 0 always gives true.
        /// </summary>
        public bool isAbleToRecruit
        {
            get
            {
                return this.currentBadges >= this.requiredBadges;
            }
        }
    }

    [System.Serializable]
    public struct NotHiredHeroContents
    {
        public GameObject contextInfoContainer;
        public GameObject hireNowChampionBadgesTitleIcon;
        public UIButton badgesInfoButton;
        public UIButton hireNowButton;

        public RewardIconProxy heroPortraitProxy;
        public UILabel badgesNeededToHireCounterLabel;
        public UILabel badgesNeededToHireDescriptionLabel;
        public UILabel badgesNeededAndCurrentLabel;

        /// <summary>
        /// oldHeroRecruitInfo is not read here. heroRecruitInfo must be non-null, because its state
        /// is read before any null check.
        /// </summary>
        public void SetState(ChampionRecruitmentInfo oldHeroRecruitInfo, ChampionRecruitmentInfo heroRecruitInfo)
        {
            // Visibility follows the state even when championInfo is null; only the labels below
            // depend on the champion data.
            this.contextInfoContainer.SetActive(heroRecruitInfo.state == CurrentState.NotHired || heroRecruitInfo.state == CurrentState.ReadyToHire);
            this.badgesInfoButton.gameObject.SetActive(heroRecruitInfo.state == CurrentState.NotHired);
            this.hireNowChampionBadgesTitleIcon.SetActive(heroRecruitInfo.state == CurrentState.ReadyToHire);
            this.hireNowButton.gameObject.SetActive(heroRecruitInfo.state == CurrentState.ReadyToHire);
            this.badgesNeededToHireCounterLabel.gameObject.SetActive(heroRecruitInfo.state == CurrentState.NotHired || heroRecruitInfo.state == CurrentState.ReadyToHire);

            if (heroRecruitInfo.championInfo != null)
            {
                this.badgesNeededToHireCounterLabel.SetLocalizationParameters(heroRecruitInfo.currentBadges, heroRecruitInfo.requiredBadges);
                this.badgesNeededAndCurrentLabel.SetLocalizationParameters(heroRecruitInfo.currentBadges, heroRecruitInfo.requiredBadges);

                // When the badge currency lookup gives null, the description shows the raw
                // currency id with a prefix instead of a currency name, so the missing
                // configuration shows up on screen.
                var currency = ClientDataModel.current.currenciesDM.TryGetValue(heroRecruitInfo.championInfo.championDM.badge_currencyId);
                if (currency != null)
                {
                    this.badgesNeededToHireDescriptionLabel.SetLocalizationParameters(currency.name);
                }
                else
                {
                    this.badgesNeededToHireDescriptionLabel.SetLocalizationParameters("Not Found Currency Id: " + heroRecruitInfo.championInfo.championDM.badge_currencyId);
                }
            }
        }
    }

    [System.Serializable]
    public struct NormalContents
    {
        public GameObject contextInfoContainer;
        
        public UILabel skillTitleLabel;
        public UILabel skillDescriptionLabel;
        public UILabel badgesNeededToPromoteHero;
        public UIButton promoteChampionWithBadgesButton;
        public UIButton promoteNowButton;
        public GameObject promoteNowMark;

        /// <summary>
        /// In the bottom states this always shows the skill widgets. The badge-promotion widgets
        /// appear only in Normal and the promote-now button only in ReadyToPromote, so Full shows
        /// the skill alone.
        /// </summary>
        public void SetState(ChampionRecruitmentInfo oldHeroRecruitInfo, ChampionRecruitmentInfo heroRecruitInfo)
        {
            this.contextInfoContainer.SetActive(
                heroRecruitInfo.state == CurrentState.Normal ||
                heroRecruitInfo.state == CurrentState.ReadyToPromote ||
                heroRecruitInfo.state == CurrentState.Full
            );

            this.skillTitleLabel.gameObject.SetActive(
               heroRecruitInfo.state == CurrentState.Normal ||
               heroRecruitInfo.state == CurrentState.ReadyToPromote ||
               heroRecruitInfo.state == CurrentState.Full
           );
            this.skillDescriptionLabel.gameObject.SetActive(
               heroRecruitInfo.state == CurrentState.Normal ||
               heroRecruitInfo.state == CurrentState.ReadyToPromote ||
               heroRecruitInfo.state == CurrentState.Full
           );
            this.promoteChampionWithBadgesButton.gameObject.SetActive(heroRecruitInfo.state == CurrentState.Normal);
            this.badgesNeededToPromoteHero.gameObject.SetActive(heroRecruitInfo.state == CurrentState.Normal);
            this.promoteNowButton.gameObject.SetActive(heroRecruitInfo.state == CurrentState.ReadyToPromote);

            // Requires an owned instance, because the skill comes from the instance rather than
            // the definition.
            if (heroRecruitInfo.championInfo != null && heroRecruitInfo.championInfo.championInstance != null)
            {
                this.skillTitleLabel.SetLocalizationParameters(heroRecruitInfo.championInfo.championInstance.skillDM.name);
                // The description is assigned as plain text, while the title goes through
                // localization parameters.
                this.skillDescriptionLabel.text = heroRecruitInfo.championInfo.championInstance.skillDM.description;
                this.badgesNeededToPromoteHero.SetLocalizationParameters(heroRecruitInfo.currentBadges, heroRecruitInfo.requiredBadges);
            }
        }

        /// <summary>
        /// Changes only interactivity and the mark, not visibility. The button's visibility comes
        /// from SetState, so it can be visible yet disabled.
        /// </summary>
        public void SetPromoteNow(bool active)
        {
            this.promoteNowButton.isEnabled = active;
            this.promoteNowMark.SetActive(active);
        }
    }

    [System.Serializable]
    public struct HeroStatsContents
    {
        public UISprite xpBar;

        public UILabel heroStatsLevelLabel;
        public UILabel heroStatsXpLabel;
        public UILabel heroStatsAttackLabel;
        public UILabel heroStatsHealthLabel;
        public UILabel heroStatsClassLabel;
        public UILabel heroStatsTowerAffinityLabel;

        public GameObject atMaxLevelContainer;
        public GameObject levelAndXpContainer;

        public UILabel luckButtonLabel;
        public UIButton luckButton;
        public UIButton viewAllStatsButton;


        public UIButton championPerksButton;
        public GameObject championPerksNotification;

        public GameObject attackUpContainer;
        public GameObject hpUpContainer;

        public GameObject addLuckLockedIcon;
        public GameObject addLuckIcon;
        public GameObject luckIncreasedIcon;
        /// <summary>
        /// Set by code at runtime and not serialized. SetState applies it last, so while it is true
        /// the luck button ends up disabled whatever the state and luck checks decided.
        /// </summary>
        [System.NonSerialized]
        public bool luckButtonCannotBeEnabled;

        /// <summary>
        /// Passed to AnimateLabelFromToInt when attack or hp changes for the same owned hero. The
        /// Range attribute limits inspector values to 0.1 through 5.
        /// </summary>
        [Range(0.1f, 5)]
        public float animatedStatsDelay;

        public void SetState(ChampionRecruitmentInfo oldHeroRecruitInfo, ChampionRecruitmentInfo heroRecruitInfo)
        {
            // Defaults to true whenever either side lacks data, so a first display or a missing
            // previous info writes values directly instead of animating. Otherwise the two
            // champions are compared by definition id.
            bool hasHeroChanged = true;
            if (oldHeroRecruitInfo != null &&
                heroRecruitInfo != null &&
                oldHeroRecruitInfo.championInfo != null &&
                heroRecruitInfo.championInfo != null)
            {
                hasHeroChanged = !oldHeroRecruitInfo.championInfo.championDM.id.Equals(heroRecruitInfo.championInfo.championDM.id);
            }

            bool isTopContainer = heroRecruitInfo.state == CurrentState.NotHired || heroRecruitInfo.state == CurrentState.ReadyToHire;
            bool isBottomContainer = heroRecruitInfo.state == CurrentState.Normal || heroRecruitInfo.state == CurrentState.ReadyToPromote || heroRecruitInfo.state == CurrentState.Full;

            // Besides being deactivated, the hidden container gets scale (1,0,0), which flattens
            // its Y and Z. The shown container is restored to (1,1,1).
            this.atMaxLevelContainer.transform.localScale = isTopContainer ? Vector3.one : Vector3.right;
            this.atMaxLevelContainer.SetActive(isTopContainer);
            this.levelAndXpContainer.transform.localScale = isBottomContainer ? Vector3.one : Vector3.right;
            this.levelAndXpContainer.SetActive(isBottomContainer);

            this.viewAllStatsButton.gameObject.SetActive(isBottomContainer);
            // The state enables the button here. Later steps may still disable it when luck is at
            // max or when luckButtonCannotBeEnabled is set.
            this.luckButton.isEnabled = heroRecruitInfo.state == CurrentState.Normal || heroRecruitInfo.state == CurrentState.ReadyToPromote || heroRecruitInfo.state == CurrentState.Full;
            this.championPerksButton.isEnabled = heroRecruitInfo.state == CurrentState.Normal || heroRecruitInfo.state == CurrentState.ReadyToPromote || heroRecruitInfo.state == CurrentState.Full;
            // Both indicators are reset on every call, so they do not carry over from a previous
            // hero. The notification is switched back on below only when championInfo exists.
            this.championPerksNotification.SetActive(false);
            this.luckIncreasedIcon.SetActive(false);

            if (heroRecruitInfo.championInfo != null)
            {
                this.heroStatsClassLabel.text = heroRecruitInfo.championInfo.championDM.championClassName;
                this.heroStatsTowerAffinityLabel.text = heroRecruitInfo.championInfo.championDM.championAffinityTowerClassName;

                // The perks notification shows only when the champion has an entry with at least
                // one rarity notification.
                ChampionNotification notification = Singleton<UserProfileUtils>.instance.championNotifications.TryGetValue(heroRecruitInfo.championInfo.championDM.id);
                this.championPerksNotification.SetActive(notification != null && notification.rarityNotifications.Count > 0);
                
                int currentMaxLevel, maxLevelPossible;
                float currentXP, nextLevelXP;
                float luck;

                if (heroRecruitInfo.championInfo.championInstance != null) // The user owns the hero.
                {
                    maxLevelPossible = heroRecruitInfo.championInfo.championInstance.currentMaxLevel;
                    currentMaxLevel = heroRecruitInfo.championInfo.championInstance.MaxLeveltoDisplay();
                    currentXP = heroRecruitInfo.championInfo.championInstance.CurrentXPtoDisplay();
                    nextLevelXP = heroRecruitInfo.championInfo.championInstance.NextLevelXPtoDisplay();
                    luck = heroRecruitInfo.championInfo.championInstance.luck;

                    // True when the same hero was previously not owned, for example just after
                    // hiring. In that case there is no old value to animate from. Checking
                    // hasHeroChanged first matters: when it is true, the old info may be null, and
                    // short-circuiting keeps the later terms from reading it.
                    bool hadNoInstance = !hasHeroChanged && oldHeroRecruitInfo.championInfo.championInstance == null;

                    // Animates only when the same owned hero's attack differs. For example, 120
                    // changing to 135 counts up from 120 to 135, while an unchanged 120 is written
                    // directly.
                    if (hasHeroChanged || hadNoInstance || oldHeroRecruitInfo.championInfo.championInstance.attack == heroRecruitInfo.championInfo.championInstance.attack)
                    {
                        this.heroStatsAttackLabel.text = heroRecruitInfo.championInfo.championInstance.attack.ToString();
                    }
                    else
                    {
                        Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(
                            this.heroStatsAttackLabel, 
                            oldHeroRecruitInfo.championInfo.championInstance.attack, 
                            heroRecruitInfo.championInfo.championInstance.attack,
                            this.animatedStatsDelay,
                            null
                        );
                    }

                    if (hasHeroChanged || hadNoInstance || oldHeroRecruitInfo.championInfo.championInstance.hp == heroRecruitInfo.championInfo.championInstance.hp)
                    {
                        this.heroStatsHealthLabel.text = heroRecruitInfo.championInfo.championInstance.hp.ToString();
                    }
                    else
                    {
                        Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(
                            this.heroStatsHealthLabel,
                            oldHeroRecruitInfo.championInfo.championInstance.hp,
                            heroRecruitInfo.championInfo.championInstance.hp,
                            this.animatedStatsDelay,
                            null
                        );
                    }
                }
                else // The user does not own the hero.
                {
                    // For an unowned champion, the stats shown are computed from its maximum
                    // rarity. The level displays as baseMaxLevel of baseMaxLevel, and XP as 0 of
                    // 0.
                    ChampionRarityDM rarity = heroRecruitInfo.championInfo.championDM.maxChampionRarityDM;

                    maxLevelPossible = currentMaxLevel = rarity.baseMaxLevel;
                    nextLevelXP = 0;
                    currentXP = 0;
                    luck = heroRecruitInfo.championInfo.championDM.baseLuck;

                    Dictionary<UserProfile.StatType, float> calculatedStats = UserProfile.GetFullChampionStats(
                        heroRecruitInfo.championInfo.championDM,
                        rarity,
                        new UserProfile.StatType[] { UserProfile.StatType.Attack, UserProfile.StatType.Hp }
                    );

                    // CeilToInt rounds the computed stats up, so 12.2 attack displays as 13.
                    this.heroStatsAttackLabel.text = calculatedStats[UserProfile.StatType.Attack].CeilToInt().ToString();
                    this.heroStatsHealthLabel.text = calculatedStats[UserProfile.StatType.Hp].CeilToInt().ToString();   
                }

                this.heroStatsLevelLabel.SetLocalizationParameters(currentMaxLevel, maxLevelPossible);
                this.heroStatsXpLabel.SetLocalizationParameters(currentXP, nextLevelXP);
                // A zero next-level XP shows a full bar and avoids dividing by zero, which covers
                // every unowned champion. For example, 300 of 1200 XP fills the bar to 0.25.
                this.xpBar.fillAmount = nextLevelXP == 0 ? 1 : currentXP / nextLevelXP;

                // At or above the configured max luck, the button label switches to the max-luck
                // localization key and the button is disabled. The new key stays set on the
                // label's component.
                float maxLuckPossible = ClientDataModel.current.entitiesControlVarsDM.championsBaseMaxLuck;
                if (luck >= maxLuckPossible)
                {
                    UIAppLocalize appLocalizeComponent = this.luckButtonLabel.GetComponent<UIAppLocalize>();
                    appLocalizeComponent.key = "Champ_LuckAtMax";
                    appLocalizeComponent.Localize();
                    this.luckButton.isEnabled = false;
                }
                // "P2" formats luck as a percentage with two decimals, so 0.05 becomes 5.00
                // percent, with the symbol placed according to the current culture.
                this.luckButtonLabel.SetLocalizationParameters(luck.ToString("P2"));
                

                // Both icons read isEnabled before luckButtonCannotBeEnabled is applied. The add
                // icon needs luck below max and a rank at or above the unlock rank, and the locked
                // icon shows when the rank is below it.
                this.addLuckIcon.SetActive(this.luckButton.isEnabled && (luck < ClientDataModel.current.entitiesControlVarsDM.championsBaseMaxLuck && UserProfileManager.instance.userProfile.playerRank >= ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank));
                this.addLuckLockedIcon.SetActive(this.luckButton.isEnabled && UserProfileManager.instance.userProfile.playerRank < ClientDataModel.current.generalConfigDM.taskUnlockPlayerRank);
                // Applied last, so this flag overrides every enabling decision made above.
                this.luckButton.isEnabled = this.luckButton.isEnabled && !this.luckButtonCannotBeEnabled;
            }
        }
    }

    [System.Serializable]
    public struct ChampionBadgesContents
    {
        public AnimatedSlideWithOffset modal;
        public RewardIconProxy heroPrefabProxy;
        public UILabel badgesCounter;
        public UILabel collectAllToHireLabel;
        public UILabel collectAllToPromoteLabel;
        public UILabel howToGetBadgesLabel;
        public UILabel promotionReadyLabel;
        public UIButton promoteNowButton;
        public GameObject howToGetContainer;

        /// <summary>
        /// Visibility is driven by state alone: hire text in NotHired, promote text in Normal and
        /// ReadyToPromote, and the ready label and button only in ReadyToPromote.
        /// </summary>
        public void SetState(ChampionRecruitmentInfo oldHeroRecruitInfo, ChampionRecruitmentInfo heroRecruitInfo)
        {
            this.collectAllToHireLabel.gameObject.SetActive(heroRecruitInfo.state == CurrentState.NotHired);
            this.collectAllToPromoteLabel.gameObject.SetActive(heroRecruitInfo.state == CurrentState.Normal || heroRecruitInfo.state == CurrentState.ReadyToPromote);
            this.promotionReadyLabel.gameObject.SetActive(heroRecruitInfo.state == CurrentState.ReadyToPromote);
            this.promoteNowButton.gameObject.SetActive(heroRecruitInfo.state == CurrentState.ReadyToPromote);

            // The counter is updated even without champion data.
            this.badgesCounter.SetLocalizationParameters(heroRecruitInfo.currentBadges, heroRecruitInfo.requiredBadges);

            // When the champion reaches Full while the badge modal is fully shown (End state), the
            // modal starts hiding.
            if (heroRecruitInfo.state == CurrentState.Full &&
                this.modal.currentState == AnimatedSlideWithOffset.CurrentState.End)
            {
                this.modal.StartHideTransition(false, null);
            }

            if (heroRecruitInfo.championInfo != null && heroRecruitInfo.championInfo.championDM != null)
            {
                // The how-to-get section is hidden in ReadyToHire, ReadyToPromote and Full.
                this.howToGetContainer.SetActive(heroRecruitInfo.state == CurrentState.NotHired || heroRecruitInfo.state == CurrentState.Normal);

                // This uses the same fallback as NotHiredHeroContents: a missing currency puts the
                // prefixed raw id into both labels in place of the name.
                CurrencyDM currency = ClientDataModel.current.currenciesDM.TryGetValue(heroRecruitInfo.championInfo.championDM.badge_currencyId);

                if (currency != null)
                {
                    this.collectAllToHireLabel.SetLocalizationParameters(heroRecruitInfo.requiredBadges, currency.name);
                    this.collectAllToPromoteLabel.SetLocalizationParameters(heroRecruitInfo.requiredBadges, currency.name);
                }
                else
                {
                    string currencyId = "Not Found Currency Id: " + heroRecruitInfo.championInfo.championDM.badge_currencyId;
                    this.collectAllToHireLabel.SetLocalizationParameters(heroRecruitInfo.requiredBadges, currencyId);
                    this.collectAllToPromoteLabel.SetLocalizationParameters(heroRecruitInfo.requiredBadges, currencyId);
                }

                this.howToGetBadgesLabel.text = heroRecruitInfo.championInfo.championDM.badgesHowToGetDescription;
            }
        }
    }

    [System.Serializable]
    public struct ViewAllStatsContent
    {
        public AnimatedSlideWithOffset modal;
        public UILabel championNameLabel;
        public UILabel attackDamageLabel;
        public UILabel attackSpeedLabel;
        public UILabel attackRangeLabel;
        public UILabel criticalChanceLabel;
        public UILabel criticalDamageLabel;
        public UILabel accuracyLabel;
        public UILabel armorPenetrationLabel;
        public UILabel maxHPLabel;
        public UILabel hpRegenLabel;
        public UILabel armorLabel;
        public UILabel dodgeLabel;
        public UILabel energyRenLabel;
        public UILabel respawnTimeLabel;
        public UILabel movSpeedLabel;
        public UILabel initScrapsLabel;
        public UILabel luckLabel;

        /// <summary>
        /// Takes an owned instance directly, which must be non-null. "N0" gives whole numbers, "N2"
        /// two decimals and "P2" percentages, so a critical chance of 0.15 shows as 15.00 percent.
        /// Attack speed comes from the definition, and the range label shows detectionRange.
        /// </summary>
        public void SetState(ChampionInstance champInstance)
        {
            this.championNameLabel.SetLocalizationParameters(champInstance.championDM.name);
            this.attackDamageLabel.SetLocalizationParameters(champInstance.attack.ToString("N0"));
            this.attackSpeedLabel.SetLocalizationParameters(champInstance.championDM.attackSpeed.ToString("N2"));
            this.attackRangeLabel.SetLocalizationParameters(champInstance.detectionRange.ToString("N2"));
            this.criticalChanceLabel.SetLocalizationParameters(champInstance.criticalChance.ToString("P2"));
            this.criticalDamageLabel.SetLocalizationParameters(champInstance.criticalDamage.ToString("N2"));
            this.accuracyLabel.SetLocalizationParameters(champInstance.accuracy.ToString("N2"));
            this.armorPenetrationLabel.SetLocalizationParameters(champInstance.armorPenetration.ToString("N2"));
            this.maxHPLabel.SetLocalizationParameters(champInstance.hp.ToString("N0"));
            this.hpRegenLabel.SetLocalizationParameters(champInstance.hpRegenerationRate.ToString("N2"));
            this.armorLabel.SetLocalizationParameters(champInstance.armor.ToString("N2"));
            this.dodgeLabel.SetLocalizationParameters(champInstance.dodge.ToString("N2"));
            this.energyRenLabel.SetLocalizationParameters(champInstance.energyRegenerationRate.ToString("N2"));
            this.respawnTimeLabel.SetLocalizationParameters(champInstance.respawnTime.ToString("N0"));
            this.movSpeedLabel.SetLocalizationParameters(champInstance.movementSpeed.ToString("N2"));
            this.initScrapsLabel.SetLocalizationParameters(champInstance.scrapBonusPercentage.ToString("P2"));
            this.luckLabel.SetLocalizationParameters(champInstance.luck.ToString("P2"));
        }
    }

    [System.Serializable]
    public struct IncreaseLuckContents
    {
        public AnimatedSlideWithOffset modal;
        public UILabel currentBadges;
        public UILabel luckIncreaseButtonLabel;
        public UILabel luckIncreaseUsesLeftLabel;
        public RewardIconProxy heroBadgeProxy;
        public UIButton normalButton;

        public void SetState(ChampionRecruitmentInfo oldHeroRecruitInfo, ChampionRecruitmentInfo heroRecruitInfo)
        {
            // The badge count is written before any checks, so it updates even when the rest
            // returns early.
            this.currentBadges.text = heroRecruitInfo.currentBadges.ToString();

            if (heroRecruitInfo.championInfo != null && heroRecruitInfo.championInfo.championInstance != null)
            {
                ChampionLuckIncreaseDM luckIncreaseDM = heroRecruitInfo.championInfo.championInstance.currentLuckIncreaseDM;
                // Without a current luck increase definition, the method returns here and leaves
                // the labels and the button's enabled state as they were.
                if (luckIncreaseDM == null) return;
                ChampionInstance instance = heroRecruitInfo.championInfo.championInstance;
                int availableLuckUses = instance.GetNumberOfLuckIncreasesToReachMaxLuck();

                this.luckIncreaseUsesLeftLabel.SetLocalizationParameters(availableLuckUses);

                // At zero or fewer remaining uses, the button label switches to the max-luck key
                // instead of showing the increase and cost.
                if (availableLuckUses <= 0)
                {
                    var localize = luckIncreaseButtonLabel.GetComponent<UIAppLocalize>();
                    localize.key = "Champ_MaxLuckReached";
                    localize.Localize();
                }
                else
                {
                    // For example, an increase of 0.02 costing 5 passes "2.00 %"
                    // (culture-dependent) and 5 as the label parameters.
                    this.luckIncreaseButtonLabel.SetLocalizationParameters(luckIncreaseDM.luckIncrease.ToString("P2"), luckIncreaseDM.cost);
                }

                float currentLuck = heroRecruitInfo.championInfo.championInstance.luck;
                float maxLuck = ClientDataModel.current.entitiesControlVarsDM.championsBaseMaxLuck;

                // The button needs both enough badges and luck below max. For example, 4 badges
                // against a cost of 5 disables it.
                this.normalButton.isEnabled = heroRecruitInfo.currentBadges >= luckIncreaseDM.cost &&
                                                currentLuck < maxLuck;
            }
        }
    }
}
