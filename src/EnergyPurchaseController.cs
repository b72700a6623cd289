/*
 * Popup that lists energy offers once the app is online. Start filters and sorts the store's
 * offers and loads them into a scrollable table, and ConfigureInstance sets up each row. When the
 * player has no energy left, an extra ask-friends row goes on top and shifts every offer index by
 * one. Tapping an offer checks the energy cap before handing the purchase to the IAP manager.
 * Tapping the ask row makes sure a social account is linked before the ask-for-lives popup opens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnergyPurchaseController : PopupController {
	
	public ScrollableList 	table;
	
	protected List<StoreOfferDM> offersDM;

	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	private bool showAskItem;
	
	protected override void Start() {
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => {
			// A higher depth makes the list camera draw on top of the popup's own camera.
			table.camera.depth = camera.depth + 1;

			// Paired with the decrement in OnDestroy.
			PopupManager.popupIdCounter++;

			offersDM = new List<StoreOfferDM>(ClientDataModel.current.energyStoreDM.Values);
			// Offers with a per-user limit are dropped once the player has no purchases left;
			// offers whose limitPerUser is 0 always stay.
			offersDM.RemoveAll(item => item.limitPerUser > 0 && !Singleton<UserProfileManager>.instance.userProfile.HasPurchasesLeft(item));
			offersDM.Sort(delegate(StoreOfferDM a, StoreOfferDM b) {		
				return a.sortIndex - b.sortIndex;
			});

			showAskItem = Singleton<UserProfileManager>.instance.userProfile.missionEnergy == 0;

			// With 3 offers and no energy left the table gets 4 rows: row 0 asks friends, and rows
			// 1 to 3 show offersDM[0] to offersDM[2].
			int rowCount = showAskItem ? offersDM.Count + 1 : offersDM.Count;
			table.SetConfigureInstanceDelegate(ConfigureInstance);
			table.ReloadData(rowCount);

			table.GotoTop();
		});
	}

	protected override void Update() {
		base.Update();
		if (table != null) {
			// Each arrow shows only while the list can still scroll toward that side.
			leftArrowSprite.SetActive(!table.IsOnBeginningPosition());
			rightArrowSprite.SetActive(!table.IsOnEndPosition());
		} else {
			leftArrowSprite.SetActive(false);
			rightArrowSprite.SetActive(false);
		}
	}
	
	private void ConfigureInstance(Transform t, int pos) {
		EnergyListItemController controller = t.GetComponent<EnergyListItemController>();

		if (showAskItem) {
			if (pos == 0) {
				controller.ConfigureAskFriends();
				controller.onClick = OnAskFriends;
			} else {
				controller.Configure(offersDM[pos-1]);
				controller.onClick = OnItemTapped;
			}
		} else {
			controller.Configure(offersDM[pos]);
			controller.onClick = OnItemTapped;
		}
	}
	
	private void OnItemTapped(StoreOfferDM offerDM, bool sale) {
		
		// Example: a purchasable cap of 50 plus an auto-refill cap of 5 gives 55. Holding 40 and
		// buying 20 makes 60, which is over 55, so the cap popup is shown and no purchase starts.
		int maxEnergyPurchasable		= ClientDataModel.current.generalConfigDM.maxPurchasableEnergy
			+ ClientDataModel.current.generalConfigDM.maxAutoRefillEnergy;
		
		int currentEnergy 				= Singleton<UserProfileManager>.instance.userProfile.missionEnergy;
		int energyToBeBought			= GetEnergyQuantity(offerDM);
		
		if (currentEnergy + energyToBeBought > maxEnergyPurchasable) {
			string msgTitle 				= Singleton<AppLocalization>.instance.Get("MaxEnergy_Title");
			string msgContent				= string.Format(Singleton<AppLocalization>.instance.Get("MaxEnergy_Msg"), maxEnergyPurchasable);			
			PopupManager.ShowPopup(PopupDataModel.Ok(msgTitle, msgContent, true, SceneRegistry.PopUpScene));
			return;
		}
		
		Singleton<IAPManager>.instance.PurchaseItem(offerDM, sale, delegate(IAPManager.Result result) {
			// On an error the popup stays open and nothing is reported.
			if (result == IAPManager.Result.Error) { return; }
			Reporting.BuyItem(offerDM, ReportingUtils.BuyItemType.LIFE);
			PopupManager.DestroyPopup(model);
		});
	}

	private int GetEnergyQuantity(StoreOfferDM offerDM) {
		RewardSetDM rewardSetDM = ClientDataModel.current.storeRewardsDM.TryGetValue(offerDM.rewardSetId);
		if (rewardSetDM != null && rewardSetDM.rewardItems != null) {
			foreach (RewardItem rewardItem in rewardSetDM.rewardItems) {
				if (rewardItem.rewardType == RewardType.CURRENCY && rewardItem.rewardId == KnownCurrency.playingEnergy.ToString()) {
					return rewardItem.rewardAmount;
				}
			}
		}

		return 0;
	}

	private void OnAskFriends(StoreOfferDM offerDM, bool sale) {
		Action callback = delegate() {
			OnLeftButton();
			PopupManager.ShowPopup(PopupDataModel.AskAndSendLivesPopUp(AskAndSendLivesPopUpController.RequestActionType.Ask, AskAndSendLivesPopUpController.ItemType.Energy, null, null));
		};

		// A player without a linked social account is sent through a sync first, and the ask popup
		// opens only if that sync reports no error.
		if (Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook) {
			callback();
		} else {
			Singleton<FacebookManager>.instance.SyncSocialAccount(true, delegate(bool accountError) {
				if (accountError) {
					return;
				}
				callback();
			});
		}
	}

	private void OnDestroy() {
		PopupManager.popupIdCounter--;
	}
}
