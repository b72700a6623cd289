/*
 * Fills a row of item slots from an array: slot i gets inventoryItems[i], and a null entry hides
 * that slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryItemSetController : MonoBehaviour
{
    public List<InventoryItemController> items;

    public void Configure(InventoryItem[] inventoryItems, Action<InventoryItem> onClick)
    {
        for(int i=0; i < items.Count; i++)
        {
            items[i].Configure(inventoryItems[i], onClick);
        }
    }
    
}
