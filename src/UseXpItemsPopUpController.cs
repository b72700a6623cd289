/*
 * Popup that lists the player's currencies usable as champion XP or player-rank XP and applies
 * them one at a time. Initialize builds itemList from currencies that show in inventory and have
 * an entry in the matching XP table, fills the scroll table, waits for the show transition, then
 * sets up the champion or player header. Each use is applied locally at once: stock is
 * decremented, XP added and the bar animated, and the use is counted in itemsUsed. The batch goes
 * to the server when the count reaches itemUsesToCallServer and again on destroy, and is cleared
 * when the response arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using LeaderBoards;
using UnityEngine;

public class UseXpItemsPopUpController : PopupController
{
    public enum ItemType { Champion, PlayerRank }

	[Serializable]
	public struct Modals {
		public SlidingModalsManager manager;
        public RewardHelpModalController rewardHelpModal;
	}

    public class Model : PopupDataModel {
        public string championDMId;
        public ItemType itemType;
        public Action onItemUseCb;
    }
	
	public class ChampionGetter {
        /// <summary>
        /// Caches the champion instance id. Empty means not found, so a failed lookup is retried on
        /// every access.
        /// </summary>
        string _championInstanceId = string.Empty;

		public ChampionGetter(string championDMId) {
			this.championDMId = championDMId;
		}

		public string championDMId { get; private set; }
		public ChampionDM championDM { get { return ClientDataModel.current.championsDM.TryGetValue(championDMId); } }

		string championInstanceId {
			get {
				if (!string.IsNullOrEmpty(_championInstanceId)) return _championInstanceId;
				// Takes the first owned champion whose championId matches.
				var championPair = Singleton<UserProfileManager>.instance.userProfile.champions.Values.FirstOrDefault(w => w.championId.Equals(championDMId));
				_championInstanceId = championPair != null ? championPair.id : string.Empty;
				return _championInstanceId;
			}
		}

		public ChampionInstance championInstance {
			get {
				// Null when the player owns no champion of this type.
				return string.IsNullOrEmpty(championInstanceId) ? null :
								Singleton<UserProfileManager>.instance.userProfile.champions[_championInstanceId];
			}
		}
	}

	public ScrollableList table;
	public GameObject noItemsContainer;
	public PortraitDetailsManager detailsManager;
	/// <summary>
	/// Compared with == against the count of local uses; the count resets only when a server
	/// response clears the batch.
	/// </summary>
	[Header("Config")] public int itemUsesToCallServer;
	/// <summary>
	/// Number of item slots per table row, used to compute how many rows the table needs.
	/// </summary>
	[Range(1, 4)] public int expectedItems = 1;
    public Modals modals;

	[Header("Champion Stuff")]
	public GameObject championContentsContainer;
	public UILabel championNameLabel;
	public ChampionXpBarController championXpBarController;
	public GameObject championLevelUpEffectContainer;

	[Header("PlayerXp Items Stuff")]
	public GameObject playerXpContentsContainer;
	public UITexture playerAvatarTexture;
	public UILabel playerNameLabel;
	public PlayerRankBarController playerRankBarController;
	public GameObject playerLevelUpEffectContainer;

	[Range(0.1f, 5f)] public float animationDelaySeconds = 0.1f;

	Dictionary<string, CurrencyAmount> itemsUsed;
	Model popUpModel;
	ChampionGetter champion;
	List<InventoryItem> itemList;
	Coroutine loadChampionPortraitCoroutine;
	int itemsUsedAmount;

	protected override void Start() {
        noItemsContainer.SetActive(false);
        championLevelUpEffectContainer.SetActive(false);
        playerLevelUpEffectContainer.SetActive(false);
		// Draws the list camera above the popup camera.
		table.camera.depth = camera.depth + 1;
		// Incremented here and decremented in OnDestroy.
		PopupManager.popupIdCounter++;
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => { StartCoroutine(Initialize()); });
		// Editor-only: with no model, the scene goes online on its own, and Initialize then picks
		// a random owned champion.
		if (model == null && Application.isEditor) {
			Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
		}
    }

	IEnumerator Initialize() {
        popUpModel = model as Model;
        if (popUpModel == null && Application.isEditor) {
            popUpModel = new Model();
            popUpModel.championDMId = Singleton<UserProfileManager>.instance.userProfile.champions.GetRandomElement().championId;
        }

        championContentsContainer.SetActive( popUpModel.itemType == ItemType.Champion);
        playerXpContentsContainer.SetActive( popUpModel.itemType == ItemType.PlayerRank);

		UserProfile up = Singleton<UserProfileManager>.instance.userProfile;
		itemList = new List<InventoryItem>();
		// Keeps only currencies that have a currency entry, are shown in inventory, and have XP
		// data for the popup's item type.
		foreach (KeyValuePair<string, int> pair in up.currencies) {
			CurrencyDM cdm = null;
			if(!ClientDataModel.current.currenciesDM.TryGetValue(pair.Key, out cdm)) continue;
			if(!cdm.showInInventory) continue;
			bool dmExists = false;
			if(popUpModel.itemType == ItemType.Champion)        dmExists = ClientDataModel.current.championXPItemsDM.ContainsKey(pair.Key);
			else if(popUpModel.itemType == ItemType.PlayerRank) dmExists = ClientDataModel.current.rankXPItemsDM.ContainsKey(pair.Key);
			if(!dmExists) continue;
			itemList.Add(new InventoryItemCurrency(pair.Key, InventoryController.InventoryItemType.CURRENCY, cdm));
		}
		ConfigureTable();

        // The header is configured only after the show transition has finished.
        if (mainPopUpSlider != null) {
            mainPopUpSlider.StartShowTransition(false);
			yield return StartCoroutine(mainPopUpSlider.WaitToBeActiveAndShowing());
        }

        if(popUpModel.itemType == ItemType.Champion) 		ConfigureChampion();
		else if(popUpModel.itemType == ItemType.PlayerRank)	ConfigurePlayer();
	}

    void ConfigureChampion() {
		champion = new ChampionGetter(popUpModel.championDMId);
		championNameLabel.text = champion.championDM.name;
		championXpBarController.championInstance = champion.championInstance;
		// Sets the bar to the current XP without animation.
		championXpBarController.SetNewLevel(champion.championInstance.xp, 0, false);
		championXpBarController.onLevelUpCb += ChampionXpBarController_onLevelUpCb;
		LoadChampionPortrait();
	}

	void ChampionXpBarController_onLevelUpCb(int oldLevel, int newLevel, int newXp) {
		// Each level-up reported by the bar writes its XP back to the instance and refreshes the
		// portrait; the effect plays only when the level actually rose.
		champion.championInstance.xp = newXp;
		detailsManager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo() {
			championDM = champion.championDM,
			championInstance = champion.championInstance
		}, PortraitDetailsManager.ShowOptions.PortraitConfig, OnChampionClick);
		if(newLevel > oldLevel) {
			detailsManager.ShowLevelUpEffect();
			championLevelUpEffectContainer.SetActive(true);
		}
	}

    void ConfigurePlayer() {
        UserProfile userProfile = Singleton<UserProfileManager>.instance.userProfile;

        StartCoroutine(SetAvatarPicture(userProfile.basicUserData._id.ToString(), userProfile.basicUserData.fbId));

        // The display name is the text before the first '#'; Split always returns at least one
        // element.
        string[] playerData = userProfile.basicUserData.name.Split('#');
        playerNameLabel.text = (playerData.Length > 0) ? playerData[0] : string.Empty;;
    }

    IEnumerator SetAvatarPicture(string userId, string fbId) {
        yield return StartCoroutine(Singleton<UserProfileManager>.instance.DownloadSelfUserPicture());
        Texture picture = UserAvatarsManager.GetUserPicture(userId, fbId);
        if (picture != null) {
            playerAvatarTexture.mainTexture = picture;
        }
    }

	void LoadChampionPortrait() {
		if (loadChampionPortraitCoroutine != null) StopCoroutine(loadChampionPortraitCoroutine);
		detailsManager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo() {
			championDM = champion.championDM,
			championInstance = champion.championInstance
		}, PortraitDetailsManager.ShowOptions.PortraitConfig, OnChampionClick);

		loadChampionPortraitCoroutine = StartCoroutine(
				 detailsManager.LoadChampionPortrait(
							  champion.championDM,
							  PortraitDetailsManager.ImageType.Portrait,
							  true));
	}

	void ReloadTable() {
		var count = itemList.Count;
		// Ceiling division. For example, 7 items at 3 per row gives 2 + 1 = 3 rows.
		var requiredRows = (count / expectedItems) + (count % expectedItems > 0 ? 1 : 0);
		table.ReloadData(requiredRows);
		table.GotoTop();
		noItemsContainer.SetActive(count == 0);
	}

	void ConfigureTable() {
		table.SetConfigureInstanceDelegate(ConfigureInstance);
		ReloadTable();
	}
	
	void ConfigureInstance(Transform itemContainer, int index) {
		var item = itemContainer.GetComponent<UseItemGroupItemController>();
		var itemsInTheSameRow = item.items.Count;
		for (var i = 0; i < itemsInTheSameRow; i++) {
			// Row index times slots plus slot index: row 2 with 3-slot rows covers items 6–8.
			// Slots past the end get null, which hides them.
			var itemId = i + (index * itemsInTheSameRow);
			var listItem = (itemList.Count > itemId) ? itemList[itemId] : null;
			item.Configure(listItem, i, OnItemClick, OnUseItemCb);
		}
	}

	void OnItemClick(InventoryItem item) {
		RewardItem reward = new RewardItem();
		reward.rewardId = item.id;
		// Non-currency items are shown as relics.
		reward.rewardType = (item.type == InventoryController.InventoryItemType.CURRENCY)
						        ? RewardType.CURRENCY : RewardType.RELICS;
		modals.rewardHelpModal.Configure(reward, false);
	}

    public void OnChampionClick() {
        modals.rewardHelpModal.Configure(new RewardItem() {
                                             rewardType = RewardType.CHAMPION,
                                             rewardId = popUpModel.championDMId
                                         }, true);
	}

	void OnUseItemCb(InventoryItem item) {
		Log.Debug("Using Item {0}", item.name);
		if(popUpModel.itemType == ItemType.Champion) {
			// Cancels a running bar animation so the new use starts from the already updated XP.
			if(championXpBarController.showingAnimation) 		
                championXpBarController.CancelCurrentAnimation();
		} else if(popUpModel.itemType == ItemType.PlayerRank) {
			if(playerRankBarController.showingAnimation) 	
                playerRankBarController.CancelCurrentAnimation();
		}
		StartCoroutine(TriggerAddNewItemUse(item));
	}

    IEnumerator TriggerAddNewItemUse(InventoryItem item) {
        // Waits one frame before applying the use.
        yield return null;
        // A use that gives no XP shows an error popup and skips onItemUseCb.
        if(!AddNewItemUse(item)) {
            PopupManager.ShowPopup(PopupDataModel.Ok(
                Singleton<AppLocalization>.instance.Get("UI_UseXpItems_UnableToUseTitle"),
                Singleton<AppLocalization>.instance.Get("UI_UseXpItems_UnableToUseMsg"),
                SceneRegistry.GenericPopUpScene));
            yield break;
        }
        if(popUpModel.onItemUseCb != null)
            popUpModel.onItemUseCb();
    }

	bool AddNewItemUse(InventoryItem item) {
		// Returns zero or less once the target is at its cap, so nothing is consumed.
		if(GetXpToGive(item, popUpModel.itemType) <= 0) return false;
		if(itemsUsed == null)                           itemsUsed = new Dictionary<string, CurrencyAmount>();
		if(!itemsUsed.ContainsKey(item.id))             itemsUsed[item.id] = new CurrencyAmount(item.id, 0);
		itemsUsed[item.id].amount++;
		itemsUsedAmount += 1;
		// Stock is decremented locally before the server confirms. At zero the item is removed
		// from both the list and the currencies, and the table is reloaded.
		Singleton<UserProfileManager>.instance.userProfile.currencies[item.id] -= 1;
		if(Singleton<UserProfileManager>.instance.userProfile.currencies[item.id] == 0) {
			itemList.Remove(item);
			Singleton<UserProfileManager>.instance.userProfile.currencies.Remove(item.id);
			ReloadTable();
		}
		if(popUpModel.itemType == ItemType.Champion) 		UpdateChampionUI(item);
		if(popUpModel.itemType == ItemType.PlayerRank) 		UpdatePlayerRankUI(item);
		if(itemsUsedAmount == itemUsesToCallServer) CallToServer();
		return true;
	}

	void CallToServer() {
		// No pending uses means no call, which keeps the flush in OnDestroy harmless.
		if(itemsUsed == null  || itemsUsed.Count == 0) return;
		switch(popUpModel.itemType) {
			case ItemType.Champion:
				Singleton<SessionManager>.instance.UseChampionXPItems(
												  champion.championInstance.id,
												  itemsUsed.Values.ToList(),
											(response) => { ClearItemsUsed(); }
										  );
				break;
			case ItemType.PlayerRank:
				Singleton<SessionManager>.instance.UseUserItems(
												  itemsUsed.Values.ToList(),
												  (response) => { ClearItemsUsed(); }
											  );
				break;
		}
	}

	void ClearItemsUsed() {
		itemsUsed.Clear();
		itemsUsedAmount = 0;
	}

	void UpdatePlayerRankUI(InventoryItem item) {
		int xpToAdd = GetXpToGive(item, ItemType.PlayerRank);
		// Animates the bar from the old points to the new, then stores the new total.
		playerRankBarController.SetNewLevel(Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints + xpToAdd, Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints, true);
		Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints += xpToAdd;
	}

	int UpdateChampionUI(InventoryItem item) {
		int xpToAdd = GetXpToGive(item, ItemType.Champion);
		// Animates from the old XP to the new, then writes the XP to the instance.
		championXpBarController.SetNewLevel(champion.championInstance.xp + xpToAdd, champion.championInstance.xp, true);
		champion.championInstance.xp += xpToAdd;
		return xpToAdd;
	}

	int GetXpToGive(InventoryItem item, ItemType itemType) {
		switch(itemType) {
			case ItemType.Champion:
				var xpItemDm = ClientDataModel.current.championXPItemsDM.TryGetValue(item.id);
				// The cap check uses the XP after the item. For example, with xp 900 and an item
				// worth 200, if 1100 XP would reach currentMaxLevel, the gain is cut to the cap's
				// XP minus 900.
				int targetXp = champion.championInstance.xp + xpItemDm.xpAmount;
				int targetLv = UserProgressionUtils.HeroXpToLevel(targetXp);
				if(targetLv < champion.championInstance.currentMaxLevel)
					return xpItemDm.xpAmount;
				targetXp = UserProgressionUtils.HeroLevelToXp(champion.championInstance.currentMaxLevel);
				return targetXp - champion.championInstance.xp;
			case ItemType.PlayerRank:
				var rankXpItemDm = ClientDataModel.current.rankXPItemsDM.TryGetValue(item.id);
				// Unlike the champion case, this checks the current points rather than the points
				// after the item. The item gives its full amount until the rank reaches max, and
				// after that only the remaining gap to the max rank's points.
				targetXp = Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints;
				targetLv = UserProgressionUtils.PlayerXpToRank(targetXp);
				if(targetLv < UserProgressionUtils.MaxRankLevel())
					return rankXpItemDm.xpAmount;
				targetXp = UserProgressionUtils.PlayerRankToXp(UserProgressionUtils.MaxRankLevel());
				return targetXp - Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints;
			default: return 0;
		}
	}

	public override void OnBackButton() {
		// Back closes the active modal first and only then the popup.
		if (modals.manager.isAnyModalActive) {
			modals.manager.HideActiveModal();
		} else base.OnBackButton();
	}

	public override void OnDismissButton() {
		if (modals.manager.isAnyModalActive) {
			modals.manager.HideEverythingWithDelay(base.OnDismissButton);
		} else base.OnDismissButton();
	}

	void OnDestroy() {
		// Sends any uses still pending before the popup goes away.
		CallToServer();
		PopupManager.popupIdCounter--;
	}
}
