/*
 * Builds client-side tutorial data and applies tutorial changes directly to the local user
 * profile. Init must run first, once the client data model holds the champions it reads, because
 * every reward, offer and the tutorial champion come from it. CleanUserProfile then trims the
 * profile and caches any existing mission B champion instance. CreateChampionInstance restores
 * that instance or creates one under tutorialChampionInstanceId, which UnlockChampionPerk then
 * looks up. UnlockChampionPerk, PurchaseOffer and CreateChampionInstance deduct currencies,
 * clamped at zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This class will help us hardcode all Tutorial related data.
/// We need this class because the server did not provide a reasonable
/// tutorial solution and we would otherwise have to hack all tutorial
/// related backends (Bank offers, inboxes, validation, achievements,
/// quest progression, unlocks).
/// </summary>
public class TutorialHardcodeManager
{
	private const string tutorialAchievementId = "MPA_TUTORIA02";
	private const string tutorialInboxRewardSetId = "TUTORIAL_INBOX_RS";
	public const string missionAChampionId = "HL0001";
	public const string missionABuildableSpotName1 = "towerPoint1";
	public const string missionABuildableSpotName2 = "towerPoint2";
	
	private const string tutorialInboxId = "TUTORIAL_INBOX";
	private const string tutorialOfferId = "TUTORIAL_OFFER";
	private const string tutorialOfferRewardSetId = "TUTORIAL_OFFER_RS";
	
	public static string tutorialWorldId = "TUTW01";
	public static string firstTutorialMissionId = "TUTORIA01";
	public static string secondTutorialMissionId = "TUTORIA02";
	/// <summary>
	/// Set by Init from the first mission B champion id.
	/// </summary>
	public static ChampionDM tutorialChampion;
	/// <summary>
	/// CleanUserProfile replaces this default with the id of the user's existing instance of that
	/// champion, so later lookups find that instance.
	/// </summary>
	public static string tutorialChampionInstanceId = "TutorialChamp";
	public static string hothWorldId = "C01W02";
	public static string[] missionBChampionIds = { "HD0001" };
	public static Vector2 missionBTargetPos = new Vector2(371, 369);
	
	public static AchievementDM tutorialAchievement;
	public static Inbox tutorialInbox;
	public static RewardSetDM tutorialInboxReward;
	public static StoreOfferDM tutorialOffer;
	public static RewardSetDM tutorialOfferReward;
	
	public const string missionBBuildableSpotName1 = "towerPoint0";
	
	public const float missionBSkillCooldownTime = 10f;

	/// <summary>
	/// Initialize some hardcoded keys
	/// </summary>
	public static void Init()
	{
		// New update with client side model update must change the hardcoded values here whenever needed

		tutorialChampion = ClientDataModel.current.championsDM [missionBChampionIds[0]];
		
		// A single reward of 100 soft currency. Both the inbox message and the offer price reuse
		// this item, so changing it changes all three.
		tutorialInboxReward = new RewardSetDM
		{
			id = tutorialInboxRewardSetId,
			rewardItems = new RewardItem[]
			{
				new RewardItem
				{
					rewardId = KnownCurrency.softCurrency.ToString(),
					rewardAmount = 100
				}
			}
		};
		
		tutorialInbox = new Inbox
		{
			messages = new InboxRecord[]
			{
				new InboxRecord
				{
					id = tutorialInboxId,
					messageSource = MessageSource.ACHIEVEMENTS,
					rewardItem = tutorialInboxReward.rewardItems[0],
				}
			}
		};
		
		// Tied to the second tutorial mission and pointing at the inbox reward set. It is inactive
		// and hidden from the collection.
		tutorialAchievement = new AchievementDM(new MissionProgressAchievementDM
		{
			id = tutorialAchievementId,
			trophyType = TrophyType.BRONZE,
			missionId = secondTutorialMissionId,
			rewardSetId = tutorialInboxRewardSetId,
			assetName = "Achievements/test_achievement.prefab",
			bundleId = -1,
			active = false,
			category = "MISSION_PROGRESS",
			isVisibleInCollection = false,
			targetType = TargetType.SPECIFIC,
			difficulty = 1
		});
		
		tutorialOffer = new StoreOfferDM
		{
			id = tutorialOfferId,
			rewardSetId = tutorialOfferRewardSetId,
			forceSide = ForceSide.NONE,
			limitPerUser = 1,
			sortIndex = -1,
			bonus = false,
			minPlayerRank = 0,
			maxPlayerRank = 100,
			assetName = "Store/PackGeneric.prefab",
			bundleId = -1,
			currencyAlternatives = new CurrencyAlternativeDM[]
			{
				new CurrencyAlternativeDM
				{
					// The offer costs exactly what the inbox grants: 100 soft currency.
					currencyId = tutorialInboxReward.rewardItems[0].rewardId,
					amount = tutorialInboxReward.rewardItems[0].rewardAmount
				}
			}
		};
		
		// Two slots, filled below with badges for the mission A champion and the tutorial
		// champion.
		tutorialOfferReward = new RewardSetDM
		{
			id = tutorialOfferRewardSetId,
			rewardItems = new RewardItem[2]
		};
		
		var missionAChampionDM = ClientDataModel.current.championsDM[missionAChampionId];
		tutorialOfferReward.rewardItems[0] = new RewardItem
		{
			rewardId = missionAChampionDM.badge_currencyId,
			rewardAmount = missionAChampionDM.championRaritiesDM[1].badgesCost
		};
		
		tutorialOfferReward.rewardItems[1] = new RewardItem
		{
			rewardId = tutorialChampion.badge_currencyId,
			rewardAmount = tutorialChampion.championRaritiesDM[1].badgesCost
		};
	}

	/// <summary>
	/// Holds the user's existing mission B champion instance, which CleanUserProfile removes from
	/// the profile. CreateChampionInstance puts it back.
	/// </summary>
	private static ChampionInstance cachedChampionInstance;

	/// <summary>
	/// Clean user profile to match tutorial conditions
	/// All champions should be cleaned except those in the current decks
	/// </summary>
	public static void CleanUserProfile()
	{
		var userProfile = UserProfileManager.instance.userProfile;

		List<string> championIds = new List<string>();
		// Collects champion ids, not instance ids, from both current decks. Every instance of
		// these champions is kept.
		championIds.AddRange(userProfile.currentDeck(ForceSide.LIGHT_SIDE).Values.Select(c => c.championId));
		championIds.AddRange(userProfile.currentDeck(ForceSide.DARK_SIDE).Values.Select(c => c.championId));

		// An existing mission B instance has its id adopted and one occurrence of its champion id
		// dropped from the keep list. It is therefore removed now and re-added later by
		// CreateChampionInstance.
		cachedChampionInstance = userProfile.champions.Values.FirstOrDefault(c => c.championId == missionBChampionIds[0]);
		if (cachedChampionInstance != null)
		{
			tutorialChampionInstanceId = cachedChampionInstance.id;
			championIds.Remove(cachedChampionInstance.championId);
		}

		// The dark deck is emptied, but its champion ids were already collected, so those
		// champions survive.
		userProfile.currentDeck(ForceSide.DARK_SIDE).Clear();
		// Iterates over a copy so removing entries from the dictionary does not break the
		// enumeration.
		foreach (var rarityKvp in userProfile.champions.ToList())
		{
			if (!championIds.Contains(userProfile.champions[rarityKvp.Key].championId))
			{
				userProfile.champions.Remove(rarityKvp.Key);
			}
		}
	}

	public static void CreateChampionInstance()
	{
		var userProfile = UserProfileManager.instance.userProfile;

		// Guards against adding the tutorial instance twice.
		if (userProfile.champions.ContainsKey(tutorialChampionInstanceId))
		{
			Log.Error("Tutorial champion instance was already created!!!");
			return;
		}

		// A restored cached instance keeps its progress and is not charged any badges.
		if (cachedChampionInstance != null)
		{
			userProfile.champions.Add(tutorialChampionInstanceId, cachedChampionInstance);
			return;
		}

		// A fresh instance starts at the champion's starting rarity and base max level, and is
		// post-processed before being stored.
		var championInstance = new ChampionInstance();
		championInstance.id = tutorialChampionInstanceId;
		championInstance.championId = tutorialChampion.id;
		championInstance.rarityId = tutorialChampion.starting_championRarityId;
		championInstance.lastUpdatedTs = TimeUtility.ServerTs;
		championInstance.currentMaxLevel = tutorialChampion.startingRarityDM.baseMaxLevel;
		championInstance.PostProcess();
		championInstance.SetBaseVars();

		userProfile.champions.Add(tutorialChampionInstanceId, championInstance);

		var currencyId = tutorialChampion.badge_currencyId;
		var currencyCount = userProfile.currencies[currencyId];
		// Charges the starting rarity's badge cost, clamped at zero. For example, 30 badges
		// against a cost of 50 leaves 0.
		userProfile.currencies[currencyId] = Mathf.Max(0, currencyCount - tutorialChampion.startingRarityDM.badgesCost);
	}

	public static void UnlockChampionPerk(ChampionRarityDM rarityDM, PerkDM perkDM, CurrencyAmount costDM)
	{
		var userProfile = UserProfileManager.instance.userProfile;

		var championInstance = userProfile.champions.TryGetValue(tutorialChampionInstanceId);
		if (championInstance == null)
		{
			Log.Error("Couldn't find tutorial champion instance!!!!");
			return;
		}

		// Replaces any previously unlocked perks with just this perk, stored under the rarity id.
		championInstance.unlockedPerks = new Dictionary<string, PerkList>();
		championInstance.unlockedPerks.Add(rarityDM.id, new PerkList() {perks = new string[] {perkDM.id}});

		var currencyCount = userProfile.currencies[costDM.currencyId];
		// Deducts the cost, clamped at zero, and then notifies listeners through OnUpdated.
		userProfile.currencies[costDM.currencyId] = Mathf.Max(0, currencyCount - costDM.amount);

		UserProfileManager.instance.OnUpdated();
	}

	public static BankBuyOfferResponseObject PurchaseOffer()
	{
		var userProfile = UserProfileManager.instance.userProfile;

		// Only the first currency alternative is charged.
		var offerCurrency = tutorialOffer.currencyAlternatives[0];
		var currencyCount = userProfile.currencies[offerCurrency.currencyId];
		userProfile.currencies[offerCurrency.currencyId] = Mathf.Max(0, currencyCount - offerCurrency.amount);

		// The response holds the same reward array that tutorialOfferReward holds.
		return new BankBuyOfferResponseObject
		{
			rewardItems = tutorialOfferReward.rewardItems
		};
	}
}
