/*
 * Fills a side info panel with one champion's name, class, attack, HP, scrap bonus and special
 * skill, then loads that champion's portrait into a container. The stored champion lets the popup
 * toggle the panel: IsSameChamp compares ids, and ResetChamp clears the stored champion so the
 * next comparison fails. The portrait routine creates a details manager on its first run and
 * reuses it afterwards, so later calls only swap the shown details and the portrait asset.
 */
using UnityEngine;
using System.Collections;

public class ChampionInfoPanelController : MonoBehaviour {

    public UILabel championName;
    public UILabel attack;
    public UILabel hp;
    public UILabel scraps;
    public UILabel classLabel;
    public UILabel spcialSkillName;
    public UILabel specialSkills;
    public GameObject portraitContainer;

    //Portrait Prefab Stuff
    private ChampionInstance champion;
    private PortraitDetailsManager detailsManager;
    //End stuff
        
    public void Configure(ChampionInstance champion, ChampionSelectorPopupController championSelectorPopupController) {
        this.champion = champion;

        championName.text = champion.championDM.name;
        attack.text = champion.attack.ToString();
        hp.text = champion.hp.ToString();
        classLabel.text = champion.championDM.championClassName;
        // The "00%" format multiplies by 100 and pads to two digits, so 0.05 shows as "05%" and
        // 0.25 as "25%".
        scraps.text = champion.scrapBonusPercentage.ToString("00%");
        spcialSkillName.text = champion.skillDM.name;
        specialSkills.text = champion.skillDM.description;
        portraitContainer.SetActive(champion != null);

        if (champion != null)
            StartCoroutine(DownloadHeroPortraitCoroutine(champion));
    }

    /// <summary>
    /// Returns false whenever either side is null, so after ResetChamp the next info click for any
    /// champion counts as a new one.
    /// </summary>
    public bool IsSameChamp(ChampionInstance champion) {
        if (this.champion == null || champion == null)
            return false;
        return this.champion.id == champion.id;
    }
        
    public void ResetChamp() {
        champion = null;
    }
    #region PortraitNavigation
    //Portrait Methods supporting all these features:
    private IEnumerator DownloadHeroPortraitCoroutine(ChampionInstance champInstance) {
        // On the first run the load coroutine hands the manager back through the callback, and the
        // yield makes sure it is assigned before the lines below use it.
        if (detailsManager == null)
            yield return StartCoroutine(
                PortraitDetailsManager.LoadPortraitDetailsCoroutine(PortraitDetailsManager.ImageType.Portrait, 
                                                                    champInstance.championDM.id, portraitContainer,
                                                                    PortraitDetailsManager.ShowOptions.PortraitConfig, 
                                                                    (result) => this.detailsManager = result) 
                                                                     );
        else
            detailsManager.SetDetails(
                new ChampionCollectionController.Structs.ChampionInfo(){championInstance = champInstance,
                                                                        championDM = champInstance.championDM },
                                        PortraitDetailsManager.ShowOptions.PortraitConfig);

        // The asset is loaded on this object's layer, and the next step then moves the whole
        // prefab tree to the container's layer so it shows inside the panel.
        yield return StartCoroutine(
            detailsManager.championIconProxy.ChangeAssetCoroutine(champInstance.championDM.portraitAssetName,
                                                                  champInstance.championDM.metaGameBundleId, gameObject.layer));

        detailsManager.championIconProxy.Prefab.SetLayerOnAllRecursive(portraitContainer.layer);
        
    }        
    #endregion
}
