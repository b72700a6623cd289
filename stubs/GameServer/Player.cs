// Stand-in for the game's server: the one player it keeps.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The one player the server keeps in memory: the profile made at the first login, the inbox, the
/// friends, the event days whose rewards it has collected and the points of each day, and the
/// session id of the last login.
/// </summary>
public class Player
{
	public const int StartingSoftCurrency = 1000;
	/// <summary>
	/// The hard currency is the platform wallet's, whose amount the client keeps: a new player holds none.
	/// </summary>
	public const int StartingHardCurrency = 0;
	public const int StartingEnergy = 30;
	public const int WelcomeGift = 50;

	public readonly DataModelSource dataModel;
	public UserProfile profile;
	public string sessionId;
	public Inbox inbox;
	/// <summary>
	/// The other players the server knows as the player's friends, by user id, with their public data.
	/// </summary>
	public readonly Dictionary<string, User> friends = new Dictionary<string, User>();
	/// <summary>
	/// Those of them who are the player's Facebook friends, as Facebook and the server's players give them.
	/// </summary>
	public readonly List<FriendData> facebookFriends = new List<FriendData>();
	public readonly HashSet<string> claimedEventDays = new HashSet<string>();
	/// <summary>
	/// The event points the player has won on each event day, by day id.
	/// </summary>
	public readonly Dictionary<string, int> eventPoints = new Dictionary<string, int>();
	/// <summary>
	/// The revives taken in the mission being played.
	/// </summary>
	public int revives;
	/// <summary>
	/// Whether the profile made at the first login is a player's who came from the old game.
	/// </summary>
	public bool migrated;

	public Player(DataModelSource dataModel)
	{
		this.dataModel = dataModel;
	}

	/// <summary>
	/// How far the server's clock runs ahead of the machine's (0 on a new server; a test moves it on).
	/// </summary>
	public static long clockAhead;

	public static long Now
	{
		get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + clockAhead; }
	}

	/// <summary>
	/// Opens a new session; the profile is made the first time.
	/// </summary>
	public void LogIn()
	{
		sessionId = Guid.NewGuid().ToString("N");
		if (profile != null)
		{
			return;
		}

		long now = Now;
		BasicUserData basicUserData = new BasicUserData();
		basicUserData._id = 1000000 + now % 1000000;
		basicUserData.name = string.Empty;
		basicUserData.isGuest = true;
		basicUserData.isNewUser = true;
		basicUserData.playerRankPoints = 0;
		basicUserData.championSlots = 1;
		basicUserData.tutorialEnded = false;
		basicUserData.migrated = migrated;
		basicUserData.registrationTs = now;
		basicUserData.lastEnergyRefilledTs = now;

		HeroDecks decks = new HeroDecks();
		decks.lightSide = new string[0];
		decks.darkSide = new string[0];

		profile = new UserProfile();
		profile.basicUserData = basicUserData;
		profile.currencies = new Dictionary<string, int>
		{
			{ KnownCurrency.softCurrency.ToString(), StartingSoftCurrency },
			{ KnownCurrency.asc.ToString(), StartingHardCurrency },
			{ KnownCurrency.playingEnergy.ToString(), StartingEnergy }
		};
		profile.decks = decks;
		profile.missions = new Dictionary<string, MissionProgress>();
		profile.relics = new Dictionary<string, RelicInstance>();
		profile.towers = new Dictionary<ForceSide, ForceSideTowers>
		{
			{ ForceSide.LIGHT_SIDE, StartingTowers() },
			{ ForceSide.DARK_SIDE, StartingTowers() }
		};
		profile.enemiesCollection = new string[0];
		profile.achievements = new Dictionary<string, Achievement>();
		profile.purchases = new Dictionary<string, Purchase>();
		profile.tutorialsViewed = new string[0];
		profile.champions = new Dictionary<string, ChampionInstance>();
		profile.tasks = new Dictionary<string, Task>();
		profile.stepUpPurchases = new Dictionary<string, StepUpPurchase>();

		// A new player finds a welcome gift in the inbox.
		inbox = new Inbox();
		inbox.lastUpdate = now;
		inbox.messages = new[]
		{
			new InboxRecord
			{
				id = "WELCOME",
				inboxType = InboxType.REWARD,
				messageSource = MessageSource.GAME_TEAM,
				rewardItem = new RewardItem { rewardId = KnownCurrency.softCurrency.ToString(), rewardType = RewardType.CURRENCY, rewardAmount = WelcomeGift },
				userName = string.Empty
			}
		};
	}

	/// <summary>
	/// A side's towers at the start: level 1, every tower class that has a base tower in the data
	/// model, no relics.
	/// </summary>
	ForceSideTowers StartingTowers()
	{
		List<TowerClassInfo> classes = new List<TowerClassInfo>();
		if (dataModel.model != null)
		{
			foreach (TowerDM tower in dataModel.model.towersDM.Values)
			{
				if (string.IsNullOrEmpty(tower.required_TowerId) && !classes.Exists(c => c.id == tower.towerClass))
				{
					classes.Add(new TowerClassInfo { id = tower.towerClass, relics = new RelicEquipSlot[0] });
				}
			}
		}
		return new ForceSideTowers { level = 1, xp = 0, towers = classes.ToArray() };
	}

	public int Amount(string currencyId)
	{
		int amount;
		profile.currencies.TryGetValue(currencyId, out amount);
		return amount;
	}

	/// <summary>
	/// Adds to (or, with a negative amount, takes from) a currency; it never goes below zero.
	/// </summary>
	public void Add(string currencyId, int amount)
	{
		profile.currencies[currencyId] = Math.Max(0, Amount(currencyId) + amount);
	}

	/// <summary>
	/// Takes a price; a player who has less is refused.
	/// </summary>
	public void Spend(string currencyId, int price)
	{
		if (price <= 0)
		{
			return;
		}
		if (Amount(currencyId) < price)
		{
			throw new CallError(ErrorCode.API, string.Format("Not enough {0}: {1} < {2}", currencyId, Amount(currencyId), price));
		}
		Add(currencyId, -price);
	}

	/// <summary>
	/// Gives the currencies and champions of a reward set of the table (none when it lacks the set), and hands its
	/// rewards; a champion held already is given as its badges instead, and told among the duplicates rather than the
	/// rewards.
	/// </summary>
	public RewardItem[] Reward(Dictionary<string, RewardSetDM> table, string rewardSetId, List<string> duplicates = null)
	{
		RewardSetDM rewards;
		if (rewardSetId == null || table == null || !table.TryGetValue(rewardSetId, out rewards))
		{
			return new RewardItem[0];
		}
		List<RewardItem> given = new List<RewardItem>();
		foreach (RewardItem reward in rewards.rewardItems)
		{
			if (reward.rewardType == RewardType.CURRENCY)
			{
				Add(reward.rewardId, reward.rewardAmount);
			}
			ChampionDM champion;
			if (reward.rewardType == RewardType.CHAMPION && dataModel.model.championsDM.TryGetValue(reward.rewardId, out champion))
			{
				if (profile.champions.Values.Any(c => c.championId == champion.id))
				{
					Add(champion.badge_currencyId, champion.duplicateConversionBadges);
					if (duplicates != null)
					{
						duplicates.Add(champion.id);
					}
					continue;
				}
				Hire(champion);
			}
			given.Add(reward);
		}
		return given.ToArray();
	}

	/// <summary>
	/// Adds a champion to the player's champions, at its starting rarity.
	/// </summary>
	public void Hire(ChampionDM championDM)
	{
		ChampionRarityDM rarity = dataModel.model.championRaritiesDM[championDM.starting_championRarityId];
		ChampionInstance champion = new ChampionInstance();
		champion.id = "CI_" + championDM.id;
		champion.championId = championDM.id;
		champion.rarityId = rarity.id;
		champion.xp = 0;
		champion.luck = championDM.baseLuck;
		champion.currentMaxLevel = rarity.baseMaxLevel;
		champion.unlockedPerks = new Dictionary<string, PerkList>();
		champion.lastUpdatedTs = Now;
		profile.champions[champion.id] = champion;
	}

	/// <summary>
	/// Takes a mission's energy, after adding the points recharged since the last refill as the client
	/// counts them (one a period, up to the player's rank's cap); a player who has less is refused.
	/// </summary>
	public void SpendEnergy(int cost)
	{
		ClientDataModel model = dataModel.model;
		BasicUserData user = profile.basicUserData;
		string energy = KnownCurrency.playingEnergy.ToString();
		long period = model.generalConfigDM.missionEnergyReplenishRate;
		int cap = model.playerRankRequirementsDM.Values.Where(r => r.cumulativePlayerRankXP <= user.playerRankPoints).OrderBy(r => r.cumulativePlayerRankXP).Select(r => r.maxEnergyCap).LastOrDefault();
		long now = Now;
		if (Amount(energy) >= cap || period <= 0)
		{
			// A full bar does not recharge: the next refill is counted from now.
			user.lastEnergyRefilledTs = now;
		}
		else
		{
			long recharges = (now - user.lastEnergyRefilledTs) / period;
			user.lastEnergyRefilledTs = user.lastEnergyRefilledTs + recharges * period;
			profile.currencies[energy] = (int)Math.Min(cap, Amount(energy) + recharges);
		}
		Spend(energy, cost);
	}

	/// <summary>
	/// Counts a purchase of an offer, available again from the given time.
	/// </summary>
	public void Bought(string offerId, long nextAvailabilityTs)
	{
		Purchase purchase;
		if (!profile.purchases.TryGetValue(offerId, out purchase))
		{
			purchase = new Purchase();
			purchase.offerId = offerId;
			profile.purchases[offerId] = purchase;
		}
		purchase.amount++;
		purchase.nextAvailabilityTs = nextAvailabilityTs;
	}
}
