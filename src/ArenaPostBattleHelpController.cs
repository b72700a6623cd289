/*
 * Shows a hero portrait once online. The champion named by the event manager's hero offer is
 * loaded into the proxy, and its texture is found and redrawn through a mask material before the
 * prefab is activated. An unknown champion or a missing texture logs an error and stops before
 * activation. The back button returns to the event board.
 */
using UnityEngine; using System.Collections;
using BridaFen.Common.Singleton;

public class ArenaPostBattleHelpController : SceneController {

    public PrefabProxy heroProxy;
    public Material heroMaskMaterial;

    IEnumerator Start()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        yield return null;
        string championId = SWTDEventManager.instance.heroOfferId;
        ChampionDM championDM = null;
        // The lookup gives null for an unknown id, which ends the coroutine after logging.
        if ((championDM = ClientDataModel.current.championsDM.TryGetValue(championId)) != null)
        {
            yield return StartCoroutine(heroProxy.ChangeAssetCoroutine(championDM.metaGameAsset, championDM.metaGameBundleId, heroProxy.gameObject.layer, false));
        }
        else
        {
            Log.Error("HeroId {0} not found in DataModel", championId);
            yield break;
        }

        UITexture heroTexture = null;
        PortraitManager[] pManagers = heroProxy.GetComponentsInChildren<PortraitManager>(true);
        // A PortraitManager's portrait is preferred; otherwise the first UITexture under the proxy
        // is used.
        if (pManagers != null && pManagers.Length > 0)
        {
            heroTexture = pManagers[0].portrait;
        }
        else
        {
            UITexture[] textures = heroProxy.GetComponentsInChildren<UITexture>(true);
            if (textures != null && textures.Length > 0)
            {
                heroTexture = textures[0];
            }
        }

        if (heroTexture == null)
        {
            Log.Error("Hero texture not found");
            yield break;
        }
        heroTexture.material = heroMaskMaterial;
        // mainTexture is read into the material's _ImgTex before it is cleared, so these two lines
        // cannot be swapped.
        heroTexture.material.SetTexture("_ImgTex", heroTexture.mainTexture);
        heroTexture.mainTexture = null;
        heroProxy.Prefab.SetActive(true);
    }

    public void OnChampionButton()
    {
    }

    public void OnGachaButton()
    {
    }

    public void OnConsumableButton()
    {
    }

    public override void OnBackButton()
    {
        SWTDEventManager.instance.ReturnToBoard();
    }
}
