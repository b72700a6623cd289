/*
 * Runs the hero gacha popup. Once initialization reaches OnlineReady, it collects the basic and
 * premium offers for the player's current side and asks the session which gachas are available. It
 * then configures each offer's prefab and sale banner. Clicking an offer buys it at once, or opens
 * the two-currency options popup first when the prefab found an affordable token. After a
 * successful purchase, the hero collection read before buying is used to find the new hero, and
 * the animation scene is pushed with the popup mode and selected hero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class GachaPopUpController : PopupController
{
	/// <summary>
	/// The mode is carried through the animation model to the results scene, where FROM_EQUIP and
	/// EVENT decide where Continue returns.
	/// </summary>
	public enum ModeType
	{
		NORMAL,
		FROM_EQUIP,
		EVENT,
	}
	
	public class Model : PopupDataModel
	{
		public ModeType mode;
		public string selectedHeroId;
	}
	
	/// <summary>
	/// One indicator per offer column, serialized so its objects can be assigned in the inspector.
	/// </summary>
	[Serializable]
	public struct SaleIndicator
	{
		public GameObject container;
		public GameObject softCurrencyContainer;
		public GameObject tokenContainer;
		
		public UILabel softCurrencyLabel;
		
		public PrefabProxy tokenProxy;
		public UILabel tokenLabel;
	}
	
	public PrefabProxy basicGachaProxy;
	public PrefabProxy premiumGachaProxy;
	
	public SaleIndicator basicSale;
	public SaleIndicator premiumSale;
	
	Model popupModel;
	
	GachaOfferDM basicGachaDM;

	/// <summary>
	/// Maps an offer SKU to the item ids from the availability response. It stays null until that
	/// response arrives, and both prefab configuration and purchase reporting read it.
	/// </summary>
	Dictionary<string, string[]> availableGachas;
	
	protected override void Start()
	{
		// Hides sale indicator until we know if there is a sale going on.
		basicSale.container.SetActive(false);
		premiumSale.container.SetActive(false);
		
		popupModel = PopupManager.CurrentPopupDM as Model;

		// Availability is checked only once the online state is ready, because the offers and the
		// session call depend on it.
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, 
			() => StartCoroutine(CheckGachaAvailabilityCoroutine())
		);
	}
	
	IEnumerator CheckGachaAvailabilityCoroutine()
	{
		var heroStore = ClientDataModel.current.heroStoreDM;
		var currentSide = Singleton<UserProfileManager>.instance.userProfile.currentSide;
		var basicGachaList = heroStore.Values.Where(item => 
					item.forceSide == currentSide && item.gachaType == GachaType.BASIC).ToArray();
		// If either list is empty, the coroutine logs and stops, so both proxies stay unloaded and
		// both sale banners stay hidden.
		if (basicGachaList == null || basicGachaList.Length == 0)
		{
			Log.Error("GachaPopUpController. No gacha found for {0} and Side {1}", GachaType.BASIC, currentSide);
			yield break;
		}

		var premiumGachaList = heroStore.Values.Where(item => 
					item.forceSide == currentSide && item.gachaType == GachaType.PREMIUM).ToArray();
		if (premiumGachaList == null || premiumGachaList.Length == 0)
		{
			Log.Error("GachaPopUpController. No gacha found for {0} and Side {1}", GachaType.PREMIUM, currentSide);
			yield break;
		}

		// Get the info from the bank.
		bool ready = false;
		// The callback sets ready, and the loop below polls it once per frame. Until the callback
		// runs, no proxy is configured.
		Singleton<SessionManager>.instance.CheckGachaAvailability(currentSide, (resp) => {
			availableGachas = resp.payload;
			ready = true;
		});

		while (!ready) { yield return null; }

		// Pick the first from the bunch as main gacha dm
		basicGachaDM = basicGachaList.FirstOrDefault();
		// The two proxies load at the same time and each configures itself once its own asset
		// finishes.
		StartCoroutine(ConfigureProxy(basicGachaProxy, basicSale, basicGachaList));
		StartCoroutine(ConfigureProxy(premiumGachaProxy, premiumSale, premiumGachaList));
	}
	
	public IEnumerator ConfigureProxy(PrefabProxy proxy, SaleIndicator saleIndicator, GachaOfferDM[] gachaList)
	{
		// Pick the first from the bunch as main gacha dm
		GachaOfferDM gachaDM = gachaList.FirstOrDefault();
		
		// If the loaded prefab is missing or has no GachaPrefabController, the sale banner stays
		// hidden.
		yield return StartCoroutine(proxy.ChangeAssetCoroutine(gachaDM.assetName, gachaDM.bundleId));

		if (proxy.Prefab != null)
		{
			GachaPrefabController controller = proxy.Prefab.GetComponent<GachaPrefabController>();
			if (controller != null)
			{
				// Configure sets controller.currencyId and tokenId, which the sale banner below
				// and OnGachaClicked depend on.
				controller.Configure(gachaList, availableGachas, OnGachaClicked);
				
				// Show sale indicator if required.
				bool sale = gachaDM.IsOnSale();
				// The banner reflects the first offer only, even when the list holds several.
				saleIndicator.container.SetActive(sale);
				if (sale)
				{
					// Show which currency is on sale.
					saleIndicator.softCurrencyContainer.SetActive(controller.currencyId == KnownCurrency.softCurrency.ToString());
					
					// Change soft currency price.
					saleIndicator.softCurrencyLabel.text = gachaDM.softCurrencySaleCost.ToString();
					
					// Get the token!
					saleIndicator.tokenContainer.SetActive(!string.IsNullOrEmpty(controller.tokenId));
					// tokenId is set only when the player can afford a token alternative, so the
					// token part of the banner appears only then.
					if (!string.IsNullOrEmpty(controller.tokenId))
					{
						CurrencyDM currencyDM = ClientDataModel.current.currenciesDM[controller.tokenId];
						StartCoroutine(saleIndicator.tokenProxy.ChangeAssetCoroutine(currencyDM.assetName, currencyDM.bundleId));
						
						// The label uses the first alternative matching the token. If none
						// matches, the label keeps its previous text.
						foreach (CurrencyAlternativeDM alt in gachaDM.currencyAlternatives)
						{
							if (alt.currencyId == controller.tokenId)
							{
								saleIndicator.tokenLabel.text = string.Format("{0} x{1}", currencyDM.name, alt.amount);
								break;
							}
						}
					}
				}
			}
		}
	}
	
	void OnGachaClicked(GachaPrefabController controller)
	{
		GachaOfferDM gachaDM = controller.gachaDM;
		string tokenId = controller.tokenId;
		string currencyId = controller.currencyId;
		// With no affordable token, there is nothing to choose between, so the purchase goes
		// straight through with the displayed currency.
		if (string.IsNullOrEmpty(tokenId))
		{
			PurchaseGacha(gachaDM, currencyId);
		}
		else
		{
			// The token pays on the left and the displayed currency on the right. Each callback
			// captures its own id.
			PopupManager.ShowPopup(PopupDataModel.GachaCurrencyOptions(
				gachaDM,
				tokenId,
				() => PurchaseGacha(gachaDM, tokenId),
				currencyId,
				() => PurchaseGacha(gachaDM, currencyId),
				SceneRegistry.GachaCurrencyOptionsPopUpScene
			));
		}
	}
	
	void PurchaseGacha(GachaOfferDM gachaDM, string currencyId)
	{
		var oldHeroes = Singleton<UserProfileManager>.instance.userProfile.heroes;
		// Achievement popups stay off during the purchase. They are turned back on when the
		// purchase fails, when no new hero is found, or when the results scene finishes its
		// reveal.
		Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;
		Singleton<IAPManager>.instance.PurchaseItem(gachaDM, currencyId, result => {
			
			if (result == IAPManager.Result.Error)
			{
				Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
				return;
			}
			
			OnRightButton();
			
			bool skillLevelUp = false;
			string newInstanceHeroId = GachaUtils.FindNewHero(oldHeroes, gachaDM, out skillLevelUp);
			if (string.IsNullOrEmpty(newInstanceHeroId))
			{
				Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
				Log.Error("GachaPopUpController no new hero given after gacha!!");
				return;
			}

			// The SKU lookup relies on the entry that GachaPrefabController.Configure required
			// before it enabled the button.
			Reporting.GachaExecution(gachaDM, newInstanceHeroId, availableGachas[gachaDM.sKU]);
			
			GachaAnimationController.Model heroModel = new GachaAnimationController.Model()
			{
				heroInstanceId = newInstanceHeroId,
				previousScene = SceneRegistry.GachaScene,
				skillLevelUp = skillLevelUp,
				gachaType = gachaDM.gachaType,
				popupMode = popupModel.mode,
				selectedHeroId = popupModel.selectedHeroId,
			};
			SceneTransitionManager.PushToScene(SceneRegistry.GachaAnimationScene, heroModel);
		});
	}
	
	/// <summary>
	/// Shows info for the basic offer only, whichever column was tapped.
	/// </summary>
	public void OnInfoClick()
	{
		PopupManager.ShowPopup(PopupDataModel.GachaInfoPopUp(basicGachaDM, SceneRegistry.GachaInfoPopUpScene));
	}
}
