/*
 * Keeps per-item notification flags for champions, store offers and tasks, built from the player's
 * profile and the client data model, and exposes Any* checks over them. Awake creates the three
 * dictionaries and listens for rank-ups, which are reported along with the tasks the new rank
 * unlocks. Start waits until online, adds an entry for each data model id, and computes the flags
 * once. Only then does it subscribe each Update method to the profile's Updated event. Every
 * Update method resets all of its entries before recomputing them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using System.Linq;

public class UserProfileUtils : Singleton<UserProfileUtils> {
	public Dictionary<string, ChampionNotification> championNotifications;
	public Dictionary<string, StoreNotification> storeNotifications;
	public Dictionary<string, TaskProgress.TaskStatus> taskNotifications;
	
	void Awake() {
		championNotifications = new Dictionary<string, ChampionNotification>();
		storeNotifications = new Dictionary<string, StoreNotification>();
		taskNotifications = new Dictionary<string, TaskProgress.TaskStatus>();

		UserProfileManager.instance.onRankUp += onRankUp;
	}

	IEnumerator Start() {
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		UserProfile profile = UserProfileManager.instance.userProfile;

		string[] keys = ClientDataModel.current.championsDM.Keys.ToArray();
		foreach(string k in keys) {
			championNotifications.Add(k, new ChampionNotification());
		}
		UpdateChampionNotifications(profile);
		// Subscribing after the initial fill means an update never runs against a dictionary that
		// is still missing entries.
		UserProfileManager.instance.Updated += UpdateChampionNotifications;
		
		// Offers are filtered only here, so an offer excluded now, such as a migrated-only offer
		// before migration, never gets an entry later.
		keys = ClientDataModel.current.storeDM.Values.Where(o => IsOfferDataAvailable(o)).Select(o => o.id).ToArray();
		foreach(string k in keys) {
			storeNotifications.Add(k, new NormalStoreNotification(ClientDataModel.current.storeDM[k]));
		}
		
		// Normal and daily offers share storeNotifications, so their ids must not repeat across
		// the two tables, because Add throws on a duplicate key.
		keys = ClientDataModel.current.dailyStoreDM.Values.Where(o => IsOfferDataAvailable(o)).Select(o => o.id).ToArray();
		foreach(string k in keys) {
			storeNotifications.Add(k, new DailyStoreNotification());
		}
		
		UpdateStoreNotifications(profile);
		UserProfileManager.instance.Updated += UpdateStoreNotifications;

		keys = ClientDataModel.current.tasksDM.Keys.ToArray();
		foreach(string k in keys) {
			taskNotifications.Add(k, TaskProgress.TaskStatus.LOCKED);
		}
		
		UpdateTaskNotifications(profile);
		UserProfileManager.instance.Updated += UpdateTaskNotifications;
	}

	void onRankUp(BasicUserData oldBasicData, BasicUserData newBasicData) {
		int oldLevel = UserProgressionUtils.PlayerXpToRank(oldBasicData.playerRankPoints);
		int newLevel = UserProgressionUtils.PlayerXpToRank(newBasicData.playerRankPoints);
		
		Reporting.PlayerRankUp(oldLevel, newLevel, oldBasicData.playerRankPoints, newBasicData.playerRankPoints);

		// Picks tasks whose minimum rank lies in (oldLevel, newLevel]. Going from rank 4 to 6
		// reports tasks needing rank 5 or 6 but not 4. Only tasks that are not locked, whose world
		// is unlocked and whose prerequisites are complete are included.
		TaskDM[] tasksUnlocking = ClientDataModel.current.tasksDM.Values
			.Where(t => oldLevel < t.minPlayerRank && t.minPlayerRank <= newLevel
			             && !t.isLocked && t.isReqWorldUnlocked && t.isPrerequisiteComplete).ToArray();
		
		Reporting.TaskUnlock(tasksUnlocking);
	}

	/// <summary>
	/// Runs in two passes. First, every champion entry is reset and marked recruitable when its
	/// starting rarity's badge cost fits the badge currency held. Second, each owned champion loses
	/// canRecruit and gains canPromote when a next rarity exists whose cost is at most the balance.
	/// It also records each unlocked rarity that has at least one perk passing CheckPerkRequisites.
	/// </summary>
	void UpdateChampionNotifications(UserProfile profile) {
		float start = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Starting UpdateChampionNotifications");
		
		foreach(var notification in championNotifications) {
			notification.Value.Reset();
			ChampionDM champDM = ClientDataModel.current.championsDM[notification.Key];
			int amountCoins = profile.currencies.TryGetValue(champDM.badge_currencyId);
			championNotifications[champDM.id].canRecruit = champDM.startingRarityDM.badgesCost <= amountCoins;
		}
		
		foreach(ChampionInstance champ in profile.champions.Values) {
			championNotifications[champ.championId].canRecruit = false;
			int amountCoins = profile.currencies.TryGetValue(champ.championDM.badge_currencyId);
			championNotifications[champ.championId].canPromote = (champ.nextChampionRarityDM != null) && !(champ.nextChampionRarityDM.badgesCost > amountCoins);
			
			if(champ.unlockedChampionRaritiesDM == null) continue;
			champ.unlockedChampionRaritiesDM.ForEach(r => {
				if(r.perksDM.Any(p => CheckPerkRequisites(profile, champ, p, r))) {
					championNotifications[champ.championId].rarityNotifications.Add(r.id);
				}
			});
		}
		
		float end = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Finished UpdateChampionNotifications in {0} seconds", (end - start).ToString("N2"));
	}
	
	bool CheckPerkRequisites(UserProfile profile, ChampionInstance champ, PerkDM perkDM, ChampionRarityDM rarityDM) {
		// A perk counts when it is not the empty perk id, is not yet unlocked, is not blocked, and
		// its costs can be paid.
		return perkDM.id != PerkDM.EMPTY_PERK_ID && !champ.IsPerkUnlocked(perkDM, rarityDM) && !champ.isPerkBlocked(perkDM, rarityDM) && perkDM.CanPayCosts;
	}

	public bool AnyChampionNotification() {
		return championNotifications.Values.Any(c => c.hasAnyNotification);
	}
	
	/// <summary>
	/// Reset marks every offer unavailable and new. Availability is then recomputed per offer type,
	/// and any id stored under STORE_OFFERS is marked as not new.
	/// </summary>
	void UpdateStoreNotifications(UserProfile profile) {
		float start = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Starting UpdateStoreNotifications");
		
		foreach(var notification in storeNotifications) {
			notification.Value.Reset();
			if(notification.Value is NormalStoreNotification) {
				NormalStoreNotification not = notification.Value as NormalStoreNotification;
				not.available = IsOfferAvailable(not.offerDM);
			}
			else if(notification.Value is DailyStoreNotification) {
				DailyStoreNotification not = notification.Value as DailyStoreNotification;
				// Daily offers are always available. cooldownTs is the matching purchase's next
				// availability time, or 0 when there is no purchase.
				not.available = true;
				Purchase p = profile.purchases.TryGetValue(notification.Key);
				not.cooldownTs = (p == null) ? 0 : p.nextAvailabilityTs;
			}
			
		}

		KeyValueStorage optionsInstance = KeyValueStorage.Instance(KeyValueStorage.Storage.STORE_OFFERS);
		
		string specialStr = optionsInstance.GetValue<string>(OfferCategory.SPECIAL.ToString(), string.Empty);
		string heroesStr = optionsInstance.GetValue<string>(OfferCategory.HERO.ToString(), string.Empty);
		string itemsStr = optionsInstance.GetValue<string>(OfferCategory.ITEM.ToString(), string.Empty);

		// The three category values are joined with ';' and split again, giving one list of offer
		// ids that count as already seen.
		string[] offersArray = (specialStr + ";" + heroesStr + ";" + itemsStr).Split(';');
		foreach(var offerId in offersArray) {
			if(storeNotifications.ContainsKey(offerId)) {
				storeNotifications[offerId].isNew = false;
			}
		}
		
		float end = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Finished UpdateStoreNotifications in {0} seconds", (end - start).ToString("N2"));
	}

	bool IsOfferDataAvailable(StoreOfferDM offer) {
		if(offer.availableOnlyIfMigrated && !UserProfileManager.instance.userProfile.basicUserData.migrated) {
			return false;
		}
		return offer.offerCategory == OfferCategory.SPECIAL || offer.offerCategory == OfferCategory.HERO || offer.offerCategory == OfferCategory.ITEM;
	}
	
	bool IsOfferDataAvailable(DailyStoreOfferDM offer) {
		return offer.offerCategory == OfferCategory.SPECIAL || offer.offerCategory == OfferCategory.HERO || offer.offerCategory == OfferCategory.ITEM;
	}

	/// <summary>
	/// A normal offer needs an active event if it is event-only, and also a sufficient player rank,
	/// purchases left and a valid time window.
	/// </summary>
	bool IsOfferAvailable(StoreOfferDM offer) {
		if(offer.availableOnlyInEvent && !SWTDEventManager.instance.IsAnyEventActive()) 
		{
			return false;
		}
		
		UserProfile profile = UserProfileManager.instance.userProfile;
		return offer.minPlayerRank <= profile.playerRank && profile.HasPurchasesLeft(offer) && offer.isValidInTime;
	}
	
	public bool AnyStoreNotification() {
		return storeNotifications.Values.Any(s => s.hasAnyNotification);
	}
	
	void UpdateTaskNotifications(UserProfile profile) {
		float start = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Starting UpdateTaskNotifications");

		KeyValueStorage optionsInstance = KeyValueStorage.Instance(KeyValueStorage.Storage.TASKS);

		// The keys are copied because assigning to the dictionary while enumerating its Keys would
		// invalidate the enumerator.
		List<string> keys = new List<string>(taskNotifications.Keys);
		
		foreach(string t in keys) {
			taskNotifications[t] = TaskProgress.TaskStatus.LOCKED;
			if(!ClientDataModel.current.tasksDM.ContainsKey(t)) continue;
			TaskProgress.TaskStatus s = ClientDataModel.current.tasksDM[t].progress.status;

			if (s == TaskProgress.TaskStatus.LOCKED && ClientDataModel.current.tasksDM[t].progress.isComplete) {
				if (!optionsInstance.Contains(t)) {
					taskNotifications[t] = s;
				}
			} else {
				// Any status other than LOCKED is copied over, and the task id is removed from
				// TASKS storage.
				taskNotifications[t] = s;
				optionsInstance.Remove(t);
			}
		}

		float end = Time.realtimeSinceStartup;
		Log.Debug("UserProfileUtils: Finished UpdateTaskNotifications in {0} seconds", (end - start).ToString("N2"));
	}

	public bool AnyTaskNotification() {
		// Only these three statuses count as task notifications.
		return taskNotifications.Values.Any(t => t == TaskProgress.TaskStatus.READY || t == TaskProgress.TaskStatus.FINISHED || t == TaskProgress.TaskStatus.NOT_COLLECTED);
	}
}


public class ChampionNotification {
	public bool canRecruit;
	public bool canPromote;
	public List<string> rarityNotifications;
	public ChampionNotification() {
		rarityNotifications = new List<string>();
		Reset();
	}
	public void Reset() {
		canRecruit = false;
		canPromote = false;
		rarityNotifications.Clear();
	}
	
	public bool hasAnyNotification { get {
			return canRecruit ||
			canPromote ||
			rarityNotifications.Count > 0;
		}
	}
}

/// <summary>
/// Reset sets available to false and isNew to true, so an offer notifies only once it is marked
/// available and while it is still unseen.
/// </summary>
public abstract class StoreNotification {
	public bool available;
	public bool isNew;
	
	protected StoreNotification() { }
	
	public virtual void Reset() {
		available = false;
		isNew = true;
	}
	
	public virtual bool hasAnyNotification { get {
			return available && isNew;
		}
	}
}

public class NormalStoreNotification : StoreNotification {
	public StoreOfferDM offerDM;
	public NormalStoreNotification(StoreOfferDM o) {
		offerDM = o;
		Reset();
	}
	
	public override bool hasAnyNotification { get {
			// Also requires the offer's time window to be valid at the moment of reading, not only
			// at the last update.
			return base.hasAnyNotification && offerDM.isValidInTime;
		}
	}
}

public class DailyStoreNotification : StoreNotification {
	public long cooldownTs;
	
	public DailyStoreNotification() { }
	
	public override void Reset() {
		base.Reset();
		cooldownTs = 0;
	}
	
	public override bool hasAnyNotification { get {
			// A daily offer notifies when it is available and new, or when it is available and its
			// cooldown has passed. A cooldownTs of 0 (no purchase) counts as passed.
			return base.hasAnyNotification ||
				(available && !(cooldownTs > TimeUtility.ServerTs));
		}
	}
}
