/*
 * Shows how one tower class is affected by a champion: it takes the first tower data entry with
 * this preview's class, fills its name and increase percentage, shows the upgrade marker when the
 * increase is positive, then loads the tower model for the given faction. If the champion's
 * affinity tower class differs from this class, the background and every material on the loaded
 * model are faded to alpha 0.4.
 */
using UnityEngine;
using System.Collections;

public class TowerStatPreviewController : MonoBehaviour {

    public TowerClass towerClass;
    public UILabel typeNameLabel;
    public UILabel percentageLabel;
    public PrefabProxy towerProxy;
    public GameObject upgradeContainer;
    public UISprite towerStatsBg;

    [System.Serializable]
    public struct TowerPreviewCameraColors {
        public Color lightSideColor;
        public Color darkSideColor;
    }

    /// <summary>
    /// The upgrade marker starts hidden until Configure shows whether the champion raises this
    /// tower.
    /// </summary>
    private void Awake () {
        if (upgradeContainer != null) {
            upgradeContainer.SetActive(false);
        }
    }

    public void Configure (ChampionInstance champion, Faction faction) {

        TowerDM tdm = null;
        // Stops at the first tower data entry whose class matches.
        foreach(TowerDM td in ClientDataModel.current.towersDM.Values) {
            if (td.towerClass == towerClass) {
                tdm = td;
                break;
            }
        }

        typeNameLabel.text = tdm.baseName;

        percentageLabel.SetLocalizationParameters(new object[] { tdm.GetIncreasePercentage(champion) });

        upgradeContainer.SetActive(tdm.GetIncreaseDelta(champion) > 0);

        // Stops a previous faction load so an older model cannot finish after the new request.
        StopAllCoroutines();
        StartCoroutine(ChangeFaction(tdm, faction, towerClass == champion.championDM.affinity_TowerClass));
    }

    protected IEnumerator ChangeFaction(TowerDM towerDM, Faction faction, bool showNormal)  {
        AssetBundleInfo assetInfo = towerDM.GetAssetInfo(faction);
        yield return StartCoroutine(
        towerProxy.ChangeAssetCoroutine(assetInfo.assetName, assetInfo.bundleId));
        
        Color bgColor = towerStatsBg.color;
        // Full alpha for the champion's affinity class, 0.4 for any other class.
        bgColor.a = showNormal ? 1 : 0.4f;
        towerStatsBg.color = bgColor;
        if (showNormal) {
            yield break;
        }
        
        // The true argument includes inactive children, so hidden parts of the model are faded
        // too.
        MeshRenderer[] renderers = towerProxy.Prefab.GetComponentsInChildren<MeshRenderer>(true);
        foreach (MeshRenderer renderer in renderers) {
            // Reading renderer.materials gives per-renderer material instances, so the fade
            // applies only to this preview's model.
            foreach(Material mat in renderer.materials) {
                Color currentColor = mat.GetColor("_Color");
                currentColor.a = 0.4f;
                mat.SetColor("_Color", currentColor);
            }
        }
        SkinnedMeshRenderer[] skinnedMeshRenderers = towerProxy.Prefab.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        foreach (SkinnedMeshRenderer renderer in skinnedMeshRenderers) {
            foreach(Material mat in renderer.materials) {
                Color currentColor = mat.GetColor("_Color");
                currentColor.a = 0.4f;
                mat.SetColor("_Color", currentColor);
            }
        }
    }
}
