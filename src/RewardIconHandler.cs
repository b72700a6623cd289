using System.Collections;

using UnityEngine;

public class RewardIconHandler : MonoBehaviour
{	
	public GameObject 		hardCurrencySprite;			// Sprite that represents PrizeTokens 
	public UISprite 		consumableSprite;			// Sprite that represents consumables
	public RewardIconProxy	currencyProxy;				// Visual representation of currency/resource rewards
	public RewardIconProxy	heroIconProxy;				// Visual representation of hero rewards
	public RelicPrefabSwitch relicSwitch;				// Visual representation of relic and recruit rewards	
	public bool loadHeroMetaGame = false;				// The Meta or Arena version of the CHAMPION will be loaded?
	public UILabel 			amountLabel;


	/// <summary>
	/// Wraps the typed overload; relic items are reported with the relic data model id so the relic
	/// lookup below can find them, and every other item type is treated as currency.
	/// </summary>
	public IEnumerator SetIcon(InventoryItem inventoryItem)
	{
		var rewardId = inventoryItem.id;
		var rewardType = RewardType.CURRENCY;

		if (inventoryItem.type == InventoryController.InventoryItemType.RELIC)	// It's a Relic or a Recruit
		{
			rewardType = RewardType.RELICS;
			// In this case (Relics and Recruits) the id must be a non abstracted RelicId
			if (inventoryItem is InventoryItemRelic)
				rewardId = ((InventoryItemRelic)inventoryItem).relicDM.id;				
		}
		
		yield return StartCoroutine(SetIcon(rewardType, rewardId));
	}
	
	/// <summary>
	/// Hides or shows each representation before any asset loads; a zero or negative amount leaves
	/// the label in whatever state it already had.
	/// </summary>
	public IEnumerator SetIcon(RewardType rewardType, string rewardId, int amount = 0)
	{				
		// First disable all representations
		if (hardCurrencySprite != null) 
			hardCurrencySprite.SetActive(false);
		
		if (relicSwitch != null)
			relicSwitch.gameObject.SetActive(rewardType == RewardType.RELICS);
		
		if (consumableSprite != null)
			consumableSprite.gameObject.SetActive(false);	

		if (amount > 0)
		{
			amountLabel.gameObject.SetActive(true);
			amountLabel.text = amount.ToString();
		}
		
		// We choose here which representation of the reward to display
		if (heroIconProxy != null)
		{
			// The hero load is awaited before the currency proxy is touched, so both proxies are
			// settled in the same order on every call.
			if (rewardType == RewardType.CHAMPION)	
			{
				heroIconProxy.gameObject.SetActive(true);
				// Stops any earlier load still running on this proxy so an older reward cannot
				// overwrite the one requested now.
				heroIconProxy.StopAllCoroutines();
				yield return StartCoroutine (heroIconProxy.ChangeAssetCoroutine(RewardType.CHAMPION, rewardId, loadHeroMetaGame));
			}
			else
			{
				heroIconProxy.gameObject.SetActive(false);
			}
		}
		
		if (currencyProxy != null)
		{
			if (rewardType == RewardType.CURRENCY)
			{
				currencyProxy.gameObject.SetActive(true);
				currencyProxy.StopAllCoroutines();
				yield return StartCoroutine (currencyProxy.ChangeAssetCoroutine(rewardType, rewardId));
			}
			else
			{
				currencyProxy.gameObject.SetActive(false);
			}	
		}

		// A relic id missing from the client data model is only logged; the relic switch stays
		// active with its previous configuration.
		if (relicSwitch != null && rewardType == RewardType.RELICS)
		{
			RelicDM relic;
			if (ClientDataModel.current.relicsDM.TryGetValue(rewardId, out relic))
			{
				relicSwitch.Configure(relic);
			}
			else
			{
				Log.Error("RewardIconHandler: Can't get Relic rewardItem.rewardId: {0}", rewardId);
			}
		}
	}
}
