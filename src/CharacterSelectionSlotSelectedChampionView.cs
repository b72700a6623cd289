/*
 * Fills a slot's champion display. It picks portrait stat options by image type, creates the
 * portrait on first use and updates it afterwards, then loads the portrait art. It also shows the
 * champion's affinity tower name and bonus.
 */
using UnityEngine;

public class CharacterSelectionSlotSelectedChampionView : MonoBehaviour
{
    public GameObject characterContainer;
    public UILabel towerNameLabel;
    public UILabel towerPercentageLabel;

    public PortraitDetailsManager.ImageType portraitType;

    private PortraitDetailsManager portraitManager;

    public void Configure(ChampionInstance champion)
    {
        // Stops an earlier portrait load so a reused view does not receive a stale image.
        StopAllCoroutines();

        // A champion without data leaves the view as it was after logging.
        if (champion.championDM == null)
        {
            Log.Error("Can't configure hero with id: {0}. doesn't exists in datamodel", champion.championId);
            return;
        }

        // BUST portraits combine the barrel-roll stats and skill-level flags; every other image
        // type shows the millenium stats.
        PortraitDetailsManager.ShowOptions showOptions =
            (portraitType == PortraitDetailsManager.ImageType.BUST)
            ? PortraitDetailsManager.ShowOptions.BarrelRollStats | PortraitDetailsManager.ShowOptions.SkillLVL
            : PortraitDetailsManager.ShowOptions.MilleniumStats;

        // The portrait is created once per view, and later calls only swap its details.
        if (portraitManager == null)
        {
            portraitManager = PortraitDetailsManager.LoadNewPortraitDetails(
                portraitType, champion.championId, characterContainer, showOptions);
        }
        else
        {
            portraitManager.SetDetails(
                new ChampionCollectionController.Structs.ChampionInfo()
                {
                    championInstance = champion,
                    championDM = champion.championDM
                }, showOptions);
        }

        StartCoroutine(portraitManager.LoadChampionPortrait(champion.championDM, portraitType, setLayer: true));

        TowerDM towerDM = ClientDataModel.current.baseTowers[champion.championDM.affinity_TowerClass];

        if (towerNameLabel != null)
        {
            towerNameLabel.text = towerDM.towerClassName;
        }
        if (towerPercentageLabel != null)
        {
            // The bonus is rounded up, so 12.1 shows as 13.
            towerPercentageLabel.SetLocalizationParameters(towerDM.GetIncreaseDelta(champion).CeilToInt());
        }
    }
}
