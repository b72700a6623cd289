/*
 * Fills the detail panel for one perk of a champion rarity tier and handles buying it. The first
 * reqItems entry is the price; the remaining entries are required items. Configure checks player
 * rank, champion level and each required item against the profile, greying labels and disabling
 * the buy button on any shortfall. Buying checks the price balance, then either runs the scripted
 * tutorial unlock or sends an unlock request and waits for the reply. ConfigureNewChampion then
 * raises onUserProfileUpdated, marks the perk as recently acquired on the popup and reconfigures
 * with the updated champion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PerkDescriptionPanelController : MonoBehaviour
{
	public GameObject reqContainer1;
	public GameObject reqContainer2;
	public UILabel perkNameLabel;
	public UIButton buyButton;
	public UILabel playerRankReqLabel;
	public UILabel currentPlayerRankLabel;
	public UILabel championLevelReqLabel;
	public UILabel currentChampionLevelLabel;
	public List<ReqItemController> reqItemControllers;
	public List<GameObject> debugButtons;
	
	public UILabel priceLabel;
	public CurrencyProxy currencyProxy;
	
	private PerkDM perkDM;
	private ChampionInstance championInstance;
	private ChampionRarityDM championRarityDM;
	private List<CurrencyAmount> itemCosts;
	public event Action onUserProfileUpdated;
    
    public HowToPanel howToPanel;
    public Color disabledColor;
    public Color enabledColor;

	/// <summary>
	/// The owning popup, set by Configure. The item-press handlers and ConfigureNewChampion use it,
	/// so Configure must run before them.
	/// </summary>
	private PerkTreePopUpController popUpController;
	
	private void Start()
	{
		HideHowToPanel();
		OnHide();
	}
	
	public void OnHide ()
	{	
		for (int i = 0; i < debugButtons.Count; ++i)
		{
			GameObject debugButton = debugButtons [i];	
			debugButton.SetActive(AppConfig.showDebugButton);
		}
	} 
	
	public void Configure(PerkTreePopUpController popUpController, ChampionInstance _championInstance, ChampionRarityDM _championRarityDM, PerkDM _perkDM)
    {
		// Stops every coroutine this panel started, including asset loads and a pending
		// OnBuyButtonCoroutine, before new ones start.
		StopAllCoroutines();
        this.popUpController = popUpController;
        howToPanel.gameObject.SetActive(false);
		perkDM = _perkDM;
		championInstance = _championInstance;
		championRarityDM = _championRarityDM;
		perkNameLabel.text = perkDM.description;

		// Hidden when the perk is blocked or already unlocked. Otherwise it starts enabled, and
		// any failed requirement below can disable it.
		if (_championInstance.isPerkBlocked(perkDM, _championRarityDM) || _championInstance.IsPerkUnlocked(perkDM, _championRarityDM))
		{
			buyButton.gameObject.SetActive(false);
        }
        else
        {
			buyButton.gameObject.SetActive(true);
			buyButton.isEnabled = true;
        }

        
		//Player Rank
		currentPlayerRankLabel.SetLocalizationParameters(new object[] { UserProfileManager.instance.userProfile.playerRank });
		playerRankReqLabel.SetLocalizationParameters(new object[] { perkDM.reqPlayerRank });
		// Equal values pass: rank 5 against reqPlayerRank 5 keeps the label in enabledColor.
		if (UserProfileManager.instance.userProfile.playerRank >= perkDM.reqPlayerRank)
        {
			currentPlayerRankLabel.color = enabledColor;
        }
        else
        {
			currentPlayerRankLabel.color = disabledColor;
			buyButton.isEnabled = false;
		}

		//Champion level
		currentChampionLevelLabel.SetLocalizationParameters(new object[] { _championInstance.level});
		championLevelReqLabel.SetLocalizationParameters(new object[] { perkDM.reqChampionLevel });
		if (_championInstance.level >= perkDM.reqChampionLevel)
        {
        	currentChampionLevelLabel.color = enabledColor;
        }
        else
        {
        	currentChampionLevelLabel.color = disabledColor;
        	buyButton.isEnabled = false;
        }
		
		// With no reqItems the method returns here, so the price, item rows and debug buttons keep
		// whatever the previous Configure set.
		if (perkDM.reqItems == null)
		{
			Log.Error("perkDM.reqItems is null for perkDM {0}", perkDM.id);
			return;
		}
		
		itemCosts = new List<CurrencyAmount>();
		// Three reqItems entries give one price and two item rows. An empty array gives a shown
		// price of 0, no currency icon load and no rows.
		CurrencyAmount realCost = 0 < perkDM.reqItems.Length ? perkDM.reqItems[0] : null;
		for (int i = 1; i < perkDM.reqItems.Length; i++)
		{
			itemCosts.Add(perkDM.reqItems[i]);
		}
		int realValue = realCost != null ? realCost.amount : 0;
		priceLabel.SetLocalizationParameters(new object[] { realValue });
		if (realCost != null)
		{
			CurrencyDM realCurrencyDM = ClientDataModel.current.currenciesDM[realCost.currencyId];
			StartCoroutine(currencyProxy.ChangeAssetCoroutine(realCurrencyDM.assetName, realCurrencyDM.bundleId));
		}
		
        // Row i shows itemCosts[i] and is hidden when there are fewer costs than rows. A currency
        // absent from the profile counts as a balance of 0, and any balance below its cost
        // disables buying.
        for (int i = 0; i < reqItemControllers.Count; i++)
        {
			if (itemCosts.Count <= i)
			{
				reqItemControllers[i].gameObject.SetActive(false);
			}
			else
			{
				reqItemControllers[i].gameObject.SetActive(true);
				UILabel label = reqItemControllers[i].currentItemLabel;
				UILabel iconLabel = reqItemControllers[i].itemNameLabel;
				CurrencyAmount costWithOriginalValue = itemCosts[i];
				CurrencyDM costCurrencyDM = ClientDataModel.current.currenciesDM[costWithOriginalValue.currencyId];
				iconLabel.text = costCurrencyDM.name;
				
				int currentValue = 0;
				if (UserProfileManager.instance.userProfile.currencies.ContainsKey(costCurrencyDM.id))
				{
					currentValue = (int)UserProfileManager.instance.userProfile.currencies[costCurrencyDM.id];
				}
				label.SetLocalizationParameters(new object[] { currentValue, costWithOriginalValue.amount, costCurrencyDM.name });
				// Stops the proxy's own coroutines; the new icon load then runs on this panel.
				reqItemControllers[i].iconProxy.StopAllCoroutines();
				StartCoroutine(reqItemControllers[i].iconProxy.ChangeAssetCoroutine(RewardType.CURRENCY, costCurrencyDM.id, false));
				
				bool sufficientFundsAvailable = currentValue >= costWithOriginalValue.amount;
				if (sufficientFundsAvailable)
				{
					label.color = enabledColor;
					iconLabel.color = enabledColor;
				}
				else
				{
					buyButton.isEnabled = false;
					label.color = disabledColor;
					iconLabel.color = disabledColor;
				}
			}
		}
		
		for (int i = 0; i < debugButtons.Count; ++i)
		{
			GameObject debugButton = debugButtons [i];
			// Debug button i appears only with debug buttons enabled and a reqItems entry at index
			// i; index 0 is the price entry.
			if(AppConfig.showDebugButton && perkDM.reqItems != null && perkDM.reqItems.Length > i)
			{
				debugButton.SetActive(true);
			}
			else
			{
				debugButton.SetActive(false);
			}
		}
		
	}
    public void OnPlayerRankPress()
    {
		ShowHowToPanel(
			AppLocalization.instance.Get("ui_perksHowToGetPlayerRank"),
			playerRankReqLabel.transform.position.y);
    }

    public void OnChampionLevelPress()
    {
        ShowHowToPanel(
			AppLocalization.instance.Get("ui_perksHowToGetChampionLevel"),
			championLevelReqLabel.transform.position.y);
    }

    /// <summary>
    /// itemCosts[0] is reqItems[1], the first item row, because reqItems[0] is the price.
    /// </summary>
    public void OnItem1Press()
    {
        PopupManager.ShowPopup(PopupDataModel.HowToGetItem(itemCosts[0].currencyId, popUpController.OnLeftButton));
    }

    public void OnItem2Press()
    {
		PopupManager.ShowPopup(PopupDataModel.HowToGetItem(itemCosts[1].currencyId, popUpController.OnLeftButton));
    }

    public void OnItem3Press()
    {
		PopupManager.ShowPopup(PopupDataModel.HowToGetItem(itemCosts[2].currencyId, popUpController.OnLeftButton));
    }

    private void ShowHowToPanel(string description, float verticalPos)
    {
        howToPanel.gameObject.SetActive(true);
        howToPanel.Configure(description, verticalPos);
    }

    public void HideHowToPanel()
    {
        howToPanel.gameObject.SetActive(false);
    }

	public void OnBuyButton()
	{
		// Only the price is checked against the balance here. Configure has already disabled the
		// button when any required item is short.
		CurrencyAmount cost = 0 < perkDM.reqItems.Length ? perkDM.reqItems[0] : null;
		if (null != cost && (false == string.IsNullOrEmpty(cost.currencyId)))
		{	
			UserProfile profile = UserProfileManager.instance.userProfile;
			int nBalance = profile.currencies.TryGetValue(cost.currencyId);
			if (nBalance < cost.amount)
			{
				IAPManager.instance.ShowNotEnoughCurrency(cost.currencyId);
                return;
            }
		}
		
		// Disabled before either unlock path; the Configure that follows an unlock sets the button
		// again.
		buyButton.isEnabled = false;
		
		// In the tutorial, the step's hardcode manager performs the unlock and no request is sent.
		// Any step other than the two unlock steps logs an error and returns with the button
		// disabled.
		if(!TutorialState.IsDone)
		{
			if(TutorialState.currentStep == TutorialState.Step.Champion_UnlockPerk)
			{
				TutorialHardcodeManager.UnlockChampionPerk(championRarityDM, perkDM, cost);
			}
			else if(TutorialState.currentStep == TutorialState.Step.MigrationChampion_UnlockPerk)
			{
				MigrationTutorialHardcodeManager.UnlockChampionPerk(championRarityDM, perkDM, cost);
			}
			else
			{
				Log.Error("Wrong tutorial step!!!!");
				return;
			}
			ConfigureNewChampion();
			TutorialState.Advance();
			return;
		}
		
		StartCoroutine(OnBuyButtonCoroutine());
	}

	/// <summary>
	/// Yields each frame until the UnlockPerk callback sets ready. Reporting and reconfiguration
	/// then run once any response arrives, without reading its content.
	/// </summary>
	private IEnumerator OnBuyButtonCoroutine()
    {
        // Send async call
        bool ready = false;
        // The champion as it was before the unlock, used for the report after the response.
        ChampionInstance oldChamp = championInstance;
        SessionManager.instance.UnlockPerk(championInstance.id, championRarityDM.id, perkDM.id, delegate(DefaultResponse resp)
        {
            ready = true;
        });
        
        // Wait for response
        while (!ready)
        {
            yield return 0;
        }
		
		Reporting.UnlockPerk(oldChamp, perkDM);
		ConfigureNewChampion();
    }
	
	/// <summary>
	/// Fetches the updated champion by id and notifies listeners. It then records this perk as the
	/// popup's recentlyAdquiredPerk, which PerkItemController uses to play its unlock effect, and
	/// redraws this panel.
	/// </summary>
	private void ConfigureNewChampion()
	{
		ChampionInstance championInstanceUpdated =
            UserProfileManager.instance.userProfile.champions[championInstance.id];
			
			
        if(onUserProfileUpdated != null) onUserProfileUpdated();
		
		popUpController.recentlyAdquiredPerk = perkDM;
		
		Configure(popUpController, championInstanceUpdated, championRarityDM, perkDM);
	}
}
