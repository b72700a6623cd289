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
		{ "UnlockHeroSlot", delegate(Player p, byte[] b) { p.profile.basicUserData.championSlots = p.profile.basicUserData.championSlots + 1; return Profile<DefaultResponse>(p); } },
		{ "GetUser", GetUser },
		{ "LogoutFromFacebook", Acknowledge },
		{ "GetLCDUserAccount", delegate(Player p, byte[] b) { UserGetAccountResponse r = Profile<UserGetAccountResponse>(p); r.payload = Linked(p); return r; } },
		{ "NotifyUpgradedGuestAccountUsingFacebook", delegate(Player p, byte[] b) { SocialUpgradeFacebookAccountResponse r = Profile<SocialUpgradeFacebookAccountResponse>(p); r.payload = Linked(p); return r; } },
		{ "LoadLCDUserAccount", delegate(Player p, byte[] b) { UserLoadAccountResponse r = Profile<UserLoadAccountResponse>(p); r.payload = p.profile.basicUserData._id.ToString(); return r; } },
		{ "PutLCDUserAccount", Acknowledge },

		// Inbox and friends
		{ "GetInbox", GetInbox },
		{ "AcceptRequest", AcceptRequest },
		{ "GetFacebookPlayingFriends", delegate(Player p, byte[] b) { SocialGetPlayingFriendsResponse r = Profile<SocialGetPlayingFriendsResponse>(p); r.payload = new FriendData[0]; return r; } },
		{ "AkkForEnergyRequest", Acknowledge },
		{ "SocialSendEnergyRequest", Acknowledge },

		// Store and items
		{ "BuyOffer", BuyOffer },
		{ "BuyDailyOffer", BuyDailyOffer },
		{ "CooldownDailyOffer", CooldownDailyOffer },
		{ "SellRelic", SellRelic },
		{ "SellItems", delegate(Player p, byte[] b) { ItemSellRequest r = Read<ItemSellRequest>(b); p.Spend(r.item.currencyId, r.item.amount); return Profile<DefaultResponse>(p); } },
		{ "UseUserItems", delegate(Player p, byte[] b) { SpendAll(p, Read<UserUseItemsRequest>(b).items); return Profile<DefaultResponse>(p); } },
		{ "UseChampionXPItems", delegate(Player p, byte[] b) { SpendAll(p, Read<ChampionUseXPItemsRequest>(b).items); return Profile<DefaultResponse>(p); } },

		// Champions, heroes, towers
		{ "ChampionHire", Acknowledge },
		{ "ChampionPromote", Acknowledge },
		{ "ChampionIncreaseLuck", Acknowledge },
		{ "UnlockPerk", Acknowledge },
		{ "TowerEquipRelic", Acknowledge },

		// Missions
		{ "EndMission", EndMission },
		{ "MissionRevive", MissionRevive },
		{ "MissionRaid", MissionRaid },
		{ "MissionRaidRefresh", Acknowledge },
		{ "GetWorldRankings", GetWorldRankings },

		// Tasks
		{ "BeginTask", Acknowledge },
		{ "CancelTask", delegate(Player p, byte[] b) { p.profile.tasks.Remove(Read<TaskCancelRequest>(b).taskId); return Profile<DefaultResponse>(p); } },
		{ "AccelerateTask", Acknowledge },
		{ "ClaimTask", delegate(Player p, byte[] b) { p.profile.tasks.Remove(Read<TaskClaimRequest>(b).taskId); TaskClaimResponse r = Profile<TaskClaimResponse>(p); r.payload = new RewardItem[0]; return r; } },
		{ "EndTaskTutorial", Acknowledge },

		// Events
		{ "EventLand", delegate(Player p, byte[] b) { EventLandResponse r = Profile<EventLandResponse>(p); r.payload = new ChallengeEventBasicData(); return r; } },
		{ "ArenaLand", delegate(Player p, byte[] b) { ArenaLandResponse r = Profile<ArenaLandResponse>(p); r.payload = new ArenaEventBasicData(); return r; } },
		{ "EventGetDailyLeaderboard", delegate(Player p, byte[] b) { EventGetDailyLeaderboardResponse r = Profile<EventGetDailyLeaderboardResponse>(p); r.payload = new UserScore[0]; return r; } },
		{ "EventGetFriendsLeaderboard", delegate(Player p, byte[] b) { EventGetFriendsLeaderboardResponse r = Profile<EventGetFriendsLeaderboardResponse>(p); r.payload = new UserScore[0]; return r; } },
		{ "ArenaGetDailyLeaderboard", delegate(Player p, byte[] b) { ArenaGetDailyLeaderboardResponse r = Profile<ArenaGetDailyLeaderboardResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "ArenaGetDailyTopRanking", delegate(Player p, byte[] b) { ArenaGetDailyTopRankingResponse r = Profile<ArenaGetDailyTopRankingResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "ArenaGetFriendsRanking", delegate(Player p, byte[] b) { ArenaGetFriendsRankingResponse r = Profile<ArenaGetFriendsRankingResponse>(p); r.payload = new ArenaUserScore[0]; return r; } },
		{ "EventHistoricalResults", delegate(Player p, byte[] b) { EventGetHistoricalResultResponse r = Profile<EventGetHistoricalResultResponse>(p); r.payload = new ChallengeHistoricalResult[0]; return r; } },
		{ "ArenaHistoricalResults", delegate(Player p, byte[] b) { ArenaGetHistoricalResultResponse r = Profile<ArenaGetHistoricalResultResponse>(p); r.payload = new EventHistoricalResult[0]; return r; } },
		// No finished day leaves rewards: the answer has no payload.
		{ "EventLastDayRewards", delegate(Player p, byte[] b) { return Profile<EventGetLastDayRewardsResponse>(p); } },
		{ "EventChallengeComplete", delegate(Player p, byte[] b) { EventChallengeCompleteResponse r = Profile<EventChallengeCompleteResponse>(p); r.payload = new EventChallengeCompleteResponseObject(); return r; } },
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

	static UserGetAccountResponseObject Linked(Player player)
	{
		UserGetAccountResponseObject account = new UserGetAccountResponseObject();
		account.status = GetAccountResponseStatus.LINKED;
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

	static TBase GetUser(Player player, byte[] body)
	{
		string userId = Read<UserGetRequest>(body).userId;
		UserGetResponse response = Profile<UserGetResponse>(player);
		response.payload = new User();
		if (userId == player.profile.basicUserData._id.ToString())
		{
			response.payload.name = player.profile.basicUserData.name;
			response.payload.rankPoints = player.profile.basicUserData.playerRankPoints;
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
	/// currencies of its reward set and counts the purchase.
	/// </summary>
	static TBase BuyOffer(Player player, byte[] body)
	{
		BankBuyOfferRequest request = Read<BankBuyOfferRequest>(body);
		ClientDataModel model = player.dataModel.model;
		StoreOfferDM offer;
		RewardItem[] rewards = new RewardItem[0];
		if (model != null && model.storeDM != null && model.storeDM.TryGetValue(request.id, out offer))
		{
			player.Spend(request.currencyId, offer.GetPriceFromCurrency(request.currencyId));
			rewards = player.Reward(offer.rewardSetId);
			player.Bought(offer.id, 0);
		}
		BankBuyOfferResponse response = Profile<BankBuyOfferResponse>(player);
		response.payload = new BankBuyOfferResponseObject(rewards, new string[0]);
		return response;
	}

	/// <summary>
	/// Gives a free daily offer's rewards; the offer comes back after its cooldown (in seconds).
	/// </summary>
	static TBase BuyDailyOffer(Player player, byte[] body)
	{
		BankBuyFreeOfferRequest request = Read<BankBuyFreeOfferRequest>(body);
		ClientDataModel model = player.dataModel.model;
		DailyStoreOfferDM offer;
		RewardItem[] rewards = new RewardItem[0];
		if (model != null && model.dailyStoreDM != null && model.dailyStoreDM.TryGetValue(request.id, out offer))
		{
			Purchase purchase;
			if (player.profile.purchases.TryGetValue(offer.id, out purchase) && purchase.nextAvailabilityTs > Player.Now)
			{
				throw new CallError(ErrorCode.API, "Offer " + offer.id + " is cooling down");
			}
			rewards = player.Reward(offer.rewardSetId);
			player.Bought(offer.id, Player.Now + offer.cooldownTime * 1000L);
		}
		BankBuyFreeOfferResponse response = Profile<BankBuyFreeOfferResponse>(player);
		response.payload = new BankBuyOfferResponseObject(rewards, new string[0]);
		return response;
	}

	/// <summary>
	/// Ends a daily offer's cooldown for the offer's cooldown price.
	/// </summary>
	static TBase CooldownDailyOffer(Player player, byte[] body)
	{
		BankRefreshFreeOfferRequest request = Read<BankRefreshFreeOfferRequest>(body);
		ClientDataModel model = player.dataModel.model;
		DailyStoreOfferDM offer;
		Purchase purchase;
		if (model != null && model.dailyStoreDM != null && model.dailyStoreDM.TryGetValue(request.id, out offer)
			&& player.profile.purchases.TryGetValue(offer.id, out purchase))
		{
			player.Spend(offer.currencyId, offer.amount);
			purchase.nextAvailabilityTs = 0;
		}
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
	/// Records a won mission's progress (stars from the lives left, against the mission's thresholds;
	/// the best score kept) and the enemies seen.
	/// </summary>
	static TBase EndMission(Player player, byte[] body)
	{
		MissionCompleteRequest request = Read<MissionCompleteRequest>(body);
		player.revives = 0;
		if (request.seenEnemies != null)
		{
			player.profile.enemiesCollection = player.profile.enemiesCollection.Union(request.seenEnemies).ToArray();
		}
		if (request.result == MissionResult.WIN)
		{
			int stars = 3;
			ClientDataModel model = player.dataModel.model;
			MissionDM mission;
			if (model != null && model.missionsDM != null && model.missionsDM.TryGetValue(request.missionId, out mission))
			{
				stars = 1 + (request.lives > mission.twoStarsRatingCondition ? 1 : 0) + (request.lives > mission.threeStarsRatingCondition ? 1 : 0);
			}
			MissionProgress progress;
			if (!player.profile.missions.TryGetValue(request.missionId, out progress))
			{
				progress = new MissionProgress();
				progress.id = request.missionId;
				progress.difficulty = 1;
				progress.score = 0;
				progress.starsAmount = (StarsAmount)0;
				player.profile.missions[request.missionId] = progress;
			}
			progress.score = Math.Max(progress.score, request.lives);
			progress.starsAmount = (StarsAmount)Math.Max((int)progress.starsAmount, stars - 1);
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
	/// Takes the raid tickets (the data model names their currency); a raid gives no rewards here.
	/// </summary>
	static TBase MissionRaid(Player player, byte[] body)
	{
		MissionRaidRequest request = Read<MissionRaidRequest>(body);
		ClientDataModel model = player.dataModel.model;
		if (model != null && model.missionsControlVarsDM != null)
		{
			player.Spend(model.missionsControlVarsDM.missionRaid_CurrencyId, request.tickets);
		}
		MissionRaidResponse response = Profile<MissionRaidResponse>(player);
		response.payload = new RewardItem[0];
		return response;
	}

	/// <summary>
	/// The world's leaderboards: empty, since the server knows no other player (the client adds the
	/// player's own scores).
	/// </summary>
	static TBase GetWorldRankings(Player player, byte[] body)
	{
		string worldId = Read<RankingWorldRankingsRequest>(body).worldId;
		WorldLeaderboards leaderboards = new WorldLeaderboards();
		leaderboards.worldId = worldId;
		leaderboards.friends = new MissionLeaderboard[0];
		leaderboards.topUsers = new MissionLeaderboard[0];
		leaderboards.usersData = new FriendDataSmall[0];
		RankingWorldRankingsResponse response = Profile<RankingWorldRankingsResponse>(player);
		response.payload = leaderboards;
		return response;
	}
}
