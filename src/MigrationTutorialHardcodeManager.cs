using System.Collections.Generic;

public class MigrationTutorialHardcodeManager
{
    const string tutorialChampionInstanceId = "M_TutorialChamp";
    const string tutorialChampionId = "HD0001";
    const string tutorialInboxAId = "M_TUTORIAL_INBOX_A";

    public static Inbox tutorialInboxA;
    public static ChampionDM tutorialChampion = null;

    static Dictionary<string, ChampionInstance> backupChampions;
    static Dictionary<string, int> backupCurrencies;

    public static void Init()
    {
        tutorialChampion = ClientDataModel.current.championsDM[tutorialChampionId];

        // Reads the first rarity's first perk, so an empty rarity or perk array throws here.
        CurrencyAmount[] currencyAmountList = tutorialChampion.championRaritiesDM[0].perksDM[0].reqItems;

        // One message per required currency plus one for badges; with 2 required items there are 3
        // messages, index 0 for badges and 1 and 2 for the currencies.
        tutorialInboxA = new Inbox()
        {
            messages = new InboxRecord[currencyAmountList.Length + 1],
        };

        // Badges
        tutorialInboxA.messages[0] = new InboxRecord()
        {
            id = tutorialInboxAId,
            messageSource = MessageSource.GAME_TEAM,
            rewardItem = new RewardItem()
            {
                rewardId = tutorialChampion.badge_currencyId,
                rewardAmount = tutorialChampion.startingRarityDM.badgesCost,
            },
        };

        // Every record shares the same id as the badge message.
        for (int i = 0; i < currencyAmountList.Length; i++)
        {
            tutorialInboxA.messages[i + 1] = new InboxRecord()
            {
                id = tutorialInboxAId,
                messageSource = MessageSource.GAME_TEAM,
                rewardItem = new RewardItem()
                {
                    rewardId = currencyAmountList[i].currencyId,
                    rewardAmount = currencyAmountList[i].amount,
                }
            };
        }
    }

    public static void CleanUserProfile ()
    {
        // The dictionary copy constructor copies the entries, but the ChampionInstance objects
        // themselves are shared with the live profile.
        backupChampions = new Dictionary<string, ChampionInstance>(BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.champions);
        backupCurrencies = new Dictionary<string, int>(BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.currencies);

        BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.champions.Clear();
        // The indexer setter adds the badge key when it is missing.
        BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.currencies[tutorialChampion.badge_currencyId] = 0;
    }

    public static void RestoreUserProfile()
    {
        if (backupChampions != null)
        {
            // The backup dictionary itself becomes the live one, so later profile changes also
            // alter what a second restore would reapply.
            BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.champions = backupChampions;
        }

        if (backupCurrencies != null)
        {
            BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.currencies = backupCurrencies;
        }
    }

    public static void CreateChampionInstance()
    {
        UserProfile userProfile = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile;

        // Prevents a second instance; Dictionary.Add would throw on the duplicate key.
        if (userProfile.champions.ContainsKey(tutorialChampionInstanceId))
        {
            Log.Error("Tutorial champion instance was already created!!!");
            return;
        }

        ChampionInstance championInstance = new ChampionInstance();
        championInstance.id = tutorialChampionInstanceId;
        championInstance.championId = tutorialChampion.id;
        championInstance.rarityId = tutorialChampion.starting_championRarityId;
        championInstance.lastUpdatedTs = TimeUtility.ServerTs;
        championInstance.currentMaxLevel = tutorialChampion.startingRarityDM.baseMaxLevel;
        championInstance.PostProcess();
        championInstance.SetBaseVars();

        userProfile.champions.Add(tutorialChampionInstanceId, championInstance);

        string tutorialBadgeCurrencyId = tutorialChampion.badge_currencyId;
        // The indexer throws KeyNotFoundException if the badge currency is absent; with 5 badges
        // and a cost of 8 the result is 0.
        int getCurrencyAmount = userProfile.currencies[tutorialBadgeCurrencyId];
        userProfile.currencies[tutorialBadgeCurrencyId] = UnityEngine.Mathf.Max(0, getCurrencyAmount - tutorialChampion.startingRarityDM.badgesCost); 
    }

    public static void UnlockChampionPerk(ChampionRarityDM rarityDM, PerkDM perkDM, CurrencyAmount costDM)
    {
        UserProfile userProfile = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile;
        ChampionInstance championInstance = userProfile.champions.TryGetValue(tutorialChampionInstanceId);

        if (championInstance == null)
        {
            Log.Error("Couldn't find tutorial champion instance!!!!");
            return;
        }

        // Replaces the whole unlockedPerks dictionary, so afterwards only this perk of this rarity
        // counts as unlocked.
        championInstance.unlockedPerks = new Dictionary<string, PerkList>();
        championInstance.unlockedPerks.Add(rarityDM.id, new PerkList()
        {
            perks = new[] { perkDM.id }
        });

        int getCurrencyAmount = userProfile.currencies[costDM.currencyId];
        // Same clamp as the badge deduction: 3 owned with a cost of 10 leaves 0.
        userProfile.currencies[costDM.currencyId] = UnityEngine.Mathf.Max(0, getCurrencyAmount - costDM.amount);

        // Listeners are notified here, but CreateChampionInstance makes no such call.
        BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.OnUpdated();
    }
}
