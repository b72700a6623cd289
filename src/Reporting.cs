/*
 * Turns game actions into analytics events: each public static method fills a JSON object with
 * fields about one action and hands it to Report under an event class and event id. Report adds
 * the environment name, serializes the payload and attaches a fresh snapshot of device and player
 * state from GetPlayerState. It logs both strings when tracing is enabled and forwards them to
 * LCDSDK.ReportEvent. Some methods stop early and send nothing, for example on a null mission or a
 * tutorial step mapped to -1. The class keeps no state of its own between calls: it reads the user
 * profile, the client data model and the event manager singletons at the moment each event is
 * built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using BridaFen.Common.Singleton;
using LCD;

public class Reporting
{
    /// <summary>
    /// Choice reported by FBUpSell; the payload gets the member name ("CLOSE" or "CONNECT") through
    /// ToString, not the number, so renaming a member changes the reported value.
    /// </summary>
    public enum FBAction
    {
        /// <summary>
        /// CLOSE is pinned to 0 and CONNECT follows as 1.
        /// </summary>
        CLOSE = 0,
        CONNECT
    }

    #region GAME

    // Genric NODE names
    private const string GAME = "GAME";
    /// <summary>
    /// Event class used by the tutorial step and skip events; the other events in this class go
    /// under GAME, except Error, which uses "OTHER".
    /// </summary>
    private const string FUNNEL = "FUNNEL";

    /// <summary>
    /// The constructor does nothing because every reporting member is static and is called on the
    /// class.
    /// </summary>
    public Reporting() { }

    /// <summary>
    /// Report an error
    /// </summary>
    /// <param name="msg">Message.</param>
    public static void Error(string errorMsg, bool unhandled = false)
    {
        // Error fields are added to a fresh object; Report later overwrites "environment" with the
        // same AppConfig.specName value, so setting it here has no extra effect on the sent
        // payload.
        JsonData jsonData = NewJsonObject();

        // Messages longer than 1000 characters are cut to their first 1000 characters plus "..."
        // (1003 in total), so a 1500-character stack trace is sent as 1003 characters; a null
        // message skips this and the newline step and is stored as null.
        if (errorMsg != null && errorMsg.Length > 1000)
        {
            errorMsg = errorMsg.Substring(0, 1000) + "...";
        }

        // Placeholder kept when no current scene data is registered, so the field is never left
        // empty.
        string screen = "Scene is null";

        if (SceneTransitionManager.CurrentSceneDM != null)
        {
            screen = SceneTransitionManager.CurrentSceneDM._scene.ToString();
        }

        if (errorMsg != null)
        {
            // Only '\n' is replaced, so a "\r\n" line ending leaves the '\r' in place; the message
            // becomes a single line in the log output.
            errorMsg = errorMsg.Replace('\n', ' ');
        }

        // bool.ToString gives "True" or "False", capitalised.
        jsonData["unhandled"] = unhandled.ToString();
        jsonData["error_message"] = errorMsg;
        jsonData["scene_name"] = screen;
        jsonData["environment"] = AppConfig.specName;

        Report("OTHER", "ERROR", jsonData);
    }

    // Used to report every scene being navigated.
    public static void SceneNavigationEvent(SceneRegistry outScene, SceneRegistry inScene)
    {
        JsonData jsonData = NewJsonObject();

        // Both scenes are sent by enum name through ToString.
        jsonData["sourcescene"] = outScene.ToString();
        jsonData["targetscene"] = inScene.ToString();

        Report(GAME, "SCENENAV", jsonData);
    }

    public static void HeroLevelUpEvent(ChampionInstance oldChampion, ChampionInstance newChampion, MissionDM missionDM, string missionUid)
    {
        // HEROLEVELUP

        JsonData jsonData = NewJsonObject();

        // The hero id and the starting stats come from the old instance and the end stats from the
        // new one, so the caller must pass two separate snapshots taken before and after the level
        // change.
        jsonData["heroid"] = oldChampion.championDM.id;
        jsonData["heroinitialLevel"] = oldChampion.level;
        jsonData["herofinalLevel"] = newChampion.level;
        jsonData["initstats"] = ReportingUtils.HeroAtkHP(oldChampion);
        jsonData["finalstats"] = ReportingUtils.HeroAtkHP(newChampion);
        // currentMaxLevel of the new instance is the level cap that applies after the change.
        jsonData["maxactuallevel"] = newChampion.currentMaxLevel;
        jsonData["missiondefid"] = missionDM.id;
        jsonData["missionuid"] = missionUid;
        Report(GAME, "HEROLEVELUP", jsonData);
    }

    public static void HeroSlotUnlockedEvent(int price)
    {
        JsonData jsonData = NewJsonObject();
        // The price is stored as a string, while slotnum below keeps its numeric JSON type.
        jsonData["gemsamt"] = price.ToString();
        // The slot count is read from the live profile when this runs, so calling it after the
        // profile is updated reports the new count and calling it before reports the old one.
        jsonData["slotnum"] = Singleton<UserProfileManager>.instance.userProfile.basicUserData.championSlots;
        Report(GAME, "HEROSLOTUNLOCK", jsonData);
    }

    public static void HeroUnlock(ChampionDM championDM)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["heroid"] = championDM.id;
        // The force side is sent by enum name.
        jsonData["heroside"] = championDM.forceSide.ToString();
        // Rarity and badge cost come from the hero's starting rarity definition, the one it
        // unlocks at.
        jsonData["herorarity"] = championDM.startingRarityDM.id;
        jsonData["badgeamt"] = championDM.startingRarityDM.badgesCost;
        Report(GAME, "HEROUNLOCK", jsonData);
    }

    public static void HeroPromote(ChampionInstance oldChamp, ChampionInstance newChamp)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["heroid"] = oldChamp.championDM.id;
        jsonData["heroside"] = oldChamp.championDM.forceSide.ToString();
        jsonData["heroinitrarity"] = oldChamp.championRarityDM.id;
        jsonData["herofinalrarity"] = newChamp.championRarityDM.id;
        // The badge cost is the price of the old instance's next rarity, which is the step just
        // paid for; the old instance must therefore have a next rarity.
        jsonData["badgeamt"] = oldChamp.nextChampionRarityDM.badgesCost;
        // "yes" when the promoted hero has no further rarity to reach, meaning it is now at the
        // top rarity.
        jsonData["ismax"] = (newChamp.nextChampionRarityDM == null) ? "yes" : "no";
        Report(GAME, "HEROPROMOTE", jsonData);
    }

    public static void ChampionIncreaseLuck(ChampionInstance oldChamp, ChampionInstance newChamp)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["heroid"] = oldChamp.championDM.id;
        // The cost comes from the old instance's current luck increase definition, the step that
        // was just bought.
        jsonData["badgeamt"] = oldChamp.currentLuckIncreaseDM.cost;
        jsonData["initbaseluck"] = oldChamp.luck.ToString();
        jsonData["finalbaseluck"] = newChamp.luck.ToString();
        // Exact equality with the configured base max luck decides "yes"; any luck value other
        // than the cap, above or below, gives "no".
        jsonData["ismax"] = (newChamp.luck == ClientDataModel.current.entitiesControlVarsDM.championsBaseMaxLuck) ? "yes" : "no";
        Report(GAME, "HEROLUCK", jsonData);
    }

    public static void HeroEditTeam(string[] oldDeck, Dictionary<string, ChampionInstance> newDeck, MissionDM missionDM)
    {
        JsonData jsonData = NewJsonObject();
        // The before team is given as an array of ids and the after team as the id-to-instance
        // dictionary; HeroTeam has an overload for each shape, so both are turned into the same
        // field format.
        jsonData["teambefore"] = ReportingUtils.HeroTeam(oldDeck);
        jsonData["teamafter"] = ReportingUtils.HeroTeam(newDeck);
        jsonData["missiondefid"] = missionDM.id;
        Report(GAME, "EDITTEAM", jsonData);
    }

    public static void UnlockPerk(ChampionInstance oldChamp, PerkDM perkDM)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["perkid"] = perkDM.id;
        jsonData["heroid"] = oldChamp.championDM.id;
        // Level, xp and rarity id are joined with underscores: level 5 with 120 xp gives "5_120_"
        // followed by the rarity id.
        jsonData["herolevelxpr"] = oldChamp.level + "_" + oldChamp.xp + "_" + oldChamp.championRarityDM.id;
        // Perks already unlocked are read from the instance passed in, so passing the pre-unlock
        // instance excludes the perk being unlocked now.
        jsonData["perksunlocked"] = ReportingUtils.PerksUnlocked(oldChamp);
        jsonData["currency"] = ReportingUtils.PerkCost(perkDM);
        jsonData["reqplayerrank"] = perkDM.reqPlayerRank.ToString();
        jsonData["reqherolevel"] = perkDM.reqChampionLevel.ToString();

        Report(GAME, "PERKUNLOCK", jsonData);
    }

    public static void TowerEquipRelicsEvent(TowerClass towerClass, ForceSide forceSide, List<RelicEquipSlot> oldRelics, List<RelicEquipSlot> newRelics)
    {
        // The single tower class is wrapped into one-entry dictionaries so that EquipTowerRelics,
        // which takes a class-to-relics map, can format the before and after lists the same way.
        Dictionary<TowerClass, List<RelicEquipSlot>> oldDic = new Dictionary<TowerClass, List<RelicEquipSlot>>();
        Dictionary<TowerClass, List<RelicEquipSlot>> newDic = new Dictionary<TowerClass, List<RelicEquipSlot>>();

        oldDic.Add(towerClass, oldRelics);
        newDic.Add(towerClass, newRelics);

        JsonData jsonData = NewJsonObject();
        jsonData["towerrelicsbefore"] = ReportingUtils.EquipTowerRelics(forceSide, oldDic);
        jsonData["towerrelicsafter"] = ReportingUtils.EquipTowerRelics(forceSide, newDic);

        Report(GAME, "TOWERRELICEQUIP", jsonData);
    }

    public static void TowerRelicList()
    {
        JsonData jsonData = NewJsonObject();

        // Counts the profile's relics of type TOWER, as grouped by GetRelicsAmountPerType.
        jsonData["trelt"] = ReportingUtils.GetRelicsAmountPerType(Singleton<UserProfileManager>.instance.userProfile.relics, RelicType.TOWER);

        Report(GAME, "TOWERRELICLIST", jsonData);
    }

    #region Achievements
    public static void AchievementObtained(AchievementDM achievementDM)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["ach_id"] = achievementDM.id;
        // Trophy and achievement type are sent as the numeric enum values in string form, for
        // example "2", not as names.
        jsonData["trophy"] = ((int)achievementDM.trophyType).ToString();
        jsonData["achType"] = ((int)achievementDM.achievementType).ToString();
        jsonData["rewardslist"] = ReportingUtils.RewardSetUtil(achievementDM.rewards);
        Report(GAME, "ACHVMNTOBT", jsonData);
    }
    #endregion

    public static void ItemSell(InventoryItem item)
    {
        // The cast gives null for items that are not relics; it is only dereferenced when the item
        // type is RELIC, so any item with that type must be an InventoryItemRelic.
        InventoryItemRelic itemRelic = item as InventoryItemRelic;
        string id = item.id;
        if (item.type == InventoryController.InventoryItemType.RELIC)
        {
            // Relic items are reported by their relic definition id instead of the inventory item
            // id.
            id = itemRelic.relicDM.id;
        }
        JsonData jsonData = NewJsonObject();
        jsonData["itemid"] = id;
        jsonData["currencyid"] = item.sellCurrencyDM.id;
        jsonData["currencyamt"] = item.sellAmount;
        Report(GAME, "ITEMSELL", jsonData);
    }

    public static void ClaimsRewards(List<InboxRecord> acceptedMessages)
    {
        JsonData jsonData = NewJsonObject();
        // All accepted inbox messages are folded into one rewards list field of a single event
        // rather than one event per message.
        jsonData["rewardslist"] = ReportingUtils.ClaimRewards(acceptedMessages);
        Report(GAME, "USERCLAIMREWARDS", jsonData);
    }

    // User Levels up and ranks up
    public static void PlayerRankUp(int oldLevel, int newLevel, int oldRankPoints, int newRankPoints)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["levelbefore"] = oldLevel;
        jsonData["levelafter"] = newLevel;
        jsonData["rankpointsbefore"] = oldRankPoints;
        jsonData["rankpointsafter"] = newRankPoints;
        // The energy caps are computed from the two levels through MaxMissionEnergy, not read from
        // the profile, so they reflect the formula rather than the stored maxMissionEnergy.
        jsonData["energycapbefore"] = UserProgressionUtils.MaxMissionEnergy(oldLevel);
        jsonData["energycapafter"] = UserProgressionUtils.MaxMissionEnergy(newLevel);
        Report(GAME, "USERRANKUP", jsonData);
    }

    #region Onboarding
    /// <summary>
    /// Check if return or new user
    /// Reported At First Login
    /// </summary>
    public static void NUU()
    {
        // Carries no fields of its own; the identity and profile data all come from the player
        // state that Report attaches.
        JsonData jsonData = NewJsonObject();
        Report(GAME, "NUUCLIENT", jsonData);
    }
    #endregion

    #region Gift Systems
    ///---------GIFT SYSTEM-----
    public static void FriendInvite(ReportingUtils.FriendInviteScene scene, FacebookManager.AppRequestResult appRequestResult)
    {
        JsonData jsonData = NewJsonObject();

        // The invite screen is sent as its numeric enum value in string form.
        jsonData["invitescreen"] = ((int)scene).ToString();
        // A null id list counts as zero invites instead of throwing.
        jsonData["invitesnumber"] = (appRequestResult.usersIds == null) ? 0 : appRequestResult.usersIds.Length;

        Report(GAME, "FRIENDINVITE", jsonData);
    }

    public static void ItemRequest(string itemId, string[] friendsUids)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["itemid"] = itemId;
        // friendsUids must be non-null, since its Length is read directly; the ids are also sent
        // comma-joined, so two ids "a" and "b" become "a,b".
        jsonData["invitesnumber"] = friendsUids.Length;
        jsonData["friendsuids"] = string.Join(",", friendsUids);

        Report(GAME, "ITEMREQUEST", jsonData);
    }

    public static void ItemSend(string itemId, string[] friendsUids)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["itemid"] = itemId;
        // Same layout as ItemRequest under a different event id.
        jsonData["invitesnumber"] = friendsUids.Length;
        jsonData["friendsuids"] = string.Join(",", friendsUids);

        Report(GAME, "ITEMSENT", jsonData);
    }

    public static void ItemReceive(string[] senderUids, Dictionary<string, int> itemsReceived)
    {
        JsonData jsonData = NewJsonObject();

        // Sender ids are comma-joined and then passed through RemoveLastChar with ','.
        jsonData["originuid"] = ReportingUtils.RemoveLastChar(string.Join(",", senderUids), ',');

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int itemsSum = 0;

        foreach (KeyValuePair<string, int> entry in itemsReceived)
        {
            // Each entry is appended as "id_amount," so {"x":2,"y":3} builds "x_2,y_3," before the
            // trailing separator is trimmed below.
            sb.AppendFormat("{0}_{1},", entry.Key, entry.Value);
            // The running total is the sum of all amounts, 5 in the example above, and is reported
            // as "reqclaimed".
            itemsSum += entry.Value;
        }

        jsonData["reqclaimed"] = itemsSum.ToString();
        jsonData["itemIdamt"] = ReportingUtils.RemoveLastChar(sb.ToString(), ',');

        Report(GAME, "ITEMREQCLAIMED", jsonData);
    }
    #endregion

    #region LeaderBoard

    public static void LeaderBoardFriendsTabClick()
    {
        // Tab clicks carry no fields; the event id alone identifies which tab.
        JsonData jsonData = NewJsonObject();
        Report(GAME, "FBTABCLICK", jsonData);
    }

    public static void LeaderBoardTopTabClick()
    {
        JsonData jsonData = NewJsonObject();
        Report(GAME, "WORLDRANKCLICK", jsonData);
    }
    #endregion

    #region Store
    public static void BuyCredits(LCD.Bank.VCBundle itemData)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["itemid"] = itemData.sku;
        // Price and credit amount keep their original JSON types rather than being turned into
        // strings.
        jsonData["amtusd"] = itemData.usdPrice;
        jsonData["creditsamt"] = itemData.value;

        // Besides the game's own analytics, the purchase is logged to the Facebook SDK app events
        // with the USD price cast to float and the bundle title.
        FB.AppEvents.LogPurchase((float)itemData.usdPrice, itemData.title, null);

        Reporting.Report(GAME, "BUYCREDITS", jsonData);
    }
    public static void BuyOffer(StoreOfferDM offer, string currencyId, int amount, BankBuyOfferResponseObject offerResponse)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["offerid"] = offer.id;
        jsonData["currencyid"] = currencyId;
        jsonData["currencyamt"] = amount.ToString();
        // Looks up the offer's fixed reward set; when it is missing the fixed rewards are null,
        // and both reward helpers receive that null.
        RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(offer.rewardSetId);
        RewardItem[] fixedRewards = (rewardSetDM == null) ? null : rewardSetDM.rewardItems;
        jsonData["fixrewardset"] = ReportingUtils.OfferRewardSet(fixedRewards);
        // The gacha field is built from the rewards the server returned, together with the fixed
        // rewards, presumably so OfferGachaRewards can separate the random part.
        jsonData["gacharewardset"] = ReportingUtils.OfferGachaRewards(offerResponse.rewardItems, fixedRewards);
        jsonData["duplicateheroreward"] = ReportingUtils.DuplicateChampionReward(offerResponse.duplicatedChampions);
        jsonData["offertype"] = ReportingUtils.StoreOfferType(offer);

        //Reporting For Step Up Offer
        jsonData["isStep"] = (offer.stepUpStoreOffer != null) ? 1 : 0;
        jsonData["stepUpId"] = (offer.stepUpStoreOffer != null) ? offer.stepUpStoreOffer.id : null;
        // The stored step index is zero-based and is reported one-based, so the first step (index
        // 0) is reported as 1.
        jsonData["stepIndex"] = (offer.stepUpStoreOffer != null) ? (offer.stepUpStoreOffer.currentStepUpOfferIndex + 1) : 0;
        jsonData["stepPurchaseAmount"] = (offer.stepUpStoreOffer != null) ? (offer.stepUpOffer.currentPurchaseTimes) : 0;
        jsonData["loopIndex"] = (offer.stepUpStoreOffer != null) ? (offer.stepUpStoreOffer.currentLoopTimes) : 0;

        Report(GAME, "BUYOFFER", jsonData);
    }

    public static void BuyOffer(DailyStoreOfferDM offer, BankBuyOfferResponseObject offerResponse)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["offerid"] = offer.id;
        // Daily offers report no currency: an empty id and the amount "0".
        jsonData["currencyid"] = string.Empty;
        jsonData["currencyamt"] = "0";
        RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(offer.rewardSetId);
        RewardItem[] fixedRewards = (rewardSetDM == null) ? null : rewardSetDM.rewardItems;
        jsonData["fixrewardset"] = ReportingUtils.OfferRewardSet(fixedRewards);
        jsonData["gacharewardset"] = ReportingUtils.OfferGachaRewards(offerResponse.rewardItems, fixedRewards);
        jsonData["dupplicateheroreward"] = ReportingUtils.DuplicateChampionReward(offerResponse.duplicatedChampions);
        // The offer type is fixed to the numeric DAILY value instead of being derived from the
        // offer as the other overload does.
        jsonData["offertype"] = ((int)ReportingUtils.OfferType.DAILY).ToString();
        Report(GAME, "BUYOFFER", jsonData);
    }

    public static void PromoBannerClick(string bannerId)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["bannerid"] = bannerId;
        Report(GAME, "PLANETBANNER", jsonData);
    }

    public static void RefreshSpin(string offerId, CurrencyAlternativeDM currencyAltDM)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["offerid"] = offerId;
        // The currency and amount of the alternative used to pay for the refresh.
        jsonData["currencyid"] = currencyAltDM.currencyId;
        jsonData["amount"] = currencyAltDM.amount;
        Report(GAME, "REFRESHSPIN", jsonData);
    }
    #endregion

    #region Prizes
    public static void UseChampionXPItem(string itemId, int amount, ChampionInstance beforeChamp, ChampionInstance afterChamp)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["itemid"] = itemId;
        jsonData["amount"] = amount.ToString();
        // The hero id comes from the after instance and the xp values from both, so the before and
        // after instances must be separate snapshots of the same hero.
        jsonData["heroid"] = afterChamp.championDM.id;
        jsonData["xpbefore"] = beforeChamp.xp;
        jsonData["xpafter"] = afterChamp.xp;

        Report(GAME, "USECHAMPXP", jsonData);
    }

    public static void UsePlayerRankItem(string itemId, int amount, int xpBefore, int xpAfter)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["itemid"] = itemId;
        jsonData["amount"] = amount.ToString();
        // Player xp values are passed in by the caller rather than read from the profile.
        jsonData["xpbefore"] = xpBefore.ToString();
        jsonData["xpafter"] = xpAfter.ToString();
        Report(GAME, "USEPLAYERXP", jsonData);
    }
    #endregion

    #region Inbox
    public static void EnergyRequested()
    {
        JsonData jsonData = NewJsonObject();
        Report(GAME, "ENERGYREQCLIC", jsonData);
    }

    public static void InboxClicked()
    {
        JsonData jsonData = NewJsonObject();
        Report(GAME, "INBOXCLIC", jsonData);
    }
    #endregion


    #region RateUs
    public static void RateUsEvent(ReportingUtils.RateUsType rateUsType, string missionId, string missionUId)
    {
        JsonData jsonData = NewJsonObject();
        // The click type is sent by enum name.
        jsonData["clicktype"] = rateUsType.ToString();
        jsonData["mdefid"] = missionId;
        jsonData["muid"] = missionUId;
        Report(GAME, "RATEUS", jsonData);
    }
    #endregion

    #region Facebook
    public static void FBUpSell(SceneRegistry prevScene, FBAction fbAction)
    {
        JsonData jsonData = NewJsonObject();
        // The scene the popup was shown over, by enum name.
        jsonData["scenename"] = prevScene.ToString();
        jsonData["action"] = fbAction.ToString();

        Report(GAME, "FBPOPUPACT", jsonData);
    }
    #endregion

    #region Planetary Achievements
    public static void WorldsListDisplayedEvent()
    {
        JsonData jsonData = NewJsonObject();
        Report(GAME, "WORLDLIST", jsonData);
    }

    public static void PlanetaryAchClicked(WorldDM worldDM, int difficulty)
    {
        JsonData jsonData = NewJsonObject();
        // The difficulty is stored as a string here, while PlanetaryAchCompleted stores the
        // definition's difficulty value with its own type.
        jsonData["planetid"] = worldDM.id;
        jsonData["difficultyid"] = difficulty.ToString();
        Report(GAME, "PACHVCLICK", jsonData);
    }

    public static void PlanetaryAchCompleted(PlanetaryStarsAchievementDM planetAchDM)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["planetid"] = planetAchDM.worldId;
        jsonData["difficultyid"] = planetAchDM.difficulty;
        Report(GAME, "PACHVCOMP", jsonData);
    }
    #endregion


    /// <summary>
    /// Event: for hero that used ultimate skill
    /// </summary>
    public static void HeroUseSkill(ChampionInstance championInstance, int waveNum, string missionDefId, string missionUid)
    {
        JsonData payload = NewJsonObject();

        // Joins the hero id and its rarity level with an underscore, so id "h1" at rarity level 3
        // gives "h1_3".
        payload["heroidrarity"] = championInstance.championDM.id + "_" + championInstance.rarityLevel;
        payload["wavenum"] = waveNum.ToString();
        payload["skillid"] = championInstance.skillDM.id;
        payload["missionDefId"] = missionDefId;
        payload["missionuid"] = missionUid;

        Report(GAME, "HEROSKILLUSE", payload);
    }

    #region MINIGAME
    public static void MissionStartEvent(MissionDM missionDM, string missionUid, List<ChampionInstance> champions, int difficulty)
    {
        // Without a mission definition nothing is reported; a warning is logged and no event is
        // sent.
        if (missionDM == null)
        {
            Log.Warning("Reporting.MissionStartEvent: Unable to set data because missionDM is null");
            return;
        }

        UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;

        JsonData jsonData = NewJsonObject();

        jsonData["missiondefid"] = missionDM.id;
        jsonData["missionuid"] = missionUid;
        // Most mission fields are formatted by ReportingUtils from the mission id, the chosen
        // difficulty and the deployed champions.
        jsonData["presetowerid"] = ReportingUtils.PresetTower(missionDM.id, difficulty);
        jsonData["heroeslvxprarity"] = ReportingUtils.CurrentHeroesLevel(champions);
        jsonData["perksindeck"] = ReportingUtils.PerksInDeck(champions);
        jsonData["finaltowerstats"] = ReportingUtils.TowerStats(missionDM.forceSide, champions);
        jsonData["towerrelics"] = ReportingUtils.UserTowerRelics(userProfile.towers);
        jsonData["difficulty"] = difficulty.ToString();
        jsonData["actualstars"] = ReportingUtils.ActualStars(difficulty, missionDM);
        // The cleared flags are "1" or "0" strings, read from mission progress at the time of the
        // call.
        jsonData["iscleared"] = MissionUtils.IsMissionComplete(missionDM.id) ? "1" : "0";
        jsonData["iscleareddifficulty"] = MissionUtils.IsMissionDifficultyCompleted(missionDM, difficulty) ? "1" : "0";
        jsonData["basescraps"] = missionDM.startingCoins.ToString();
        // Final coins are derived from the mission's starting coins and the champions passed in.
        jsonData["finalscraps"] = ReportingUtils.FinalCoins(missionDM.startingCoins, champions);
        jsonData["energycost"] = ReportingUtils.EnergyCost(missionDM.id, difficulty);
        // Difficulty is one-based: difficulty 1 reads enemyLevels[0] and difficulty 3 reads
        // enemyLevels[2]; a difficulty of 0 or one above the array length throws, and the mission
        // id must exist in missionDifficultiesDM.
        jsonData["enemydifflvl"] = ClientDataModel.current.missionDifficultiesDM[missionDM.id].enemyLevels[difficulty - 1].ToString();
        // Stored as a JSON boolean: true only when first-win is enabled and its delta time is
        // negative.
        jsonData["firstwinbonus"] = (userProfile.IsFirstWinEnable && userProfile.FirstWinDeltaTime < 0f);
        Report(GAME, "MISSIONSTART", jsonData);

    }

    public static void MissionWavePassed(MissionDM missionDM, string missionUid, int waveNum, BaseRuleBook ruleBook, int remCredits, Dictionary<string, string> towerUsedStatus, bool ffwd, bool autoAttack, bool lost)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["missiondefid"] = missionDM.id;
        jsonData["missionuid"] = missionUid;
        jsonData["isffwd"] = ffwd ? "yes" : "no";
        jsonData["useautoattack"] = autoAttack ? "yes" : "no";
        jsonData["wavenum"] = waveNum.ToString();
        // The tower status map is flattened by DictToString without an explicit separator
        // argument, unlike the comma-separated fields in MissionEndEvent.
        jsonData["tower_status"] = ReportingUtils.DictToString(towerUsedStatus);
        // Remaining defensive points are computed from the rule book at the moment of the call.
        jsonData["remdefpoints"] = ReportingUtils.DefensivePointsRemaing(ruleBook).ToString();
        jsonData["remcredits"] = remCredits.ToString();
        jsonData["lostinwave"] = lost ? "yes" : "no";

        Report(GAME, "MISSIONWAVEEND", jsonData);
    }

    public static void MissionEndEvent(ReportingUtils.MinigameReport minigameReport)
    {
        JsonData jsonData = NewJsonObject();

        // Every field is copied from the prepared MinigameReport, so the caller must fill that
        // report before calling.
        jsonData["missiondefid"] = minigameReport.missionDM.id;
        jsonData["missionuid"] = minigameReport.missionUid;
        jsonData["isffwd"] = minigameReport.fastForward ? "yes" : "no";
        jsonData["remdefpoints"] = minigameReport.remDefPoints.ToString();
        // The mission result is sent as its numeric enum value in string form.
        jsonData["win_lose"] = ((int)minigameReport.mResult).ToString();
        // The revive count is formatted by ReviveUtil rather than sent raw.
        jsonData["usecontinue"] = ReportingUtils.ReviveUtil(minigameReport.reviveAmount);
        jsonData["useautoattack"] = minigameReport.autoPlay ? "yes" : "no";
        jsonData["tslotsused"] = minigameReport.tSlotsUsed.ToString();
        jsonData["tslotsrem"] = minigameReport.tSlotsRem.ToString();
        jsonData["remcredits"] = minigameReport.remCredits.ToString();
        // Dictionary fields given ',' as separator are flattened into comma-separated text.
        jsonData["tused_id_num"] = ReportingUtils.DictToString(minigameReport.towerUsedNumber, ',');
        jsonData["tower_status"] = ReportingUtils.DictToString(minigameReport.towerUsedStatus);
        jsonData["achvidtype"] = ReportingUtils.DictToString(minigameReport.achvIdType, ',');
        jsonData["relicidrarity"] = ReportingUtils.DictToString(minigameReport.relicIdRarity, ',');
        jsonData["heroxp"] = minigameReport.championXP.ToString();
        jsonData["playerrankxp"] = minigameReport.playerRankXP.ToString();
        jsonData["gemsamt"] = minigameReport.softCurrencyAmount.ToString();
        jsonData["isfirsttimeclear"] = (minigameReport.isFirstTimeClear ? "1" : "0");
        jsonData["enemkilledbytowers"] = minigameReport.enemKilledByTowers.ToString();
        jsonData["enemkilledbyheroes"] = minigameReport.enemKilledByHeroes.ToString();
        jsonData["starranking"] = minigameReport.starRanking.ToString();
        jsonData["creditsused"] = minigameReport.creditsUsed.ToString();
        jsonData["lastwave"] = minigameReport.lastWave.ToString();
        jsonData["timespent"] = minigameReport.timeSpent.ToString();
        jsonData["monster_pass"] = minigameReport.escapedMonsterAmount.ToString();
        jsonData["towersold"] = minigameReport.towerSold.ToString();
        jsonData["creditsbysell"] = minigameReport.creditsBySell.ToString();
        jsonData["blockedslots"] = minigameReport.blockedSlots.ToString();
        jsonData["unblockedslots"] = minigameReport.unblockedSlots.ToString();
        jsonData["score"] = minigameReport.score.ToString();

        // Roulette, fixed and first-clear rewards are sent as three separate flattened fields.
        jsonData["rrewards"] = ReportingUtils.DictToString(minigameReport.rouletteRewards, ',');
        jsonData["fixedrewards"] = ReportingUtils.DictToString(minigameReport.missionRewards, ',');
        jsonData["firstclearrewards"] = ReportingUtils.DictToString(minigameReport.firstClearRewards, ',');
        Report(GAME, "MISSIONEND", jsonData);
    }

    /// <summary>
    /// Used Raid event
    /// </summary>
    public static void RaidStart(MissionDM missionDM, int difficulty, int ticketUsed, RewardItem[] allRewards, RewardItem[] fixedRewards)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["missionDefId"] = missionDM.id;
        jsonData["difficulty"] = difficulty.ToString();
        jsonData["ticketsUsed"] = ticketUsed.ToString();
        // Uses the same reward helpers as store offers: the random part is taken from all rewards
        // against the fixed ones.
        jsonData["rrewards"] = ReportingUtils.OfferGachaRewards(allRewards, fixedRewards);
        jsonData["fixedrewards"] = ReportingUtils.OfferRewardSet(fixedRewards);
        Report(GAME, "RAIDUSE", jsonData);
    }

    /// Clicks the Raid button in Deploy Screen
    public static void RaidClick(MissionDM missionDM, int difficulty, int raidTickets, int raidsLeft)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["missionDefId"] = missionDM.id;
        jsonData["difficulty"] = difficulty.ToString();
        // Tickets held and raids left are passed in by the caller as they were when the button was
        // clicked.
        jsonData["raidTicketsAmount"] = raidTickets.ToString();
        jsonData["raidsLeft"] = raidsLeft.ToString();
        Report(GAME, "RAIDCLICK", jsonData);
    }

    /// User refreshes a Raid
    public static void RaidRefresh(string missionId, int difficulty, int amountPaid)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["missionDefId"] = missionId;
        jsonData["difficulty"] = difficulty.ToString();
        // The paid amount arrives as an int and is sent as a string, with no currency id.
        jsonData["amountPaid"] = amountPaid.ToString();
        Report(GAME, "RAIDREFRESH", jsonData);
    }

    #endregion

    #region Tasks

    /// <summary>
    /// Shared base for the task events: a new object with the task id, its type name and its force
    /// side name, which each task event then extends.
    /// </summary>
    private static JsonData TaskJsonObject(TaskDM taskDM)
    {
        JsonData jsonData = NewJsonObject();
        jsonData["taskid"] = taskDM.id;
        jsonData["type"] = taskDM.taskType.ToString();
        jsonData["side"] = taskDM.forceSide.ToString();
        return jsonData;
    }

    public static void TaskUnlock(TaskDM[] unlockedTasks)
    {
        // A null or empty list sends nothing, so no empty unlock event is produced.
        if (unlockedTasks == null || unlockedTasks.Length == 0) return;
        JsonData jsonData = NewJsonObject();
        // All unlocked tasks go into one formatted field of a single event.
        jsonData["tids_type_force"] = ReportingUtils.TasksUnlocked(unlockedTasks);
        Report(GAME, "TASKUNLOCK", jsonData);
    }

    public static void TaskStart(TaskDM taskDM, float totalLuck)
    {
        JsonData jsonData = TaskJsonObject(taskDM);
        // Currency and amount are joined with an underscore, for example a currency "c1" and
        // amount 50 give "c1_50".
        jsonData["currency_amount"] = taskDM.currencyId + "_" + taskDM.amount;
        jsonData["duration"] = taskDM.durationSeconds.ToString();
        // The base chance from the definition is reported next to the final luck the caller
        // computed, so the two can be compared.
        jsonData["baseluck"] = taskDM.baseChance.ToString();
        jsonData["finalluck"] = totalLuck.ToString();
        jsonData["rankrequired"] = taskDM.minPlayerRank.ToString();
        // "1" when the task defines any box rewards, "0" when the box reward list is empty.
        jsonData["containsbox"] = (taskDM.boxRewardAmounts.Count > 0) ? "1" : "0";
        jsonData["boxstatus"] = ReportingUtils.TaskBox(taskDM);
        Report(GAME, "TASKSTART", jsonData);
    }

    public static void TaskAccelerate(TaskDM taskDM, AcceleratorDM acceleratorDM, bool purchase, int timeLeftBefore, int timeLeftAfter)
    {
        JsonData jsonData = TaskJsonObject(taskDM);
        jsonData["acceleratorid"] = acceleratorDM.id;
        // The price is only counted when the accelerator was bought; a used, already owned one
        // reports "currencyId_0".
        jsonData["paidamount"] = acceleratorDM.currencyId + "_" + (purchase ? acceleratorDM.price : 0);
        // The time left before and after acceleration are both passed in by the caller.
        jsonData["pendingtime"] = timeLeftBefore.ToString();
        jsonData["pendingafteraccelerator"] = timeLeftAfter.ToString();
        Report(GAME, "TASKACCELERATE", jsonData);
    }

    public static void TaskCancel(TaskDM taskDM, int timeLeft)
    {
        JsonData jsonData = TaskJsonObject(taskDM);
        jsonData["pendingtime"] = timeLeft.ToString();
        Report(GAME, "TASKCANCEL", jsonData);
    }

    public static void TaskCollect(TaskDM taskDM, TaskClaimResponse resp, TaskClaimStatus claimStatus)
    {
        JsonData jsonData = TaskJsonObject(taskDM);
        jsonData["collectstatus"] = claimStatus.ToString();
        jsonData["containsbox"] = (taskDM.boxRewardAmounts.Count > 0) ? "1" : "0";
        jsonData["boxstatus"] = ReportingUtils.TaskBox(taskDM);
        // The box counts as cleared only when the task defines box rewards and none remain in its
        // progress; a task with no box always gives "0".
        jsonData["boxcleared"] = (taskDM.boxRewardAmounts.Count > 0 && taskDM.progress.boxRewards.Count == 0) ? "1" : "0";
        // A null claim response still sends the event, with both reward fields as empty strings.
        if (resp == null)
        {
            jsonData["fixedrewards"] = string.Empty;
            jsonData["chancerewards"] = string.Empty;
        }
        else
        {
            // Fixed rewards come from the task's guaranteed reward set; a missing set gives null,
            // which is then passed to both helpers.
            RewardSetDM rewardSetDM = ClientDataModel.current.taskRewardSetsDM.TryGetValue(taskDM.guaranteed_RewardSetId);
            RewardItem[] fixedRewards = (rewardSetDM == null) ? null : rewardSetDM.rewardItems;
            jsonData["fixedrewards"] = ReportingUtils.OfferRewardSet(fixedRewards);
            jsonData["chancerewards"] = ReportingUtils.OfferGachaRewards(resp.payload, fixedRewards);
        }
        Report(GAME, "TASKCOLLECT", jsonData);
    }

    #endregion

    #region Tutorial
    public static void TutorialStep(TutorialState.Step step, bool migration)
    {
        // A step with no event id mapping logs an error and sends nothing.
        if (!TutorialState.eventIds.ContainsKey(step))
        {
            Log.Error("Missing event id for step: " + step.ToString());
            return;
        }

        int eventId = TutorialState.eventIds[step];

        // An event id of -1 marks a step that is deliberately not tracked, so it returns without
        // logging.
        if (eventId == -1)
        {
            return;
        }

        // Reporting directy the step and also the tutorial name
        TutorialStep(step.ToString(), eventId, migration, string.Empty);
    }

    public static void TutorialStep(string stepName, int eventId, bool migration = false, string extraParameters = "")
    {
        JsonData jsonData = NewJsonObject();

        jsonData["step"] = stepName;
        jsonData["extra"] = extraParameters;

        // The event id embeds the numeric step id, for example step id 7 gives "TUTSTEP_7", or
        // "MTUTSTEP_7" when migration is true.
        string trackingEventId = string.Format(migration ? "MTUTSTEP_{0}" : "TUTSTEP_{0}", eventId);

        // Tutorial events go under the FUNNEL class instead of GAME.
        Report(FUNNEL, trackingEventId, jsonData);
    }

    public static void TutorialSkip(string lastStepName, bool migration = false)
    {
        JsonData jsonData = NewJsonObject();

        jsonData["laststepname"] = lastStepName;

        // Skips use a fixed id with the migration prefix chosen the same way as for steps.
        string trackingEventId = migration ? "MTUTSKIP" : "TUTSKIP";

        Report(FUNNEL, trackingEventId, jsonData);
    }
    #endregion

    #region Special Event

    private static JsonData EventGeneralPayload()
    {
        // The current special event is read from the event manager singleton at call time.
        SWTDEventDM currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;
        JsonData payload = NewJsonObject();
        // Without a running event the event id field is "OFF" rather than null.
        payload["eid"] = (currentEvent != null) ? currentEvent.id : "OFF";
        // Daily event points are included whether or not an event is running.
        payload["evpts"] = ReportingUtils.EventDailyPoints();
        return payload;
    }

    public static void GoToEvent()
    {
        // The four navigation and sale clicks below send only the general event payload, differing
        // just in event id.
        Report(GAME, "GOTOEVENT", EventGeneralPayload());
    }

    public static void GoToArena()
    {
        Report(GAME, "GOTOARENA", EventGeneralPayload());
    }

    public static void EventSaleClick()
    {
        Report(GAME, "EVENTSALECLICK", EventGeneralPayload());
    }

    public static void ArenaSaleClick()
    {
        Report(GAME, "ARENASALECLICK", EventGeneralPayload());
    }

    /// <summary>
    /// This triggers every time a player starts a challenge.
    /// </summary>
    public static void EventChallengeStart(MissionDM missionDM, string missionUid, ChallengeDM challengeDM, List<ChampionInstance> heroes, ChallengeDifficulty difficulty, int towerLevel, bool challengeBoost, Dictionary<string, int> tickets, float frenzy)
    {
        // A null mission or a null challenge definition stops the method with a warning, and no
        // event is sent.
        if (missionDM == null)
        {
            Log.Warning("Reporting.EventChallengeStart: Unable to set data because missionDM is null");
            return;
        }

        if (challengeDM == null)
        {
            Log.Warning("Reporting.EventChallengeStart: Unable to set data because challengeDM is null");
            return;
        }

        JsonData payload = EventGeneralPayload();

        // Challenge starts and arena starts report under the same event id, MISSIONEVENTSTART, so
        // the id alone does not tell them apart.
        Report(GAME, "MISSIONEVENTSTART", payload);
    }

    /// <summary>
    /// Triggers when a player chooses to play a challenge.
    /// And he's presented with a list of challenges to play.
    /// </summary>
    public static void EventChallengeStartOptions(string missionUid, Dictionary<ChallengeDifficulty, string> challengeTypes, ChallengeDifficulty difficulty)
    {
        JsonData payload = EventGeneralPayload();
        // The payload is the general event payload of event id and points.
        Report(GAME, "CHSTARTOPT", payload);
    }

    /// <summary>
    /// This triggers every time a player starts an endless challenge.
    /// </summary>
    public static void EventArenaStart(ArenaDM arenaDM, int startingCoins, string missionUid, List<ChampionInstance> heroes, int towerLevel, Dictionary<string, int> tickets, float epboost)
    {
        JsonData jsonData = EventGeneralPayload();

        // Reported under the same id as EventChallengeStart.
        Report(GAME, "MISSIONEVENTSTART", jsonData);
    }

    public static void EventArenaTowers(string missionUId, Dictionary<string, string> towers)
    {
        // Unlike the other special event reports, this one starts from an empty object, so it
        // carries no event id or points field.
        JsonData jsonData = NewJsonObject();

        Report(GAME, "MSARENAT", jsonData);
    }

    /// <summary>
    /// This triggers each time a challenge wave has ended.
    /// </summary>
    public static void EventWavePassed(MissionDM missionDM, string missionUid, int waveNum, BaseRuleBook ruleBook, int remCredits, Dictionary<string, string> towerUsedStatus, bool ffwd)
    {
        JsonData jsonData = EventGeneralPayload();

        // Challenge waves and arena waves share the WAVEEVENTEND id.
        Report(GAME, "WAVEEVENTEND", jsonData);
    }

    /// <summary>
    /// This triggers each time a endless challenge wave has ended.
    /// </summary>
    public static void ArenaWavePassed(MissionDM missionDM, string missionUid, int waveNum, bool lostInWave, int enemiesKilled, int enemiesTotal, int frenzyTimes, int remCredits, Dictionary<string, int> heroSkillsUsedNumber, Dictionary<string, int> towerUsedNumber, int shieldTimes, bool ffwd)
    {
        JsonData jsonData = EventGeneralPayload();

        // Same id as EventWavePassed, with the general event payload.
        Report(GAME, "WAVEEVENTEND", jsonData);
    }

    // Triggers when the user finally loses in a challenge, or ends one
    public static void EventChallengeEnd(ReportingUtils.MinigameReport minigameReport)
    {
        JsonData jsonData = EventGeneralPayload();
        // Challenge ends and arena ends share the MISSIONEVENTEND id.
        Report(GAME, "MISSIONEVENTEND", jsonData);
    }

    // Triggers when the user finally loses in an endless challenge, or ends one
    public static void EventArenaEnd(ReportingUtils.MinigameReport minigameReport)
    {
        JsonData jsonData = EventGeneralPayload();
        // Same event id and payload as EventChallengeEnd.
        Report(GAME, "MISSIONEVENTEND", jsonData);
    }

    // Triggers when the user finally loses in an endless challenge, or ends one
    public static void EventArenaPowerUpsEnd(ReportingUtils.MinigameReport minigameReport)
    {
        JsonData jsonData = EventGeneralPayload();
        // Reported under ITEMCAPT with the general event payload.
        Report(GAME, "ITEMCAPT", jsonData);
    }
    
    // Triggers when the user finally loses in a challenge tower, or ends one
    public static void EventChallengeTowerEnd(ReportingUtils.MinigameReport minigameReport)
    {
        JsonData jsonData = EventGeneralPayload();
        // Reported under METOWERCHAEVT with the general event payload.
        Report(GAME, "METOWERCHAEVT", jsonData);

    }
    #endregion


    #region INTERNAL FUNCTIONS

    /// <summary>
    /// Fixes the LitJson value's type as an object, so events that add no fields, such as the tab
    /// clicks, still serialize as a JSON object and can take the keys Report adds.
    /// </summary>
    private static JsonData NewJsonObject()
    {
        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Object);
        return jsonData;
    }

    /// <summary>
    /// Builds the attributes sent with every event; it is rebuilt on each Report call, so it
    /// reflects the profile at the moment of that call.
    /// </summary>
    private static JsonData GetPlayerState()
    {
        JsonData jsonData = NewJsonObject();

        // Device language, operating system and model are always filled, even before a profile
        // exists.
        jsonData["osleng"] = Application.systemLanguage.ToString();
        jsonData["ostype"] = SystemInfo.operatingSystem;
        jsonData["hwty"] = SystemInfo.deviceModel;

        UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;

        // Check if we have a profile, if not so we are not post registering
        // and probably doing tutorial or something
        if (userProfile == null)
        {
            // Without a profile only the three device fields are returned.
            return jsonData;
        }

        //=================Header==================
        jsonData["uid"] = userProfile.basicUserData._id.ToString();
        // The account type is sent as its numeric enum value in string form.
        jsonData["accounttype"] = ((int)userProfile.accountType).ToString();

        // "migrated" or "new", taken from the profile's migrated flag.
        jsonData["usertype"] = userProfile.basicUserData.migrated ? "migrated" : "new";

        //=================Important fields set 01==================

        jsonData["bronzetotal"] = Singleton<AchievementUtils>.instance.AchievementCount(TrophyType.BRONZE);
        // Each trophy tier count is asked from the achievement utility separately.
        jsonData["silvertotal"] = Singleton<AchievementUtils>.instance.AchievementCount(TrophyType.SILVER);
        jsonData["goldtotal"] = Singleton<AchievementUtils>.instance.AchievementCount(TrophyType.GOLD);
        jsonData["platinumtotal"] = Singleton<AchievementUtils>.instance.AchievementCount(TrophyType.PLATINUM);


        jsonData["dhlvxpr"] = ReportingUtils.HeroesLevel(ForceSide.DARK_SIDE);
        jsonData["lhlvxpr"] = ReportingUtils.HeroesLevel(ForceSide.LIGHT_SIDE);

        jsonData["regat"] = userProfile.basicUserData.registrationTs.ToString();
        jsonData["firstpurchase"] = userProfile.basicUserData.firstHardCurrencyPurchaseTs.ToString();
        jsonData["totalpaid"] = userProfile.basicUserData.totalHardCurrencySpent.ToString();
        // The tower relics field uses the same formatter as MissionStartEvent.
        jsonData["towerrelics"] = ReportingUtils.UserTowerRelics(userProfile.towers);
        jsonData["towerssidelvxp"] = ReportingUtils.GetTowerLevels(userProfile.towers);
        jsonData["genuine"] = ReportingUtils.CheckGenuine();

        //==============Last Usable Name(Updated)===============
        jsonData["name"] = userProfile.basicUserData.name;

        // The per-rarity champion totals are computed from the profile passed in.
        jsonData["heroesrarityamt"] = ReportingUtils.TotalChampionsPerRarity(userProfile);
        jsonData["dhlvxpr"] = ReportingUtils.GetForceSideChamps(userProfile, ForceSide.DARK_SIDE);
        jsonData["lhlvxpr"] = ReportingUtils.GetForceSideChamps(userProfile, ForceSide.LIGHT_SIDE);
        // The profile's currencies are flattened with ',' as the separator.
        jsonData["inventory"] = ReportingUtils.DictToString(userProfile.currencies, ',');

        jsonData["energycap"] = userProfile.maxMissionEnergy;

        //FB Demographic
        jsonData["ar"] = (userProfile.IsLoggedWithFacebook) ? userProfile.socialData.ageRange : string.Empty;
        // Age range and gender are filled only for Facebook-logged users; otherwise they are empty
        // strings.
        jsonData["gen"] = (userProfile.IsLoggedWithFacebook) ? userProfile.socialData.gender : string.Empty;

        // Rank, farthest mission and star fields depend on the client data model, so without it
        // the state is returned with only the fields set so far.
        if (ClientDataModel.current == null)
        {
            return jsonData;
        }

        jsonData["playerrank"] = userProfile.playerRank.ToString();
        // The farthest mission is looked up separately for the light side and the dark side.
        jsonData["hmcl"] = MissionUtils.GetFarthestMissionIdPerForceSide(ForceSide.LIGHT_SIDE);
        jsonData["hmcd"] = MissionUtils.GetFarthestMissionIdPerForceSide(ForceSide.DARK_SIDE);

        jsonData["swd"] = ReportingUtils.GetTotalStarsPerWorld(ForceSide.DARK_SIDE);
        // Star totals are computed per force side, dark and light.
        jsonData["swl"] = ReportingUtils.GetTotalStarsPerWorld(ForceSide.LIGHT_SIDE);

        return jsonData;
    }

    private static void Report(string evcl, string evId, JsonData _payload)
    {
        //---------Header--------

        _payload["environment"] = AppConfig.specName;

        // The environment key must be set before this serialization, or it would not reach the
        // sent payload string.
        string payloadString = _payload.ToJson();

        // The player state is built after the payload is serialized and is sent as a separate
        // attribute string, not merged into the payload.
        JsonData customKeys = GetPlayerState();

        string attrString = customKeys.ToJson();

        // Log All Reporting Events
        if (AppConfig.traceAnalytics)
        {
            // With tracing on, the event class, id, payload and attributes are logged in that
            // order, matching what is sent.
            Log.Info("Reporting: {0} {1} {2} {3}", evcl, evId, payloadString, attrString);
        }

        // The arguments are the event class, the event id, null in the third slot, then the
        // payload and attribute JSON strings.
        LCDSDK.ReportEvent(
            evcl,
            evId,
            null,
            payloadString,
            attrString
        );
    }

    #endregion INTERNAL FUNCTIONS

    #endregion GAME
}
