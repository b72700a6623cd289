/*
 * Builds the inventory screen. Once the game is online, Start collects the user's currencies and
 * relics into itemList, and precomputes one list per filter in tempListDict. UpdateList then cuts
 * the current filter's list into rows of four for the scrollable table, and ConfigureInstance
 * reads those rows by position. Clicking an item passes a dynamic tutorial check and then opens a
 * detail popup. That popup's callbacks rebuild the lists, play the sell effect, and after the
 * animation show the level-up popup followed by the achievement popup. UpdateItems must run before
 * UpdateList, because UpdateList indexes tempListDict.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.Common.Singleton;

public class InventoryController : SceneController
{
    /// <summary>
    /// Id of the dynamic tutorial step that is checked before the item detail popup opens.
    /// </summary>
    public const string dynamicTutorialId = "DT_SellItem";
    
	public enum InventoryItemType
	{
		RELIC,
		CURRENCY
	}
	private enum FilterOption
	{
	    ALL,
        CURRENCY,
        XP_ITEM,
        RELIC
	}

	/// <summary>
	/// Items per table row. UpdateList pads the last row to this size, and each row reaches
	/// InventoryItemSetController as one array.
	/// </summary>
	private const int listItemNumber = 4;

    public ScrollableList table;
	public GameObject emptyContainer;
	public SellItemEffectController sellItemEffectController;
	public UILabel filterLabel;
    
    /// <summary>
    /// Rows for the current filter, rebuilt by UpdateList. The table position is the index into
    /// this list.
    /// </summary>
    private List<InventoryItem[]> currentItemList;
	private FilterOption currentFilter;

	private List<InventoryItem> itemList;
	/// <summary>
	/// Holds one list per filter and is replaced whole by UpdateItems. UpdateList reads it by
	/// currentFilter, so it must be filled before the first UpdateList call.
	/// </summary>
	private Dictionary<FilterOption, List<InventoryItem>> tempListDict;

	private IEnumerator Start()
	{
	    yield return StartCoroutine(SingletonMonoBehaviour<InitializationManager>.instance.WaitForOnline());
        // The row delegate is set before the first ReloadData, so every row the table creates is
        // configured.
        table.SetConfigureInstanceDelegate(ConfigureInstance);
        UpdateItems();
		UpdateList();
	}
	
    private void UpdateItems()
	{
	    UserProfile userProfile = SingletonMonoBehaviour<UserProfileManager>.instance.userProfile;
		itemList = new List<InventoryItem>();
		
        // Currencies
        foreach(KeyValuePair<string, int> currency in userProfile.currencies)
        {
            CurrencyDM dm;
            // Currencies the client data model does not know are skipped, and so are those not
            // flagged for the inventory, so a profile balance can be missing from the screen.
            if(!ClientDataModel.current.currenciesDM.TryGetValue(currency.Key, out dm))
            {
                continue;
            }

            if(!dm.showInInventory)
            {
                continue;
            }

            itemList.Add(new InventoryItemCurrency(currency.Key, InventoryItemType.CURRENCY, dm));
        }
        
        // Relics
        foreach(KeyValuePair<string, RelicInstance> kvp in userProfile.relics)
        {
            // Relics with no data model are left out, because the item subclasses need it for
            // their display and sell details.
            if(kvp.Value.relicDM == null)
            {
                continue;
            }
            itemList.Add(new InventoryItemRelic(kvp.Key, InventoryItemType.RELIC, kvp.Value.relicDM));
        }
		
		tempListDict = new Dictionary<FilterOption, List<InventoryItem>>();
		foreach(FilterOption filter in Enum.GetValues(typeof(FilterOption)))
		{
			List<InventoryItem> tempList = new List<InventoryItem>();
			switch(filter)
			{
                case FilterOption.ALL:
                    // ALL gets its own copy, so later changes to itemList do not change the ALL
                    // filter.
                    tempListDict.Add(filter, new List<InventoryItem>(itemList));
                    break;
                
                case FilterOption.CURRENCY:
                    tempList = itemList.FindAll((i) => { return (i.type == InventoryItemType.CURRENCY); });
                    // Champion XP and rank XP currencies are removed here and shown under XP_ITEM
                    // instead, so the CURRENCY and XP_ITEM filters never share an item.
                    tempList = tempList.FindAll((i) => { return ((i as InventoryItemCurrency).currencyDM.currencyType != CurrencyType.CHAMPION_XP && (i as InventoryItemCurrency).currencyDM.currencyType != CurrencyType.RANK_XP_ITEM); });
				    tempListDict.Add(filter, new List<InventoryItem>(tempList));
                    break;
				
				case FilterOption.RELIC:
					// RELIC keeps itemList order, so relics appear in the order the profile
					// dictionary enumerates them.
					tempList = itemList.FindAll((i) => { return (i.type == InventoryItemType.RELIC); });
					tempListDict.Add(filter, new List<InventoryItem>(tempList));
					break;
					
				case FilterOption.XP_ITEM:
				    tempList = itemList.FindAll((i) => { return (i.type == InventoryItemType.CURRENCY); });
                    tempList = tempList.FindAll((i) => { return ((i as InventoryItemCurrency).currencyDM.currencyType == CurrencyType.CHAMPION_XP || (i as InventoryItemCurrency).currencyDM.currencyType == CurrencyType.RANK_XP_ITEM); });
                    // Rank XP items are placed before champion XP items. Items of the same type
                    // have no set order between them.
                    tempList.Sort((a,b) =>
                    {
                        InventoryItemCurrency firstItem = a as InventoryItemCurrency;
                        InventoryItemCurrency secondItem = b as InventoryItemCurrency;
                        
                        if(firstItem.currencyDM.currencyType == secondItem.currencyDM.currencyType)
                            return 0;
                        
                        // Rank xp first
                        if(firstItem.currencyDM.currencyType == CurrencyType.RANK_XP_ITEM)
                            return -1;
                        
                        // Champion last
                        if(firstItem.currencyDM.currencyType == CurrencyType.CHAMPION_XP)
                            return 1;
                        
                        return 0;
                    });
                    tempListDict.Add(filter, new List<InventoryItem>(tempList));
					break;
				}
		}
	}
	public void OnFilterButton()
	{
		// Moves through the filters in enum order and wraps from RELIC back to ALL.
		currentFilter = (FilterOption)(((int)currentFilter + 1) % Enum.GetValues(typeof(FilterOption)).Length);
		// The rows are rebuilt from the precomputed lists without rereading the profile, and the
		// view returns to the top.
		UpdateList();
	}

	#region elements' controller
	private void ConfigureInstance(Transform t, int pos)
	{
		// Each row controller gets the whole fixed-size array, including any null padding in the
		// last row.
		InventoryItemSetController controller = t.GetComponent<InventoryItemSetController>();
		controller.Configure(currentItemList[pos], OnItemClicked);
	}

	private void OnItemClicked(InventoryItem inventoryItem)
	{
		InventoryDetailPopUpController.Model model = new InventoryDetailPopUpController.Model
		{
			inventoryItem = inventoryItem,
			scene = SceneRegistry.InventoryDetailPopUpScene,
			onListUpdated = OnListUpdated,
			onItemSell = OnItemSell,
			afterAnimationCallback = AfterAnimation,
			addDismissButton = true
		};
		
        // The popup is shown only from inside this callback, so it opens only when the tutorial
        // check invokes it.
        SingletonMonoBehaviour<DynamicTutorialsState>.instance.CheckStepById(dynamicTutorialId, ForceSide.NONE, () =>
        {
		    PopupManager.ShowPopup(model);
		});
	}

	private void OnListUpdated()
	{
		// The whole inventory is rebuilt from the profile, while currentFilter is kept, so the
		// user stays on the same filter after a change in the detail popup.
		UpdateItems();
		UpdateList();
	}

	private void OnItemSell(InventoryItem itemToSell, InventoryItem itemInReturn)
	{
		StartCoroutine(OnItemSellCoroutine(itemToSell, itemInReturn));
	}

	private IEnumerator OnItemSellCoroutine(InventoryItem itemToSell, InventoryItem itemInReturn)
	{
		// The effect receives the sold item and the item given in return before it is shown.
		sellItemEffectController.SetItems(itemToSell, itemInReturn);
		// Waits one frame after SetItems before showing the effect.
		yield return null;
		StartCoroutine(sellItemEffectController.WaitToBeReadyAndShow());
	}
	#endregion
	private void UpdateList()
	{
		List<InventoryItem> list = tempListDict[currentFilter];
		currentItemList = new List<InventoryItem[]>();
		// Groups items into rows of listItemNumber, padding the last row with nulls. Example: 9
		// items give 3 rows, and the last one holds 1 item and 3 nulls.
		for(int i = 0; i*listItemNumber < list.Count; i++)
		{
			InventoryItem[] currentItemSet = new InventoryItem[listItemNumber];
			for(int j = listItemNumber*i, k = 0; k < listItemNumber; k++, j++)
			{
				currentItemSet[k] = (j < list.Count) ? list[j] : null;
			}
			currentItemList.Add(currentItemSet);
		}
		// The label key is built from the filter's enum name, so renaming an enum value needs a
		// matching localization key.
		filterLabel.text = AppLocalization.instance.Get("Inventory_"+currentFilter);
		// This counts rows, not items. Example: with 0 items the loop adds no rows, so the empty
		// container shows and the table reloads to 0.
		int totalCount = currentItemList.Count;
		emptyContainer.SetActive (totalCount == 0);
        table.ReloadData(totalCount);
        table.GotoTop();
	}
	
	/// <summary>
	/// Passed to the detail popup as afterAnimationCallback, so it runs once the popup's sell
	/// animation ends.
	/// </summary>
	private void AfterAnimation()
    {
        StartCoroutine(AfterAnimationCoroutine());
    }
    
    private IEnumerator AfterAnimationCoroutine()
    {
        //Start LvlUp after sellItemAnimation
        SingletonMonoBehaviour<LevelUpUtils>.instance.ShowPopUp();
        // The achievement popup opens only after the level-up popup is finished, so the two never
        // overlap.
        yield return StartCoroutine(SingletonMonoBehaviour<LevelUpUtils>.instance.WaitForCompletition());
        SingletonMonoBehaviour<AchievementUtils>.instance.ShowPopUp();
    }
}

/// <summary>
/// A base class for inventory entries. Each subclass supplies the display, amount and sell details
/// for its item type.
/// </summary>
public abstract class InventoryItem
{
    /// <summary>
    /// The key from the user profile's currencies or relics dictionary that this item was built
    /// from.
    /// </summary>
    public string id;
    public InventoryController.InventoryItemType type;
    
    public abstract string name { get; }
    public abstract string description { get; }
    public abstract string assetName { get; }
    public abstract int bundleId { get; }
    public abstract int amount { get; }
    public abstract bool isSellable { get; }
    public abstract bool isUsable { get; }
    /// <summary>
    /// This amount is paid in the currency given by sellCurrencyDM.
    /// </summary>
    public abstract int sellAmount { get; }
    public abstract CurrencyDM sellCurrencyDM { get; }
    public abstract bool showHowToGet { get; }
}
