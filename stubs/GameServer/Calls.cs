// Stand-in for the game's server: what each call of the game's SessionManager does to the player.
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;

/// <summary>
/// The calls the server answers, by name: each reads its request, changes the player as far as the
/// client needs to go on (no game rule is rebuilt beyond that), and answers with the response type
/// the client expects, carrying the player's profile.
/// </summary>
public static class Calls
{
	delegate TBase Handler(Player player, byte[] body);

	static readonly Dictionary<string, Handler> handlers = new Dictionary<string, Handler>
	{
		// Session and account
		{ "EndTutorial", delegate(Player p, byte[] b) { p.profile.basicUserData.tutorialEnded = true; return Profile<DefaultResponse>(p); } },
		{ "ChangeName", ChangeName },
		{ "MarkTutorialAsViewed", delegate(Player p, byte[] b) { TutorialMarkAsViewedRequest r = Read<TutorialMarkAsViewedRequest>(b); p.profile.tutorialsViewed = p.profile.tutorialsViewed.Union(r.ids ?? new string[0]).ToArray(); return Profile<DefaultResponse>(p); } },
		{ "UnlockHeroSlot", UnlockHeroSlot },
		{ "GetUser", GetUser },
		{ "LogoutFromFacebook", Acknowledge },
		{ "GetLCDUserAccount", delegate(Player p, byte[] b) { UserGetAccountResponse r = Profile<UserGetAccountResponse>(p); r.payload = Account(p); return r; } },
		{ "NotifyUpgradedGuestAccountUsingFacebook", delegate(Player p, byte[] b) { SocialUpgradeFacebookAccountResponse r = Profile<SocialUpgradeFacebookAccountResponse>(p); r.payload = Account(p); return r; } },
		{ "LoadLCDUserAccount", delegate(Player p, byte[] b) { UserLoadAccountResponse r = Profile<UserLoadAccountResponse>(p); r.payload = p.profile.basicUserData._id.ToString(); return r; } },
		{ "PutLCDUserAccount", delegate(Player p, byte[] b) { p.profile.basicUserData.isGuest = false; return Profile<DefaultResponse>(p); } },

		// Inbox and friends
		{ "GetInbox", GetInbox },
		{ "AcceptRequest", AcceptRequest },
		{ "GetFacebookPlayingFriends", delegate(Player p, byte[] b) { SocialGetPlayingFriendsResponse r = Profile<SocialGetPlayingFriendsResponse>(p); r.payload = p.facebookFriends.ToArray(); return r; } },
		{ "AkkForEnergyRequest", Acknowledge },
		{ "SocialSendEnergyRequest", Acknowledge },

		// Store and items
		{ "BuyOffer", BuyOffer },
		{ "BuyDailyOffer", BuyDailyOffer },
		{ "CooldownDailyOffer", CooldownDailyOffer },
		{ "SellRelic", SellRelic },
		{ "SellItems", SellItems },
		{ "UseUserItems", UseUserItems },
		{ "UseChampionXPItems", UseChampionXPItems },

		// Champions, heroes, towers
		{ "ChampionHire", ChampionHire },
		{ "ChampionPromote", ChampionPromote },
		{ "ChampionIncreaseLuck", ChampionIncreaseLuck },
		{ "UnlockPerk", UnlockPerk },
		{ "TowerEquipRelic", TowerEquipRelic },

		// Missions
		{ "EndMission", EndMission },
		{ "MissionRevive", MissionRevive },
		{ "MissionRaid", MissionRaid },
		{ "MissionRaidRefresh", MissionRaidRefresh },
		{ "GetWorldRankings", GetWorldRankings },

		// Tasks
		{ "BeginTask", BeginTask },
		{ "CancelTask", delegate(Player p, byte[] b) { p.profile.tasks.Remove(Read<TaskCancelRequest>(b).taskId); return Profile<DefaultResponse>(p); } },
		{ "AccelerateTask", AccelerateTask },
		{ "ClaimTask", ClaimTask },
		{ "EndTaskTutorial", EndTaskTutorial },

		// Events
		{ "EventLand", EventLand },
		{ "ArenaLand", delegate(Player p, byte[] b) { ArenaLandResponse r = Profile<ArenaLandResponse>(p); r.payload = new ArenaEventBasicData { decks = p.profile.decks }; return r; } },
		{ "EventGetDailyLeaderboard", EventGetDailyLeaderboard },
		{ "EventGetFriendsLeaderboard", delegate(Player p, byte[] b) { EventGetFriendsLeaderboardResponse r = Profile<EventGetFriendsLeaderboardResponse>(p); r.payload = new UserScore[0]; return r; } },
		{ "ArenaGetDailyLeaderboard", delegate(Player p, byte[] b) { ArenaGetDailyLeaderboardResponse r = Profile<ArenaGetDailyLeaderboardResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "ArenaGetDailyTopRanking", delegate(Player p, byte[] b) { ArenaGetDailyTopRankingResponse r = Profile<ArenaGetDailyTopRankingResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "ArenaGetFriendsRanking", delegate(Player p, byte[] b) { ArenaGetFriendsRankingResponse r = Profile<ArenaGetFriendsRankingResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "EventHistoricalResults", EventHistoricalResults },
		{ "ArenaHistoricalResults", delegate(Player p, byte[] b) { ArenaGetHistoricalResultResponse r = Profile<ArenaGetHistoricalResultResponse>(p); r.payload = new EventHistoricalResult[0]; return r; } },
		{ "EventLastDayRewards", EventLastDayRewards },
		{ "EventChallengeComplete", EventChallengeComplete },
		{ "EventArenaComplete", delegate(Player p, byte[] b) { ArenaCompleteResponse r = Profile<ArenaCompleteResponse>(p); r.payload = new ArenaCompleteResponseObject(); return r; } },
	};

	/// <summary>
	/// Answers one call. Login opens a new session; any other call needs the session cookie of the
	/// last login, else it is refused as an expired session.
	/// </summary>
	public static TBase Handle(Player player, string name, byte[] body, string sessionId)
	{
		if (name == "Login")
		{
			Read<LoginRequest>(body);
			player.LogIn();
			return Profile<LoginResponse>(player);
		}
		if (player.profile == null || sessionId != player.sessionId)
		{
			throw new CallError(ErrorCode.SessionExpired, "No session for this call: " + name);
		}
		Handler handler;
		if (!handlers.TryGetValue(name, out handler))
		{
			throw new CallError(ErrorCode.API, "Unknown call: " + name);
		}
		return handler(player, body);
	}

	static T Read<T>(byte[] body) where T : TBase, new()
	{
		return ThriftUtility.DeserializeBinary<T>(body);
	}

	/// <summary>
	/// A new response carrying the player's profile.
	/// </summary>
	static T Profile<T>(Player player) where T : TBase, new()
	{
		T response = new T();
		typeof(T).GetProperty("user").SetValue(response, player.profile);
		return response;
	}

	static TBase Acknowledge(Player player, byte[] body)
	{
		return Profile<DefaultResponse>(player);
	}

	static void SpendAll(Player player, List<CurrencyAmount> items)
	{
		if (items == null)
		{
			return;
		}
		foreach (CurrencyAmount item in items)
		{
			player.Spend(item.currencyId, item.amount);
		}
	}

	/// <summary>
	/// The player's account as a Facebook sign-in finds it: a guest's is not linked, so the player
	/// may link it (PutLCDUserAccount); a linked one is already linked.
	/// </summary>
	static UserGetAccountResponseObject Account(Player player)
	{
		UserGetAccountResponseObject account = new UserGetAccountResponseObject();
		account.status = player.profile.basicUserData.isGuest ? GetAccountResponseStatus.ASK_LINK : GetAccountResponseStatus.ALREADY_LINKED;
		account.previousAccountName = player.profile.basicUserData.name;
		return account;
	}

	static TBase ChangeName(Player player, byte[] body)
	{
		string name = Read<UserChangeNameRequest>(body).name;
		if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
		{
			throw new CallError(ErrorCode.IncorrectNameLength, "Empty name");
		}
		player.profile.basicUserData.name = name.Trim();
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the hard currency price of the player's next champion slot (the second's, then the
	/// third's) and adds it; there is none past the third.
	/// </summary>
	static TBase UnlockHeroSlot(Player player, byte[] body)
	{
		GeneralConfigDM config = Model(player).generalConfigDM;
		BasicUserData user = player.profile.basicUserData;
		int[] prices = { config.heroSecondSlotPrice, config.heroThirdSlotPrice };
		if (user.championSlots < 1 || user.championSlots > prices.Length)
		{
			throw new CallError(ErrorCode.API, "No champion slot to unlock after " + user.championSlots);
		}
		player.Spend(KnownCurrency.asc.ToString(), prices[user.championSlots - 1]);
		user.championSlots = user.championSlots + 1;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// A player's public data: the player's own, or a friend's; another id is refused.
	/// </summary>
	static TBase GetUser(Player player, byte[] body)
	{
		string userId = Read<UserGetRequest>(body).userId;
		UserGetResponse response = Profile<UserGetResponse>(player);
		if (userId == player.profile.basicUserData._id.ToString())
		{
			response.payload = new User();
			response.payload.name = player.profile.basicUserData.name;
			response.payload.rankPoints = player.profile.basicUserData.playerRankPoints;
		}
		else if (userId == null || !player.friends.TryGetValue(userId, out User friend))
		{
			throw new CallError(ErrorCode.API, "No user " + userId);
		}
		else
		{
			response.payload = friend;
		}
		return response;
	}

	/// <summary>
	/// The inbox when it changed after the time the client holds; no payload otherwise.
	/// </summary>
	static TBase GetInbox(Player player, byte[] body)
	{
		InboxGetResponse response = Profile<InboxGetResponse>(player);
		if (player.inbox.lastUpdate > Read<InboxGetRequest>(body).lastUpdate)
		{
			response.payload = player.inbox;
		}
		return response;
	}

	/// <summary>
	/// Removes the accepted messages and adds their rewards to the player's currencies.
	/// </summary>
	static TBase AcceptRequest(Player player, byte[] body)
	{
		string[] ids = Read<InboxAcceptRequest>(body).ids ?? new string[0];
		List<InboxRecord> kept = new List<InboxRecord>();
		foreach (InboxRecord message in player.inbox.messages)
		{
			if (ids.Contains(message.id))
			{
				if (message.rewardItem != null)
				{
					player.Add(message.rewardItem.rewardId, message.rewardItem.rewardAmount);
				}
			}
			else
			{
				kept.Add(message);
			}
		}
		player.inbox.messages = kept.ToArray();
		player.inbox.lastUpdate = Player.Now;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the offer's price in the chosen currency (as the data model gives it), gives the
	/// currencies of its reward set and counts the purchase. An offer the data model lacks, or a
	/// currency the offer is not sold for, is refused.
	/// </summary>
	static TBase BuyOffer(Player player, byte[] body)
	{
		BankBuyOfferRequest request = Read<BankBuyOfferRequest>(body);
		ClientDataModel model = Model(player);
		StoreOfferDM offer = Row(model.storeDM, request.id);
		if (offer.currencyAlternatives == null || !offer.currencyAlternatives.Any(a => a.currencyId == request.currencyId))
		{
			throw new CallError(ErrorCode.API, "Offer " + offer.id + " is not sold for " + request.currencyId);
		}
		player.Spend(request.currencyId, offer.GetPriceFromCurrency(request.currencyId));
		List<string> duplicates = new List<string>();
		RewardItem[] rewards = player.Reward(model.storeRewardsDM, offer.rewardSetId, duplicates);
		player.Bought(offer.id, 0);
		BankBuyOfferResponse response = Profile<BankBuyOfferResponse>(player);
		response.payload = new BankBuyOfferResponseObject(rewards, duplicates.ToArray());
		return response;
	}

	/// <summary>
	/// Gives a free daily offer's rewards; the offer comes back after its cooldown (in seconds). An
	/// offer the data model lacks is refused.
	/// </summary>
	static TBase BuyDailyOffer(Player player, byte[] body)
	{
		BankBuyFreeOfferRequest request = Read<BankBuyFreeOfferRequest>(body);
		ClientDataModel model = Model(player);
		DailyStoreOfferDM offer = Row(model.dailyStoreDM, request.id);
		Purchase purchase;
		if (player.profile.purchases.TryGetValue(offer.id, out purchase) && purchase.nextAvailabilityTs > Player.Now)
		{
			throw new CallError(ErrorCode.API, "Offer " + offer.id + " is cooling down");
		}
		List<string> duplicates = new List<string>();
		RewardItem[] rewards = player.Reward(model.storeRewardsDM, offer.rewardSetId, duplicates);
		player.Bought(offer.id, Player.Now + offer.cooldownTime * 1000L);
		BankBuyFreeOfferResponse response = Profile<BankBuyFreeOfferResponse>(player);
		response.payload = new BankBuyOfferResponseObject(rewards, duplicates.ToArray());
		return response;
	}

	/// <summary>
	/// Ends a daily offer's cooldown for the offer's cooldown price. An offer or a price currency the
	/// data model lacks, or an offer not taken, is refused.
	/// </summary>
	static TBase CooldownDailyOffer(Player player, byte[] body)
	{
		BankRefreshFreeOfferRequest request = Read<BankRefreshFreeOfferRequest>(body);
		ClientDataModel model = Model(player);
		DailyStoreOfferDM offer = Row(model.dailyStoreDM, request.id);
		Row(model.currenciesDM, offer.currencyId);
		Purchase purchase;
		if (!player.profile.purchases.TryGetValue(offer.id, out purchase))
		{
			throw new CallError(ErrorCode.API, "Offer " + offer.id + " is not cooling down");
		}
		player.Spend(offer.currencyId, offer.amount);
		purchase.nextAvailabilityTs = 0;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Removes the relic and adds its rarity's price in soft currency.
	/// </summary>
	static TBase SellRelic(Player player, byte[] body)
	{
		string relicId = Read<RelicSellRequest>(body).relicId;
		RelicInstance relic;
		if (relicId == null || !player.profile.relics.TryGetValue(relicId, out relic))
		{
			throw new CallError(ErrorCode.API, "No relic " + relicId);
		}
		player.profile.relics.Remove(relicId);
		ClientDataModel model = player.dataModel.model;
		RelicDM relicDM;
		RelicRarityDM rarity;
		if (model != null && model.relicsDM != null && model.relicsDM.TryGetValue(relic.relicId, out relicDM)
			&& model.relicRaritiesDM != null && model.relicRaritiesDM.TryGetValue(relicDM.relicRarity, out rarity))
		{
			player.Add(KnownCurrency.softCurrency.ToString(), rarity.price);
		}
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Refuses a task the data model does not hold; else takes its cost and adds it to the player's
	/// tasks with its champions, ending after its duration.
	/// </summary>
	static TBase BeginTask(Player player, byte[] body)
	{
		TaskBeginRequest request = Read<TaskBeginRequest>(body);
		TaskDM taskDM = Row(Model(player).tasksDM, request.taskId);
		player.Spend(taskDM.currencyId, taskDM.amount);
		Task task = new Task();
		task.taskId = taskDM.id;
		task.champions = request.slots;
		task.endTs = Player.Now + taskDM.durationSeconds * 1000L;
		player.profile.tasks[task.taskId] = task;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// A task of the player's, begun: one the player has not begun is refused.
	/// </summary>
	static Task BegunTask(Player player, string taskId)
	{
		Task task;
		if (taskId == null || !player.profile.tasks.TryGetValue(taskId, out task) || task.endTs == 0)
		{
			throw new CallError(ErrorCode.API, "Task not begun: " + taskId);
		}
		return task;
	}

	/// <summary>
	/// Ends a task that has ended: its champions are free again and it is claimed now. A completed
	/// one gives its reward set and counts, an expired one only counts; a failed one is dropped. A
	/// task claimed as completed or expired before its end is refused.
	/// </summary>
	static TBase ClaimTask(Player player, byte[] body)
	{
		TaskClaimRequest request = Read<TaskClaimRequest>(body);
		Task task = BegunTask(player, request.taskId);
		TaskClaimResponse response = Profile<TaskClaimResponse>(player);
		response.payload = new RewardItem[0];
		if (request.status == TaskClaimStatus.FAILED)
		{
			player.profile.tasks.Remove(task.taskId);
			return response;
		}
		if (task.endTs > Player.Now)
		{
			throw new CallError(ErrorCode.API, "Task " + task.taskId + " has not ended");
		}
		if (request.status == TaskClaimStatus.COMPLETED)
		{
			ClientDataModel model = Model(player);
			response.payload = player.Reward(model.taskRewardSetsDM, Row(model.tasksDM, task.taskId).guaranteed_RewardSetId);
		}
		task.champions = new TaskChampionSlot[0];
		task.claimTs = Player.Now;
		task.timesCompleted = task.timesCompleted + 1;
		return response;
	}

	/// <summary>
	/// Shortens a task in progress by the accelerator's time (to its end at most): one the player
	/// holds is used, else its price is taken.
	/// </summary>
	static TBase AccelerateTask(Player player, byte[] body)
	{
		TaskAccelerateRequest request = Read<TaskAccelerateRequest>(body);
		Task task = BegunTask(player, request.taskId);
		AcceleratorDM accelerator = Row(Model(player).acceleratorsDM, request.acceleratorId);
		long now = Player.Now;
		if (task.endTs <= now)
		{
			throw new CallError(ErrorCode.API, "Task " + task.taskId + " is not in progress");
		}
		if (player.Amount(accelerator.id) > 0)
		{
			player.Add(accelerator.id, -1);
		}
		else
		{
			player.Spend(accelerator.currencyId, accelerator.price);
		}
		task.endTs = Math.Max(now, task.endTs - accelerator.timeReducedInMin * 60 * 1000L);
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// The task tutorial's end gives the tutorial's reward set and records the tutorial as seen.
	/// </summary>
	static TBase EndTaskTutorial(Player player, byte[] body)
	{
		Read<TaskEndTutorialRequest>(body);
		ClientDataModel model = Model(player);
		player.Reward(model.taskRewardSetsDM, model.generalConfigDM.firstTaskTutorial_RewardSetId);
		player.profile.tutorialsViewed = player.profile.tutorialsViewed.Union(new[] { TaskTutorialHardcodeManager.tutorialTaskId }).ToArray();
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the items and adds their price in the currency they sell for.
	/// </summary>
	static TBase SellItems(Player player, byte[] body)
	{
		CurrencyAmount item = Read<ItemSellRequest>(body).item;
		CurrencyDM currency = Row(Model(player).currenciesDM, item.currencyId);
		player.Spend(item.currencyId, item.amount);
		player.Add(currency.sell_CurrencyId, currency.sellAmount * item.amount);
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the items and gives the player their rank xp.
	/// </summary>
	static TBase UseUserItems(Player player, byte[] body)
	{
		List<CurrencyAmount> items = Read<UserUseItemsRequest>(body).items;
		int xp = items.Sum(item => Row(Model(player).rankXPItemsDM, item.currencyId).xpAmount * item.amount);
		SpendAll(player, items);
		player.profile.basicUserData.playerRankPoints = player.profile.basicUserData.playerRankPoints + xp;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the items and gives the champion their xp.
	/// </summary>
	static TBase UseChampionXPItems(Player player, byte[] body)
	{
		ChampionUseXPItemsRequest request = Read<ChampionUseXPItemsRequest>(body);
		ChampionInstance champion = Champion(player, request.championInstanceId);
		int xp = request.items.Sum(item => Row(Model(player).championXPItemsDM, item.currencyId).xpAmount * item.amount);
		SpendAll(player, request.items);
		champion.xp = champion.xp + xp;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the champion's badges for its starting rarity and adds it to the player's champions.
	/// </summary>
	static TBase ChampionHire(Player player, byte[] body)
	{
		ClientDataModel model = Model(player);
		ChampionDM championDM = Row(model.championsDM, Read<ChampionHireRequest>(body).championDefId);
		if (player.profile.champions.Values.Any(c => c.championId == championDM.id))
		{
			throw new CallError(ErrorCode.API, "Champion already hired: " + championDM.id);
		}
		ChampionRarityDM rarity = Row(model.championRaritiesDM, championDM.starting_championRarityId);
		player.Spend(championDM.badge_currencyId, rarity.badgesCost);
		player.Hire(championDM);
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the badges of the champion's next rarity and raises it to that rarity.
	/// </summary>
	static TBase ChampionPromote(Player player, byte[] body)
	{
		ClientDataModel model = Model(player);
		ChampionInstance champion = Champion(player, Read<ChampionPromoteRequest>(body).championId);
		ChampionDM championDM = Row(model.championsDM, champion.championId);
		int level = Row(model.championRaritiesDM, champion.rarityId).rarityLevel;
		ChampionRarityDM next = championDM.championRarityIds.Select(id => Row(model.championRaritiesDM, id)).FirstOrDefault(r => r.rarityLevel == level + 1);
		if (next == null)
		{
			throw new CallError(ErrorCode.API, "No rarity above " + champion.rarityId);
		}
		player.Spend(championDM.badge_currencyId, next.badgesCost);
		champion.rarityId = next.id;
		champion.currentMaxLevel = next.baseMaxLevel;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the badges of the champion's luck tier (the one with the highest minimum at or below
	/// its luck) and raises its luck by the tier's increase, up to the cap.
	/// </summary>
	static TBase ChampionIncreaseLuck(Player player, byte[] body)
	{
		ClientDataModel model = Model(player);
		ChampionInstance champion = Champion(player, Read<ChampionIncreaseLuckRequest>(body).championId);
		float maxLuck = model.entitiesControlVarsDM.championsBaseMaxLuck;
		ChampionLuckIncreaseDM tier = model.championsLuckIncreaseDM.Values.Where(t => t.minLuck <= champion.luck).OrderBy(t => t.minLuck).LastOrDefault();
		if (tier == null || champion.luck >= maxLuck)
		{
			throw new CallError(ErrorCode.API, "No luck increase for " + champion.id);
		}
		player.Spend(Row(model.championsDM, champion.championId).badge_currencyId, tier.cost);
		champion.luck = Math.Min(maxLuck, champion.luck + tier.luckIncrease);
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Takes the perk's required items and adds it to the unlocked perks of the champion's rarity.
	/// </summary>
	static TBase UnlockPerk(Player player, byte[] body)
	{
		ChampionUnlockPerkRequest request = Read<ChampionUnlockPerkRequest>(body);
		ChampionInstance champion = Champion(player, request.championInstanceId);
		SpendAll(player, Row(Model(player).perksDM, request.perkId).reqItems.ToList());
		if (champion.unlockedPerks == null)
		{
			champion.unlockedPerks = new Dictionary<string, PerkList>();
		}
		PerkList perks;
		if (!champion.unlockedPerks.TryGetValue(request.rarityId, out perks) || perks.perks == null)
		{
			perks = new PerkList();
			perks.perks = new string[0];
			champion.unlockedPerks[request.rarityId] = perks;
		}
		perks.perks = perks.perks.Union(new[] { request.perkId }).ToArray();
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Sets the relics of a tower class on a side (on both sides when none is given).
	/// </summary>
	static TBase TowerEquipRelic(Player player, byte[] body)
	{
		TowerEquipRelicRequest request = Read<TowerEquipRelicRequest>(body);
		foreach (RelicEquipSlot slot in request.relics)
		{
			if (!player.profile.relics.ContainsKey(slot.relicId))
			{
				throw new CallError(ErrorCode.API, "No relic " + slot.relicId);
			}
		}
		foreach (KeyValuePair<ForceSide, ForceSideTowers> side in player.profile.towers)
		{
			if (request.forceSide != ForceSide.NONE && side.Key != request.forceSide)
			{
				continue;
			}
			TowerClassInfo tower = side.Value.towers.FirstOrDefault(t => t.id == request.towerClass);
			if (tower == null)
			{
				throw new CallError(ErrorCode.API, "No tower class " + request.towerClass);
			}
			tower.relics = request.relics.ToArray();
		}
		return Profile<DefaultResponse>(player);
	}

	static ChampionInstance Champion(Player player, string id)
	{
		ChampionInstance champion;
		if (id == null || !player.profile.champions.TryGetValue(id, out champion))
		{
			throw new CallError(ErrorCode.API, "No champion " + id);
		}
		return champion;
	}

	/// <summary>
	/// The data model the calls that read it need; without one they are refused.
	/// </summary>
	static ClientDataModel Model(Player player)
	{
		if (player.dataModel.model == null)
		{
			throw new CallError(ErrorCode.API, "No data model");
		}
		return player.dataModel.model;
	}

	/// <summary>
	/// A row of a data model table; a call naming a row the table lacks is refused.
	/// </summary>
	static T Row<T>(Dictionary<string, T> table, string id)
	{
		T row;
		if (id == null || table == null || !table.TryGetValue(id, out row))
		{
			throw new CallError(ErrorCode.API, "Not in the data model: " + id);
		}
		return row;
	}

	/// <summary>
	/// Ends a mission played at the request's difficulty: takes the mission's energy at that
	/// difficulty and records the enemies seen. A win gives the difficulty's reward set, and its first
	/// clear's while the difficulty has not been won, and records the progress: the stars from the
	/// lives left against the mission's thresholds, the difficulty reached (a higher one starts its
	/// stars again) and the best score. Without a data model only the progress is recorded, with every
	/// star; a mission or a difficulty the data model lacks is refused.
	/// </summary>
	static TBase EndMission(Player player, byte[] body)
	{
		MissionCompleteRequest request = Read<MissionCompleteRequest>(body);
		int difficulty = Math.Max(1, request.difficulty);
		ClientDataModel model = player.dataModel.model;
		MissionDM mission = null;
		MissionInfoObjectDM info = null;
		if (model != null)
		{
			mission = Row(model.missionsDM, request.missionId);
			info = Row(model.missionsInfoDM, mission.id).info.FirstOrDefault(i => i.difficulty == difficulty);
			if (info == null)
			{
				throw new CallError(ErrorCode.API, "No difficulty " + difficulty + " for " + mission.id);
			}
			player.SpendEnergy(info.energyCost);
		}
		player.revives = 0;
		if (request.seenEnemies != null)
		{
			player.profile.enemiesCollection = player.profile.enemiesCollection.Union(request.seenEnemies).ToArray();
		}
		if (request.result == MissionResult.WIN)
		{
			int stars = mission == null ? 3 : 1 + (request.lives > mission.twoStarsRatingCondition ? 1 : 0) + (request.lives > mission.threeStarsRatingCondition ? 1 : 0);
			MissionProgress progress;
			player.profile.missions.TryGetValue(request.missionId, out progress);
			if (info != null)
			{
				player.Reward(model.missionRewardSetsDM, info.rewardSetId);
				if (progress == null || progress.difficulty < difficulty)
				{
					player.Reward(model.missionRewardSetsDM, info.firstTimeClear_RewardSetId);
				}
			}
			if (progress == null)
			{
				progress = new MissionProgress();
				progress.id = request.missionId;
				progress.difficulty = 0;
				progress.score = 0;
				player.profile.missions[request.missionId] = progress;
			}
			if (progress.difficulty < difficulty)
			{
				progress.difficulty = difficulty;
				progress.starsAmount = StarsAmount.ONE;
			}
			if (progress.difficulty == difficulty)
			{
				progress.starsAmount = (StarsAmount)Math.Max((int)progress.starsAmount, stars - 1);
			}
			progress.score = Math.Max(progress.score, request.lives);
		}

		MissionCompletePayload payload = new MissionCompletePayload();
		payload.heroPoints = 0;
		payload.towerPoints = 0;
		payload.multi1 = 1f;
		payload.multi2 = 1f;
		payload.firstWinMultiplier = 1f;
		payload.totalPoints = 0;
		payload.rouletteRewards = new RewardItem[0];
		MissionCompleteResponse response = Profile<MissionCompleteResponse>(player);
		response.payload = payload;
		return response;
	}

	/// <summary>
	/// Takes the price of the mission's next revive (the data model's revives in their order); the
	/// count starts again at the mission's end.
	/// </summary>
	static TBase MissionRevive(Player player, byte[] body)
	{
		Read<MissionReviveRequest>(body);
		ClientDataModel model = player.dataModel.model;
		if (model != null && model.missionRevivesDM != null)
		{
			MissionReviveDM revive = model.missionRevivesDM.Values.OrderBy(r => r.sortIndex).ElementAtOrDefault(player.revives);
			if (revive == null)
			{
				throw new CallError(ErrorCode.API, "No revive left");
			}
			player.Spend(revive.currencyId, revive.price);
		}
		player.revives++;
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// Raids a won mission at a difficulty once a ticket: takes the tickets (the data model names
	/// their currency) and the difficulty's energy for each, gives the difficulty's reward set and raid
	/// reward set for each, and counts the raids of the period (which starts at its first raid). Raids
	/// past the difficulty's daily limit are refused.
	/// </summary>
	static TBase MissionRaid(Player player, byte[] body)
	{
		MissionRaidRequest request = Read<MissionRaidRequest>(body);
		ClientDataModel model = Model(player);
		MissionInfoObjectDM info = Row(model.missionsInfoDM, request.missionId).info.FirstOrDefault(i => i.difficulty == request.difficulty);
		MissionProgress progress;
		if (info == null || request.tickets < 1 || !player.profile.missions.TryGetValue(request.missionId, out progress))
		{
			throw new CallError(ErrorCode.API, "No raid of " + request.missionId + " at difficulty " + request.difficulty);
		}
		if (progress.raided == null)
		{
			progress.raided = new Dictionary<string, MissionRaid>();
		}
		long now = Player.Now;
		MissionRaid raids;
		if (!progress.raided.TryGetValue(request.difficulty.ToString(), out raids) || raids.firstTs + model.missionsControlVarsDM.missionRaidPeriodInHours * 3600 * 1000 < now)
		{
			raids = new MissionRaid { firstTs = now, times = 0 };
		}
		if (raids.times + request.tickets > info.raidDailyLimit)
		{
			throw new CallError(ErrorCode.API, "No raids left of " + request.missionId + " at difficulty " + request.difficulty);
		}
		player.Spend(model.missionsControlVarsDM.missionRaid_CurrencyId, request.tickets);
		player.SpendEnergy(info.energyCost * request.tickets);
		List<RewardItem> rewards = new List<RewardItem>();
		for (int i = 0; i < request.tickets; i++)
		{
			rewards.AddRange(player.Reward(model.missionRewardSetsDM, info.rewardSetId));
			rewards.AddRange(player.Reward(model.missionRewardSetsDM, info.raidXP_RewardSetId));
		}
		raids.times = raids.times + request.tickets;
		progress.raided[request.difficulty.ToString()] = raids;
		MissionRaidResponse response = Profile<MissionRaidResponse>(player);
		response.payload = rewards.GroupBy(r => new { r.rewardId, r.rewardType })
			.Select(g => new RewardItem { rewardId = g.Key.rewardId, rewardType = g.Key.rewardType, rewardAmount = g.Sum(r => r.rewardAmount) }).ToArray();
		return response;
	}

	/// <summary>
	/// Takes the raid refresh's price and starts the mission's raids at the difficulty again.
	/// </summary>
	static TBase MissionRaidRefresh(Player player, byte[] body)
	{
		MissionRaidRefreshRequest request = Read<MissionRaidRefreshRequest>(body);
		MissionsControlVarsDM vars = Model(player).missionsControlVarsDM;
		MissionProgress progress;
		if (!player.profile.missions.TryGetValue(request.missionId, out progress))
		{
			throw new CallError(ErrorCode.API, "No raids of " + request.missionId);
		}
		player.Spend(vars.missionRaidRefresh_CurrencyId, vars.missionRaidRefreshCurrencyAmount);
		if (progress.raided != null)
		{
			progress.raided.Remove(request.difficulty.ToString());
		}
		return Profile<DefaultResponse>(player);
	}

	/// <summary>
	/// The world's leaderboards: the server knows no other player, so each of the world's missions
	/// the player has won has a top board of the player alone, and no friends board.
	/// </summary>
	static TBase GetWorldRankings(Player player, byte[] body)
	{
		string worldId = Read<RankingWorldRankingsRequest>(body).worldId;
		BasicUserData user = player.profile.basicUserData;
		WorldDM world = Model(player).worldsDM.TryGetValue(worldId);
		List<MissionLeaderboard> top = new List<MissionLeaderboard>();
		if (world != null)
		{
			foreach (MissionDef def in world.missionDefs)
			{
				foreach (string missionId in new[] { def.lightSide_missionId, def.darkSide_missionId })
				{
					MissionProgress progress;
					if (missionId != null && player.profile.missions.TryGetValue(missionId, out progress))
					{
						top.Add(new MissionLeaderboard { missionId = missionId, scores = new[] { new UserScoreSmall { userId = user._id.ToString(), score = progress.score, rankPosition = 1 } } });
					}
				}
			}
		}
		WorldLeaderboards leaderboards = new WorldLeaderboards();
		leaderboards.worldId = worldId;
		leaderboards.friends = new MissionLeaderboard[0];
		leaderboards.topUsers = top.ToArray();
		leaderboards.usersData = top.Count == 0 ? new FriendDataSmall[0] : new[] { new FriendDataSmall { userId = user._id.ToString(), name = user.name } };
		RankingWorldRankingsResponse response = Profile<RankingWorldRankingsResponse>(player);
		response.payload = leaderboards;
		return response;
	}

	/// <summary>
	/// The challenge event's day that is on now, the player's bracket (bronze) and the event's
	/// challenges, one per difficulty in their order.
	/// </summary>
	static TBase EventLand(Player player, byte[] body)
	{
		string eventId = Read<EventLandRequest>(body).eventId;
		ChallengeEventBasicData data = new ChallengeEventBasicData();
		EventDayDM today = Today(player, eventId);
		data.dayId = today == null ? null : today.id;
		data.currentBracket = (int)Bracket.BRONZE;
		data.currentChallenges = Challenges(player);
		data.frenzyEndTs = 0;
		data.frenzyMultiplier = 1;
		EventLandResponse response = Profile<EventLandResponse>(player);
		response.payload = data;
		return response;
	}

	/// <summary>
	/// The event's challenges, one per difficulty: the data model's in the order of their ids.
	/// </summary>
	static Dictionary<ChallengeDifficulty, string> Challenges(Player player)
	{
		Dictionary<ChallengeDifficulty, string> challenges = new Dictionary<ChallengeDifficulty, string>();
		ChallengeDifficulty[] difficulties = (ChallengeDifficulty[])Enum.GetValues(typeof(ChallengeDifficulty));
		string[] ids = Model(player).challengesDM.Keys.OrderBy(id => id).ToArray();
		for (int i = 0; i < ids.Length && i < difficulties.Length; i++)
		{
			challenges[difficulties[i]] = ids[i];
		}
		return challenges;
	}

	/// <summary>
	/// A challenge's end: a won one adds its points, times its difficulty's multiplier, to the
	/// player's points of the event's day that is on. A challenge the data model lacks, or one
	/// ended when no day of the event is on, is refused.
	/// </summary>
	static TBase EventChallengeComplete(Player player, byte[] body)
	{
		EventChallengeCompleteRequest request = Read<EventChallengeCompleteRequest>(body);
		ClientDataModel model = Model(player);
		ChallengeDM challenge = Row(model.challengesDM, request.challengeId);
		EventDayDM today = Today(player, request.eventId);
		if (today == null)
		{
			throw new CallError(ErrorCode.OutOfEventChallengeComplete, "No day of " + request.eventId + " is on");
		}
		if (request.result == MissionResult.WIN)
		{
			float points = challenge.points;
			KeyValuePair<ChallengeDifficulty, string> slot = Challenges(player).FirstOrDefault(c => c.Value == challenge.id);
			EventPointsDifficultyMultiplierDM multiplier;
			if (slot.Value != null && model.eventPointsDifficultyMultipliersDM.TryGetValue((int)slot.Key, out multiplier))
			{
				points *= multiplier.multiplier;
			}
			player.eventPoints[today.id] = player.eventPoints.TryGetValue(today.id) + (int)points;
		}
		EventChallengeCompleteResponse response = Profile<EventChallengeCompleteResponse>(player);
		response.payload = new EventChallengeCompleteResponseObject();
		return response;
	}

	/// <summary>
	/// The day's board: the server knows no other player, so the player alone, first, with the
	/// points won on the day that is on.
	/// </summary>
	static TBase EventGetDailyLeaderboard(Player player, byte[] body)
	{
		EventDayDM today = Today(player, Read<EventGetDailyLeaderboardRequest>(body).eventId);
		BasicUserData user = player.profile.basicUserData;
		EventGetDailyLeaderboardResponse response = Profile<EventGetDailyLeaderboardResponse>(player);
		int points = today == null ? 0 : player.eventPoints.TryGetValue(today.id);
		response.payload = new[] { new UserScore { userId = user._id.ToString(), name = user.name, score = points, rankPosition = 1 } };
		return response;
	}

	/// <summary>
	/// The player's result on each of the event's days that has ended: first of its bronze bracket.
	/// </summary>
	static TBase EventHistoricalResults(Player player, byte[] body)
	{
		List<EventDayDM> days = EventDays(player, Read<EventGetHistoricalResultRequest>(body).eventId);
		EventGetHistoricalResultResponse response = Profile<EventGetHistoricalResultResponse>(player);
		response.payload = days.Where(d => DayEnded(player, d, days))
			.Select(d => new ChallengeHistoricalResult { dayId = d.id, ranking = 1, points = player.eventPoints.TryGetValue(d.id), bracket = Bracket.BRONZE }).ToArray();
		return response;
	}

	/// <summary>
	/// An ended day's rewards, those of the bracket's tier that holds the player's rank (first of
	/// bronze): added to the player's currencies the first time they are asked for, shown every time.
	/// A day that has not ended has none: no payload.
	/// </summary>
	static TBase EventLastDayRewards(Player player, byte[] body)
	{
		string dayId = Read<EventGetLastDayRewardsRequest>(body).dayId;
		ClientDataModel model = Model(player);
		EventGetLastDayRewardsResponse response = Profile<EventGetLastDayRewardsResponse>(player);
		EventDayDM day = model.eventDaysDM.TryGetValue(dayId);
		if (day == null || !DayEnded(player, day, EventDays(player, day.eventId)))
		{
			return response;
		}
		List<RewardItem> rewards = new List<RewardItem>();
		EventDayBracketRewardsDM bracket = model.eventDayBracketRewardsDM.Values.FirstOrDefault(b => b.eventDayId == dayId && b.bracket == Bracket.BRONZE);
		EventDayBracketRewardsTierDM tier = bracket == null ? null : bracket.eventDayBracketRewardsTiersDM.FirstOrDefault(t => t.topRank <= 1 && 1 <= t.bottomRank);
		RewardSetDM set = tier == null ? null : model.eventRewardSetDM.TryGetValue(tier.rewardSetId);
		if (set != null)
		{
			rewards.AddRange(set.rewardItems);
		}
		if (player.claimedEventDays.Add(dayId))
		{
			foreach (RewardItem reward in rewards.Where(r => r.rewardType == RewardType.CURRENCY))
			{
				player.Add(reward.rewardId, reward.rewardAmount);
			}
		}
		response.payload = new EventCollectedData { change = false, bracket = Bracket.BRONZE, rewards = rewards.ToArray() };
		return response;
	}

	/// <summary>
	/// The event's days in their order; day i (from 0) runs from the event's start plus i day
	/// lengths to the start of the next.
	/// </summary>
	static List<EventDayDM> EventDays(Player player, string eventId)
	{
		return Model(player).eventDaysDM.Values.Where(d => d.eventId == eventId).OrderBy(d => d.order).ToList();
	}

	/// <summary>
	/// The event's day that is on now, or null.
	/// </summary>
	static EventDayDM Today(Player player, string eventId)
	{
		List<EventDayDM> days = EventDays(player, eventId);
		return days.FirstOrDefault(d => DayStarted(player, d, days) && !DayEnded(player, d, days));
	}

	static long DayStartTs(Player player, EventDayDM day, List<EventDayDM> days, int offset)
	{
		SWTDEventDM ev = player.dataModel.model.eventsDM[day.eventId];
		return ev.startTimeTs + (days.IndexOf(day) + offset) * ev.dayDurationSeconds * 1000;
	}

	static bool DayStarted(Player player, EventDayDM day, List<EventDayDM> days)
	{
		return DayStartTs(player, day, days, 0) <= Player.Now;
	}

	static bool DayEnded(Player player, EventDayDM day, List<EventDayDM> days)
	{
		return DayStartTs(player, day, days, 1) <= Player.Now;
	}
}
