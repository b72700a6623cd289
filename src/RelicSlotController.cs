/*
 * Shows one relic slot. ConfigureSlot(null) marks the slot empty, hiding the relic view and
 * showing the add container and a localized "not equipped" name. A RelicDM marks it equipped and
 * fills the relic view and the labels from it. The labels and the add container are optional,
 * while relicContainer is always used.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class RelicSlotController : MonoBehaviour {

    public int index;
    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public RelicPrefabSwitch relicContainer;
    public GameObject addContainer;

    /// <summary>
    /// Set only by ConfigureSlot and exposed read-only through equipped.
    /// </summary>
    bool _equipped;
    public bool equipped {
        get { return _equipped; }
    }

    public void ConfigureSlot(RelicDM relicDM) {
        this._equipped = (relicDM != null);

        relicContainer.gameObject.SetActive(equipped);
        if(addContainer != null) {
            addContainer.SetActive(!equipped);
        }

        if(!equipped) {
            if(nameLabel != null) {
                nameLabel.text = Singleton<AppLocalization>.instance.Get("UI_RelicNotEquipped");
            }
            if(descriptionLabel != null) {
                // An empty slot clears the description so text from an earlier relic does not
                // remain.
                descriptionLabel.text = string.Empty;
            }
        } else {
            relicContainer.Configure(relicDM);
            if(nameLabel != null) {
                nameLabel.text = relicDM.name;
            }
            if(descriptionLabel != null) {
                descriptionLabel.text = relicDM.description;
            }
        }
    }
}
