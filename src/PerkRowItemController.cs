/*
 * Configures one row of the perk tree holding two perk items, hiding the right item when the row
 * has no second perk. SetSelected turns on only the toggle whose perk id matches.
 */
using UnityEngine;

public class PerkRowItemController : MonoBehaviour
{
    public PerkItemController leftPerkItemController;
    public PerkItemController rightPerkItemController;

    public void Configure
    (
        ChampionInstance championInstance,
        ChampionRarityDM championRarityDM,
        PerkDM leftPerkDM,
        PerkDM rightPerkDM,
        PerkTreePopUpController perkTreePopUpController,
        string selectedPerkId
    )
    {
        leftPerkItemController.Configure(
            championInstance,
            championRarityDM,
            leftPerkDM,
            perkTreePopUpController
        );

        if (rightPerkDM != null)
        {
            rightPerkItemController.gameObject.SetActive(true);
            rightPerkItemController.Configure(
                championInstance,
                championRarityDM,
                rightPerkDM,
                perkTreePopUpController
            );
        }
        else
        {
            rightPerkItemController.gameObject.SetActive(false);
        }

        SetSelected(selectedPerkId);
    }

    public void SetSelected(string perkId)
    {
        leftPerkItemController.toggle.value = (leftPerkItemController.perkId == perkId);
        // Because && short-circuits, a hidden right item's perkId, which reads its perkDM, is
        // never evaluated, and its toggle is set off.
        rightPerkItemController.toggle.value = 
            rightPerkItemController.gameObject.activeInHierarchy && (rightPerkItemController.perkId == perkId);
    }
}
