/*
 * Shows the detail popup for one inventory item and routes its use and sell actions. Start defers
 * Initialize until the app is online. Initialize then fills the labels and icon, shows the sell
 * and use buttons the item allows, and shows the equipped-relic panel when it applies. Using a
 * champion XP item goes through the champion selector and then a confirm dialog; other usable
 * currencies open the player rank dialog. Each dialog reports an amount back, negative on cancel;
 * this popup sends the server request, asks the dialog to animate, and AfterItemAnimation
 * refreshes the list and closes the popup. Selling opens the sell dialog, whose amount starts a
 * coroutine that waits for the server callback or a cancel before hiding the modals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BridaFen.Common.Singleton;

public class InventoryDetailPopUpController : PopupController
{
	/// <summary>
	/// Input passed in as the popup's model. inventoryItem is read by every handler, and the
	/// callbacks let the opener refresh its list or react to a sale.
	/// </summary>
	public class Model : PopupDataModel
	{
		public InventoryItem inventoryItem;

		/// <summary>
		/// Invoked without a null check after a successful use or sale, so the opener has to set
		/// it.
		/// </summary>
		public Action onListUpdated;
		/// <summary>
		/// Optional; receives the sold item and a currency item built from the currency it was sold
		/// for.
		/// </summary>
		public Action<InventoryItem, InventoryItem> onItemSell;
		/// <summary>
		/// Optional; runs after the popup closes once a use animation has finished.
		/// </summary>
		public Action afterAnimationCallback;
	}

	/// <summary>
	/// These dialogs are shown through slidingManager, whose active-modal state OnBackButton
	/// checks.
	/// </summary>
	public AnimatedSlideWithOffset sellDialog;
	public AnimatedSlideWithOffset useItemOnChampionConfirmDialog;
	public AnimatedSlideWithOffset usePlayerRankXpItemDialog;
	public SlidingModalsManager slidingManager;

	public UILabel descriptionLabel;
	public UILabel amountLabel;

	public RewardIconHandler rewardIconPrefab;
	public Transform iconParent;
	public GameObject howToGetButton;

	public InventoryEquipedRelicController inventoryEquipedRelicController;

	public InventoryUseXPItemController useItemOnChampionController;
	public InventoryUsePlayerRankItemController usePlayerRankItemController;

	private Model inventoryModel;
	private ChampionInstance currentChampInstance; //not null only when using xp item on champ

	protected override void Start()
	{
		// Initialize reads the user profile and client data model, so it runs only once the app
		// reaches OnlineReady.
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
		if (model == null && Application.isEditor) //Testing CODE
		{
			// With no model in the editor, pushing the app online at BootReady lets OnlineReady
			// fire, so Initialize still runs, using the fallback item.
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	void Initialize()
	{
		inventoryModel = model as Model;
		if (inventoryModel == null)
		{
			//This is just a crappy failsafe in case we try to open the scene without having any inventory item. Will trigger errors further down the code if triggered
			var currencies = new List<string>(Singleton<UserProfileManager>.instance.userProfile.currencies.Keys);
			// The fallback wraps the first key of the profile's currency dictionary as a currency
			// item.
			if (currencies.Count > 0)
			{
				var currencyDM = ClientDataModel.current.currenciesDM[currencies[0]];
				var inventoryItem = new InventoryItemCurrency(currencies[0], InventoryController.InventoryItemType.CURRENCY, currencyDM);
				inventoryModel = new Model
				{
					inventoryItem = inventoryItem
				};
			}
			else
			{
				Log.Error("Can't open this scene, user has no currencies");
			}
		}
		// Right is sell and left is use; both start hidden and are turned on below according to
		// the item's flags.
		leftButton.gameObject.SetActive(false);
		rightButton.gameObject.SetActive(false);
		
		howToGetButton.SetActive(inventoryModel.inventoryItem.showHowToGet);
		title.text = inventoryModel.inventoryItem.name;
		descriptionLabel.text = inventoryModel.inventoryItem.description;
		// Counts above 99 are capped in the label: 150 shows "99+", while 99 shows "99".
		amountLabel.text = inventoryModel.inventoryItem.amount > 99 ? "99+" : inventoryModel.inventoryItem.amount.ToString();

		//Item Icon
		var rewardIcon = Instantiate(rewardIconPrefab) as RewardIconHandler;
		iconParent.MakeChild(rewardIcon.transform, gameObject.layer);
		// The icon loads asynchronously on this popup's coroutine.
		StartCoroutine(rewardIcon.SetIcon(inventoryModel.inventoryItem));
	
		if (inventoryModel.inventoryItem.isSellable)
		{
			rightButton.gameObject.SetActive(true);
		}

		if (inventoryModel.inventoryItem.isUsable)
		{
			leftButton.gameObject.SetActive(true);
		}

		//Only one button visible, center it
		if (rightButton.gameObject.activeInHierarchy && !leftButton.gameObject.activeInHierarchy)
		{
			// The visible button is moved to the x midpoint between the two buttons.
			CenterButton(rightButton, leftButton);
		}

		if (leftButton.gameObject.activeInHierarchy && !rightButton.gameObject.activeInHierarchy)
		{
			CenterButton(leftButton, rightButton);
		}
	
		// The equipped panel appears only for a relic whose profile instance is equipped. Any
		// other item, or a relic missing from the profile, hides the panel and ends Initialize.
		RelicInstance relicInstance = null;
		if (inventoryModel.inventoryItem.type == InventoryController.InventoryItemType.RELIC)
		{
			relicInstance = Singleton<UserProfileManager>.instance.userProfile.relics.TryGetValue(inventoryModel.inventoryItem.id);
		}

		if (relicInstance == null || !relicInstance.equipped)
		{
			inventoryEquipedRelicController.gameObject.SetActive(false);
			return;
		}
		
		inventoryEquipedRelicController.gameObject.SetActive(true);
		inventoryEquipedRelicController.Configure(relicInstance);
	}

	/// <summary>
	/// Only currency items are acted on. Champion XP goes to the champion selector; the other
	/// usable currency type, rank XP items, goes to the player rank dialog.
	/// </summary>
	public void OnUseItem()
	{
		if (inventoryModel.inventoryItem is InventoryItemCurrency)
		{
			var currencyItem = inventoryModel.inventoryItem as InventoryItemCurrency;
			if (currencyItem.currencyDM.currencyType == CurrencyType.CHAMPION_XP)
			{
				OnUseXPItem();
			}
			else
			{
				OnUsePlayerRankXpItem();
			}
		}
	}

	void OnUsePlayerRankXpItem()
	{
		// At or above the max rank the items would add nothing, so an OK popup explains this
		// instead of opening the dialog.
		if (Singleton<UserProfileManager>.instance.userProfile.playerRank >= UserProgressionUtils.MaxRankLevel())
		{
			var title = Singleton<AppLocalization>.instance.Get("PlayerRankMaxedOut_Title");
			var msg = Singleton<AppLocalization>.instance.Get("PlayerRankMaxedOut_Msg");

			PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, SceneRegistry.GenericPopUpScene));
		}
		else
		{
			slidingManager.ShowModal(usePlayerRankXpItemDialog);
			// The dialog sends the chosen amount to OnPlayerRankXpItemAccepted and calls
			// AfterItemAnimation once its animation ends.
			usePlayerRankItemController.Configure(inventoryModel.inventoryItem, OnPlayerRankXpItemAccepted, AfterItemAnimation);
		}
	}

	void OnUseXPItem()
	{
		var heroList = new List<ChampionInstance>(Singleton<UserProfileManager>.instance.userProfile.champions.Values);
		// With no champions there is nothing to apply XP to, so only a message is shown.
		if (heroList.Count == 0)
		{
			var title = Singleton<AppLocalization>.instance.Get("Inventory_NoChampsTitle");
			var msg = Singleton<AppLocalization>.instance.Get("Inventory_NoChampsMsg");
			PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, SceneRegistry.GenericPopUpScene));
		}
		else
		{
			var championSelectorModel = new ChampionSelectorPopupController.Model
			{
				champions = heroList,
				callback = OnHeroSelected,
				selectorType = ChampionSelectorPopupController.SelectorType.INVENTORY,
				scene = SceneRegistry.ChampionSelectorPopupScene
			};

			PopupManager.ShowPopup(championSelectorModel);
		}
	}

	void OnHeroSelected(List<ChampionInstance> selectedChampions)
	{
		// A null or empty selection means nothing was picked, so no dialog opens.
		if (selectedChampions == null || selectedChampions.Count == 0)
		{
			return;
		}

		//Only support 1 champion/instance right now
		currentChampInstance = selectedChampions[0];
		slidingManager.ShowModal(useItemOnChampionConfirmDialog);
		useItemOnChampionController.Configure(currentChampInstance, inventoryModel.inventoryItem, OnChampionAccepted, AfterItemAnimation);
	}

	void OnChampionAccepted(int amount)
	{
		// A negative amount is the cancel signal (the player rank dialog sends -1) and only closes
		// the dialog.
		if (amount < 0)
		{
			slidingManager.HideActiveModal();
			return;
		}

		// Achievement popups are held back while the item is used and its animation plays;
		// AfterItemAnimation sets them back to NORMAL.
		AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;
		
		// Kept so the report can pair the champion before the server call with the profile's entry
		// read inside the response.
		var beforeChamp = currentChampInstance;

		var currencyList = new List<CurrencyAmount>();
		currencyList.Add(new CurrencyAmount(inventoryModel.inventoryItem.id, amount));

		Singleton<SessionManager>.instance.UseChampionXPItems(currentChampInstance.id, currencyList, delegate(DefaultResponse r)
		{
			var afterChamp = Singleton<UserProfileManager>.instance.userProfile.champions[currentChampInstance.id];
			Reporting.UseChampionXPItem(inventoryModel.inventoryItem.id, amount, beforeChamp, afterChamp);
			// The animation starts only after the server responds.
			useItemOnChampionController.ShowAnimation();
		});
	}

	void OnPlayerRankXpItemAccepted(int amount)
	{
		if (amount < 0)
		{
			slidingManager.HideActiveModal();
			return;
		}

		AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;
		// Level-up popups are also held back, since the dialog plays its own level-up effect;
		// AfterItemAnimation turns them back on.
		LevelUpUtils.instance.showLevelUpPopup = false;

		// Rank points are read before the request, giving the before value for the report.
		var xpBefore = Singleton<UserProfileManager>.instance.userProfile.basicUserData.playerRankPoints;

		var currencyList = new List<CurrencyAmount>();
		currencyList.Add(new CurrencyAmount(inventoryModel.inventoryItem.id, amount));

		Singleton<SessionManager>.instance.UseUserItems(currencyList, delegate (DefaultResponse r)
		{
			var profile = Singleton<UserProfileManager>.instance.userProfile;
			Reporting.UsePlayerRankItem(inventoryModel.inventoryItem.id, amount, xpBefore, profile.basicUserData.playerRankPoints);
			usePlayerRankItemController.ShowAnimation();
		});
	}

	/// <summary>
	/// Called by either use dialog when its animation ends. It restores the held-back popups and
	/// refreshes the opener's list. Once the modals have hidden, it closes this popup through the
	/// back chain and runs the optional callback.
	/// </summary>
	void AfterItemAnimation()
	{
		AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
		LevelUpUtils.instance.showLevelUpPopup = true;

		inventoryModel.onListUpdated();
		slidingManager.HideEverythingWithDelay(delegate
		{
			OnBackButton();
			if (inventoryModel.afterAnimationCallback != null)
			{
				inventoryModel.afterAnimationCallback();				
			}
		});
	}

	public void OnHeroChampionDenied()
	{
		slidingManager.HideActiveModal();
	}

	public void OnSellItem()
	{
		// The dialog is configured before it is shown, so its labels and quantity limits match
		// this item.
		sellDialog.GetComponent<InventorySellController>().Configure(inventoryModel.inventoryItem, OnSellConfirmed);
		slidingManager.ShowModal(sellDialog);
	}

	private void OnSellConfirmed(int amount)
	{
		StartCoroutine(OnSellConfirmedCoroutine(amount));
	}

	/// <summary>
	/// The amount comes from InventorySellController: -1 on cancel, otherwise the chosen quantity.
	/// Zero or less only closes the dialog.
	/// </summary>
	private IEnumerator OnSellConfirmedCoroutine(int amount)
	{
		if (amount > 0)
		{
			var loadingPopUpId = LoadingPopupManager.ShowLoadingPopup(0,LoadingParams.Small);
			// Only a sale paid in ASC currency needs the hard currency refresh after the sale.
			var isHardCurrency = inventoryModel.inventoryItem.sellCurrencyDM.currencyType == CurrencyType.ASC;
			var hardCurrencyAmount = isHardCurrency ? inventoryModel.inventoryItem.sellAmount : 0;
			
			// Both flags are captured by the server and popup callbacks below and read by the
			// polling loop.
			var ready = false;
			var cancelled = false;
			Action onItemSellCB = delegate
			{
				if (inventoryModel.onItemSell != null)
				{
					inventoryModel.onItemSell(inventoryModel.inventoryItem, new InventoryItemCurrency(inventoryModel.inventoryItem.sellCurrencyDM.id, InventoryController.InventoryItemType.CURRENCY, inventoryModel.inventoryItem.sellCurrencyDM));			
				}

				OnBackButton(); //Disabling scene before calling this delegate messes things up
			};

			switch (inventoryModel.inventoryItem.type)
			{
				case InventoryController.InventoryItemType.CURRENCY:
				
					// A currency sale sends the chosen quantity under the item's id.
					Singleton<SessionManager>.instance.SellItems(new CurrencyAmount(inventoryModel.inventoryItem.id, amount), delegate(DefaultResponse r)
					{
						Reporting.ItemSell(inventoryModel.inventoryItem);
						inventoryModel.onListUpdated();
						ready = true;
					});
					break;
				case InventoryController.InventoryItemType.RELIC:
				
					// A relic is a single instance, so it is sold by the item id and the amount is
					// not sent.
					var relicItem = inventoryModel.inventoryItem as InventoryItemRelic;
					Action relicCB = delegate
					{
						Singleton<SessionManager>.instance.SellRelic(relicItem.id, delegate(DefaultResponse r) 
						{
							Reporting.ItemSell(relicItem);
							inventoryModel.onListUpdated();
							ready = true;
						});
					};

					// The profile's relic entry decides whether the player must confirm the sale.
					var relicInstance = Singleton<UserProfileManager>.instance.userProfile.relics[relicItem.id];
					if (relicInstance.equipped)
					{
						var title = Singleton<AppLocalization>.instance.Get("RelicAlreadyEquippedWarning_Title");
						var msg = Singleton<AppLocalization>.instance.Get("RelicAlreadyEquippedWarning_Msg");

						// Selling an equipped relic needs confirmation; a cancel sells nothing and
						// goes back to the item's details.
						PopupManager.ShowPopup(PopupDataModel.CancelOk(title, msg, relicCB, delegate { cancelled = true; }));
					}
					else
					{
						relicCB();
					}
					break;
			}
			
			// Polls each frame until the matching server callback sets ready, or the sale is cancelled.
			while (!ready && !cancelled)
			{
				yield return 0;
			}

			if (cancelled)
			{
				// A cancel clears the loading popup and closes only the sell dialog, so the detail
				// popup stays open.
				LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);
				slidingManager.HideActiveModal();
				yield break;
			}
			
			if (isHardCurrency)
			{
				// Waited on, so the hard currency refresh finishes before the loading popup is
				// cleared.
				yield return StartCoroutine(Singleton<IAPManager>.instance.UpdateHardCurrency(hardCurrencyAmount));
			}

			LoadingPopupManager.ClearLoadingPopup(loadingPopUpId);

			// onItemSell and the popup close run only after the modals finish hiding.
			slidingManager.HideEverythingWithDelay(onItemSellCB);
		}
		else
		{
			slidingManager.HideActiveModal();
		}
	}

	/// <summary>
	/// Moves toCenter to the x midpoint of both buttons, keeping y and z. For example, x values of
	/// 120 and -120 give 0.
	/// </summary>
	private void CenterButton(GameObject toCenter, GameObject other)
	{
		var newPos = toCenter.transform.localPosition;
		newPos.x = (toCenter.transform.localPosition.x + other.transform.localPosition.x)/2;
		toCenter.transform.localPosition = newPos;
	}

	public void OnHowToGetButton()
	{
		var id = inventoryModel.inventoryItem.id;
		if (inventoryModel.inventoryItem.type == InventoryController.InventoryItemType.RELIC)
		{
			// A relic asks for the how-to-get popup with its definition's id rather than the
			// inventory item id.
			id = (inventoryModel.inventoryItem as InventoryItemRelic).relicDM.id;
		}

		PopupManager.ShowPopup(PopupDataModel.HowToGetItem(id, OnDismissButton));
	}

	/// <summary>
	/// Back input first skips a running use animation, then closes the top modal, and only after
	/// that closes the popup itself.
	/// </summary>
	public override void OnBackButton()
	{
		if (useItemOnChampionController.isAnimating)
		{
			useItemOnChampionController.FinishAnimation();
		}
		else if (usePlayerRankItemController.isAnimating)
		{
			usePlayerRankItemController.FinishAnimation();
		}
		else if (slidingManager.isAnyModalActive)
		{
			slidingManager.HideActiveModal();
		}
		else
		{
			base.OnBackButton();
		}
	}
}
