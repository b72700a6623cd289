/*
 * Configures one gacha offer's button from the first offer in the list it is given. The button is
 * enabled only when the player has purchases left and availableGachas lists at least one item for
 * the offer's SKU; otherwise the listed widgets are greyed out. Configure then picks the currency
 * whose price is shown and an optional affordable token, and exposes them as currencyId and
 * tokenId for the owning popup's click handler and sale banner. OnGachaClick forwards to the
 * callback passed to Configure.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class GachaPrefabController : MonoBehaviour
{	
	public UIButton gachaButton;
	public Collider infoButton;
	public UILabel priceLabel;
	
	public GameObject emptyGachaObject;
	
	public ForceSideReferenceController forceSideBackground;
	
	public List<UIWidget> greyedOutElements;
	public Color greyedOutColor;

	GachaOfferDM _gachaDM;
	public GachaOfferDM gachaDM { get{ return _gachaDM; } }

	string _currencyId;
	public string currencyId { get{ return _currencyId; } }
	
	string _tokenId;
	public string tokenId { get{ return _tokenId; } }
	
	Action<GachaPrefabController> onClickAction;
	
	public void Configure(GachaOfferDM[] gachaList, Dictionary<string, string[]> availableGachas, Action<GachaPrefabController> _onClickAction)
	{
		_gachaDM = gachaList.FirstOrDefault();
		onClickAction = _onClickAction;
		
		if (forceSideBackground != null)
		{
			gachaButton.tweenTarget = forceSideBackground.GetActiveGameObject();
		}
		
		gachaButton.isEnabled = false;
		string[] gachaItems;
		if (Singleton<UserProfileManager>.instance.userProfile.HasPurchasesLeft(gachaDM) && availableGachas.TryGetValue(gachaDM.sKU, out gachaItems) && gachaItems.Length > 0)
		{
			gachaButton.isEnabled = true;
		}
		
		if (!gachaButton.isEnabled)
		{
			foreach (UIWidget widget in greyedOutElements)
			{
				widget.color = greyedOutColor;
			}
		}
		
		// Returning here leaves the price label, the info button collider and the empty-state
		// object as they were.
		if (gachaDM.currencyAlternatives == null || gachaDM.currencyAlternatives.Length == 0)
		{
			Log.Error("Undefined currencies: GachaOfferDM sku: " + gachaDM.sKU);
			return;
		}
		
		List<CurrencyAlternativeDM> alternatives = new List<CurrencyAlternativeDM>(gachaDM.currencyAlternatives);
		int price = 0;
		
		// Price currency: first chance to be soft currency.
		_currencyId = null;
		_tokenId = null;
		// The soft currency is preferred whenever the offer lists it, whether or not the player
		// can afford it.
		CurrencyAlternativeDM priceCurrency = alternatives.Find(a => a.currencyId == KnownCurrency.softCurrency.ToString());
		// isSoftPrice is true exactly when no soft-currency alternative exists, so the icon below
		// is swapped only for a non-soft price.
		bool isSoftPrice = priceCurrency == null;
		if (priceCurrency == null)
		{
			// Look for first one that we can afford
			priceCurrency = alternatives.Find(a => {
				int amount = Singleton<UserProfileManager>.instance.userProfile.currencies.TryGetValue(a.currencyId);
				return amount >= a.amount;
			});
		}
		
		if (priceCurrency == null)
		{
			// If nothing is affordable, the last alternative is used. For example, with
			// alternatives of token ×1 and gems ×50 and neither affordable, the price shows 50.
			priceCurrency = gachaDM.currencyAlternatives.LastOrDefault();
		}
		
		_currencyId = priceCurrency.currencyId;
		price = priceCurrency.amount;
		if (isSoftPrice)
			ChangeCurrencyIcon(ClientDataModel.current.currenciesDM[currencyId]);
		
		// Find token
		priceCurrency = alternatives.Find(a => {
			if (a.currencyId == currencyId)
				return false;
			
			var currencyDm = ClientDataModel.current.currenciesDM.TryGetValue(a.currencyId);
			var amount = Singleton<UserProfileManager>.instance.userProfile.currencies.TryGetValue(a.currencyId);
			return currencyDm != null 
				&& currencyDm.currencyType == CurrencyType.TOKEN
				&& amount >= a.amount;
		});
		if (priceCurrency != null)
		{
			_tokenId = priceCurrency.currencyId;
		}
		
		infoButton.enabled = gachaButton.isEnabled;
		emptyGachaObject.SetActive(!gachaButton.isEnabled);
		priceLabel.text = price.ToString();
	}
	
	void ChangeCurrencyIcon(CurrencyDM currencyDm)
	{
		// Reuses an existing CurrencyProxy child, or creates one at the GemsIcon position and
		// hides that icon.
		CurrencyProxy proxy = GetComponentInChildren<CurrencyProxy>();
		if (proxy == null)
		{
			// Create proxy as child of the transformer
			GameObject proxyGO = new GameObject();
			proxyGO.transform.parent = transform;
			proxy = proxyGO.AddComponent<CurrencyProxy>();

			Transform oldGemIcon = transform.Find("Transformer/GemsIcon");
			if (oldGemIcon != null)
			{
				proxy.transform.parent = oldGemIcon.parent;
				oldGemIcon.gameObject.SetActive(false);
				proxy.transform.position = oldGemIcon.position;
			}
			else
				Log.Warning("missing GemsIcon!!!!");
			
			proxy.transform.localScale = Vector3.one;
		}
		
		// The proxy takes this object's layer so it renders with the rest of the prefab.
		proxy.gameObject.layer = gameObject.layer;
		proxy.StartCoroutine(proxy.ChangeAssetCoroutine(currencyDm.assetName, currencyDm.bundleId));
	}
	
	// Setup on editor
	public void OnGachaClick()
	{
		// Before Configure runs there is no callback, and a click does nothing.
		if (onClickAction != null)
		{
			onClickAction(this);
		}
	}
	
	public void OnInfoClick()
	{
		PopupManager.ShowPopup(PopupDataModel.GachaInfoPopUp(gachaDM, SceneRegistry.GachaInfoPopUpScene));
	}
}
