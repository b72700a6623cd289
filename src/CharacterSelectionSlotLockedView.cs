/*
 * Shows the unlock price of a locked hero slot, chosen by the inspector index: 1 shows the
 * second-slot price, 2 the third-slot price, and any other index shows "0".
 */
using UnityEngine;

public class CharacterSelectionSlotLockedView : MonoBehaviour
{
    public UILabel priceLabel;
    public int index;

    public void Configure()
    {
        GeneralConfigDM config = ClientDataModel.current.generalConfigDM;
        switch (index)
        {
            case 1:
                priceLabel.text = config.heroSecondSlotPrice.ToString();
                break;
            case 2:
                priceLabel.text = config.heroThirdSlotPrice.ToString();
                break;
            default:
                priceLabel.text = "0";
                break;
        }
    }
}
