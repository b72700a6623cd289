/*
 * Fills a row of champion slots: Configure sets the slot at the given index, ignoring indexes past
 * the end. OnHeroClick finds the slot whose button raised UIButton.current and passes that slot's
 * champion to onClickAction.
 */
using System;
using UnityEngine;

public class ChampionCollectionListItemController: MonoBehaviour
{
    public ChampionCollectionListItemDetailsController[] items;
    public Action<ChampionCollectionController.Structs.ChampionInfo> onClickAction;
    private ChampionCollectionController.Structs.ChampionInfo[] champions;
    public PortraitDetailsManager portraitDetailsManager;

    private void Awake()
    {
        // Sized to match items, so every index accepted by Configure has a place.
        champions = new ChampionCollectionController.Structs.ChampionInfo[items.Length];
    }

    public void Configure(int instanceId, ChampionCollectionController.Structs.ChampionInfo heroInfo, ChampionCollectionController.Structs.ColorsConfig colorsConfig)
    {
        if(instanceId < this.items.Length)
        {
            champions[instanceId] = heroInfo;
            items[instanceId].Configure(heroInfo, colorsConfig, portraitDetailsManager);
        }
    }

    public void OnHeroClick()
    {
        var button = UIButton.current;
        for(int i = 0; i < items.Length; i++)
        {
            // Only the first matching slot is used; a click from another button does nothing.
            if(items[i].heroClickButton == button)
            {
                if(onClickAction != null)
                {
                    onClickAction(items[i].championInfo);
                }
                break;
            }
        }
    }
}
