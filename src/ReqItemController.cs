/*
 * One requirement row's labels and icon, filled by PerkDescriptionPanelController.
 */
using UnityEngine;

public class ReqItemController : MonoBehaviour
{
    public UILabel itemNameLabel;
    public UILabel currentItemLabel;
    public RewardIconProxy iconProxy;
}
