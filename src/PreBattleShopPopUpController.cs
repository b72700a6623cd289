/*
 * Popup that lists the store offers for one consumable, optionally preceded by an "ask friends"
 * row. Start waits for the online-ready state before Configure runs. Configure reads the popup
 * model, or builds an empty default, and filters and sorts the offers. It then hands the row count
 * to the scrollable list, which calls ConfigureInstance for each row. A successful purchase or the
 * ask-friends flow closes the popup and passes the consumable id to the model's purchaseCallback.
 * Configure raises PopupManager.popupIdCounter and OnDestroy lowers it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreBattleShopPopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		/// <summary>
		/// Key into both consumablesDM and consumablesStoreItems. It is an empty string when the
		/// popup was opened without a model of this type.
		/// </summary>
		public string consumableToBuy;
		public System.Action<string> purchaseCallback;
	}

	public ScrollableList table;
	public UILabel currentlyOwned;
	public GameObject currenciesContainer;
	public GameObject leftArrowSprite;
	public GameObject rightArrowSprite;

	public SimplePopUpLauncher popUpLauncher;

	private Model popupModel;

	private StoreOfferDM[] offersDM;

	private bool showAskItem = false;

	protected override void Start ()
	{
		Singleton<InitializationManager>.instance.ExecuteOnState (InitializationManager.State.OnlineReady, Configure);
	}

	private void Configure()
	{
		//Camera should be set to go over other popups
		table.GetComponent<Camera>().depth = GetComponent<Camera>().depth + 1;
		// Paired with the decrement in OnDestroy.
		PopupManager.popupIdCounter++;

		popupModel = PopupManager.CurrentPopupDM as Model;
		
		if (popupModel == null)
		{
			popupModel = new Model
			{
				consumableToBuy = string.Empty
			};
		}

		currenciesContainer.SetActive(true);

		string consumableToBuyId = popupModel.consumableToBuy;
		ConsumableDM cons;
		// When the id is unknown, cons stays null, so the owned count below shows 0 and the ask
		// row is not offered.
		ClientDataModel.current.consumablesDM.TryGetValue(consumableToBuyId, out cons);
		// Only consumables with storeIndex 4 switch the help popup to these localization keys.
		if(cons != null && cons.storeIndex == 4)
		{
			popUpLauncher.getItemsHelpKeys.titleKey = "Info_Other_Way_To_Get_Reinforcment_Title";
			popUpLauncher.getItemsHelpKeys.msgKey = "Info_Other_Way_To_Get_Reinforcment_Msg";
		}

		currentlyOwned.SetLocalizationParameters(cons == null ? 0 : cons.quantity);

		offersDM = new StoreOfferDM[0];
		// A failed lookup can leave offersDM null, so it is reset to an empty array below.
		ClientDataModel.current.consumablesStoreItems.TryGetValue(consumableToBuyId, out offersDM);
		if (offersDM == null)
		{
			offersDM = new StoreOfferDM[0];
		}
		List<StoreOfferDM> displayedOffers = new List<StoreOfferDM>(offersDM);
		displayedOffers.RemoveAll(
			delegate(StoreOfferDM offer)
			{
				// Offers with limitPerUser of 0 or less are always kept. A limited offer is
				// dropped only when the profile has no purchases of it left.
				return offer.limitPerUser > 0 && !Singleton<UserProfileManager>.instance.userProfile.HasPurchasesLeft(offer);	
			}
		);
		displayedOffers.Sort(
			delegate(StoreOfferDM a, StoreOfferDM b)
			{
				// Ascending sortIndex, so lower values come first in the list.
				return a.sortIndex - b.sortIndex;
			}
		);
		offersDM = displayedOffers.ToArray();

		// The ask row appears only for a storeIndex 4 consumable that the player owns none of.
		showAskItem = cons != null && cons.storeIndex == 4 && cons.quantity == 0;

		// For example, 3 offers plus the ask row give 4 rows, and ConfigureInstance then shifts
		// offer indices by one.
		int offerCount = showAskItem ? offersDM.Length + 1 : offersDM.Length;

		table.SetConfigureInstanceDelegate(ConfigureInstance);
		table.ReloadData( offerCount );
		table.GotoTop ();
	}

	/// <summary>
	/// Each arrow is hidden once the list is scrolled to the matching end.
	/// </summary>
	protected override void Update()
	{
		base.Update ();

		if(table != null)
		{
			leftArrowSprite.SetActive(!table.IsOnBeginningPosition());
			rightArrowSprite.SetActive(!table.IsOnEndPosition());
		}
		else
		{
			leftArrowSprite.SetActive(false);
			rightArrowSprite.SetActive(false);			
		}
	}

	private void ConfigureInstance (Transform t, int pos)
	{
		ConsumableShopListItem item = t.GetComponent<ConsumableShopListItem>();
		if(showAskItem)
		{
			if(pos == 0)
			{
				item.ConfigureAskFriends();
				item.onClick = OnAskFriends;
			}
			else
			{
				//Minus 1, as if item 0 is ask friends, 1 should get item 0 in the offer list and so on for the rest of items. 
				item.Configure( offersDM[pos - 1] );
				item.onClick = OnItemTapped;
			}
		}
		else
		{
			item.Configure (offersDM [pos]);
			item.onClick = OnItemTapped;
		}
	}

	/// <summary>
	/// If the purchase fails with Error, the popup stays open and nothing is reported. Otherwise
	/// the purchase is reported, the popup is destroyed, and the callback receives the consumable
	/// id, not the offer.
	/// </summary>
	private void OnItemTapped(StoreOfferDM offerDM, bool sale)
	{
		Singleton<IAPManager>.instance.PurchaseItem (offerDM, sale , result =>
		{
			if (result == IAPManager.Result.Error) 
			{
				return;
			}

			Reporting.BuyItem(offerDM, ReportingUtils.BuyItemType.BOOSTER);
			PopupManager.DestroyPopup (model);
			if(popupModel.purchaseCallback != null)
			{
				popupModel.purchaseCallback(popupModel.consumableToBuy);
			}
		});
	}

	/// <summary>
	/// The model's values are copied into locals before OnDismissButton runs. The ask popup's
	/// completion action then calls the original purchase callback with the consumable id, and
	/// leftAction is passed on as the extra action.
	/// </summary>
	private void OnAskFriends(StoreOfferDM offerDM, bool sale)
	{
		System.Action callback = () =>
		{
			string cons = popupModel.consumableToBuy;
			System.Action<string> purchaseCb = popupModel.purchaseCallback;
			System.Action extraAction = popupModel.leftAction;
			OnDismissButton ();
			PopupManager.ShowPopup (PopupDataModel.AskAndSendLivesPopUp (
				AskAndSendLivesPopUpController.RequestActionType.Ask, 
				AskAndSendLivesPopUpController.ItemType.Reinforcements, 
				() =>
				{
					if(purchaseCb != null)
					{
						purchaseCb(cons);
					}
				}, 
				extraAction)
			);
		};

		// Asking friends requires a Facebook login. If the player is not logged in, the account is
		// synced first, and a sync error ends the flow without showing anything.
		if(Singleton<UserProfileManager>.instance.userProfile.IsLoggedWithFacebook)
		{
			callback();
		}
		else
		{
			Singleton<FacebookManager>.instance.SyncSocialAccount(true, error =>
			{
				if(error)
				{
					return;
				}
				
				callback();
			});
		}
	}

	void OnDestroy()
	{
		PopupManager.popupIdCounter--;
	}
}
