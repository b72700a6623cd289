/*
 * Shows a tower's name and icon and loads its faction-specific prefab into a scrollable viewport.
 * Awake blanks the UI, and Configure fills it when DynamicTutorialPopupController passes in its
 * camera.
 */
using UnityEngine;

public class TowerUnlockedDTController : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite towerSprite;
    public ScrollableListViewport scrollableListViewport;
    public PrefabProxy prefabProxy;
    public string towerDmId;

    void Awake()
    {
        nameLabel.text = string.Empty;
        towerSprite.enabled = false;
        scrollableListViewport.gameObject.SetActive(false);
    }

    public void Configure(Camera _camera)
    {
        // Cancels any earlier prefab load so repeated Configure calls do not run overlapping
        // loads.
        StopAllCoroutines();

        if (string.IsNullOrEmpty(towerDmId))
        {
            Log.Error("TowerDMId is null or empty: {0}", towerDmId);
            return;
        }

        TowerDM towerDM = ClientDataModel.current.towersDM.TryGetValue(towerDmId);

        if (towerDM == null)
        {
            Log.Error("Unable to find towerDM reference for towerId: {0}", towerDmId);
            return;
        }

        // The viewport is given the caller's camera before it is activated.
        scrollableListViewport.sourceCamera = _camera;
        scrollableListViewport.gameObject.SetActive(true);

        nameLabel.text = towerDM.name;
        towerSprite.enabled = true;
        towerSprite.spriteName = towerDM.icon;

        // REBELS is used whenever there is no MiniGameManager instance; otherwise the current
        // mission's faction picks the asset.
        Faction faction = Faction.REBELS;

        if (DisposableSingleton<MiniGameManager>.instance != null)
        {
            faction =  DisposableSingleton<MiniGameManager>.instance.missionDM.faction;
        }

        AssetBundleInfo prefabAssetInfo = towerDM.GetAssetInfo(faction);
        StartCoroutine(prefabProxy.ChangeAssetCoroutine(prefabAssetInfo.assetName, prefabAssetInfo.bundleId));
    }
}
