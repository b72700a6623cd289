/*
 * Shows the icon for a reward, chosen by its type: a champion or a currency. The public entry
 * stores the type, id, layer and requested active state in fields. It then waits until the object
 * is active in the hierarchy and the client is online before dispatching; other reward types load
 * nothing. Champions get either a portrait through a PortraitDetailsManager or their meta-game
 * prefab through the base loader. Currencies get their prefab, and champion badges are filled in
 * after loading.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class RewardIconProxy : PrefabProxy
{
    public string rewardId;
    public RewardType rewardType;

    private bool heroMetaGame = false;
    private int activeLayer;
    private PortraitDetailsManager portraitDetailsManager;
    private bool activeState = true;

    public IEnumerator ChangeAssetCoroutine(RewardType type, string rewardId, bool heroMetaGame = false, int layer = -1, bool activeState = true)
    {
        rewardType = type;
        this.rewardId = rewardId;
        this.heroMetaGame = heroMetaGame;
        this.activeState = activeState;
        // A layer of -1 means this object's own layer. The result is used by every base load this
        // proxy starts.
        activeLayer = (layer == -1 ? gameObject.layer : layer);

        // Delay if current gameObject is inside an inactive parent.
        while (!gameObject.activeInHierarchy)
            yield return null;

        yield return StartCoroutine(ChangeAssetCoroutine ());
    }

    private IEnumerator ChangeAssetCoroutine()
    {
        yield return StartCoroutine (InitializationManager.instance.WaitForOnline ());
        
        switch (rewardType) 
        {
            case RewardType.CHAMPION:
            {
                yield return StartCoroutine(DownloadAndSetHeroIcon(rewardId,heroMetaGame));
            } 
            break;
            case RewardType.CURRENCY:
            {
                yield return StartCoroutine(DownloadAndSetCurrencyIcon(rewardId));                
            } 
            break;
        }
    }

    private IEnumerator DownloadAndSetHeroIcon(string heroId,bool isHeroMetaGame)
    {
         ChampionDM assetDefinition = ClientDataModel.current.championsDM.TryGetValue(heroId);
        
        // Try to get the champion from the data model
        if(assetDefinition == null)
        {
            Log.Warning("Hero id not found inside heroesDM... {0} ", heroId);
            // An unknown id also clears any icon already shown, rather than keeping it.
            if (Prefab != null)
            {
                yield return StartCoroutine(DestroyPrefabCoroutine ());
            }
            yield break;
        }
      
        // Portraits
        if(!isHeroMetaGame)
        {
            // The first portrait request creates the manager through a callback and keeps it.
            // Later requests reuse it and only swap in the new champion's details before the
            // portrait loads.
            if(portraitDetailsManager == null)
            {
                yield return StartCoroutine(PortraitDetailsManager.LoadPortraitDetailsCoroutine (PortraitDetailsManager.ImageType.Portrait,
                    heroId, gameObject, PortraitDetailsManager.ShowOptions.StoreConfig, (detailsManager) => {
                        portraitDetailsManager = detailsManager;
                    }));
            }
            else
            {
                portraitDetailsManager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo()
                {
                    championDM = assetDefinition
                }, PortraitDetailsManager.ShowOptions.StoreConfig);
            }
            
            yield return StartCoroutine(portraitDetailsManager.LoadChampionPortrait (assetDefinition,
                                                                                     PortraitDetailsManager.ImageType.Portrait,
                                                                                     true));
        }
        else
        {
            yield return StartCoroutine(ChangeAssetCoroutine(
                                 assetDefinition.metaGameAsset,
                                 assetDefinition.metaGameBundleId,
                                 activeLayer,
                                 activeState
                                 ));
        }
    }

    private IEnumerator DownloadAndSetCurrencyIcon(string currencyId)
    {
        CurrencyDM assetDefinition = ClientDataModel.current.currenciesDM.TryGetValue(currencyId);
		if (assetDefinition == null)
        {
			Log.Warning("Currency Id not found inside currenciesDM ... {0}", currencyId);

			if (Prefab != null)
			{
				yield return StartCoroutine(DestroyPrefabCoroutine ());
			}
            
			yield break;
		}
        
        // Badges are always instantiated inactive, whatever state was requested. A badge requested
        // as active loads hidden and is shown only in SetChampionBadgeFromCurrency, once its
        // champion is set.
        bool localActiveState = !(assetDefinition.currencyType == CurrencyType.CHAMPION_BADGE);
        yield return StartCoroutine(ChangeAssetCoroutine(assetDefinition.assetName,
                                                         assetDefinition.bundleId,
                                                         activeLayer,
                                                         localActiveState));
        
        // Runs only when a prefab was made and the caller asked for an active icon; otherwise the
        // badge stays inactive.
        if(Prefab != null && activeState && assetDefinition.currencyType == CurrencyType.CHAMPION_BADGE)
        {
            yield return StartCoroutine(SetChampionBadgeFromCurrency(currencyId));
        }
    }
    
    private IEnumerator SetChampionBadgeFromCurrency(string currencyId) 
    {
        // The controller must be on the prefab root. The badge is filled only when the currency id
        // maps to a champion; otherwise the prefab stays as loaded.
        ChampionBadgeController badgeController = Prefab.GetComponent<ChampionBadgeController> ();
        if(badgeController != null)
        {
            ChampionDM championDM = ClientDataModel.current.badgesToChampionDict.TryGetValue(currencyId);
            if(championDM != null)
            {
                badgeController.SetPanelsDepth();
                badgeController.gameObject.SetActive(activeState);
                // After the depth setup and activation, one frame passes before the champion is
                // set.
                yield return null;
                
                badgeController.SetChampion(championDM.id);
            }
        }
    }
}
