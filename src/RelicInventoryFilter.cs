using UnityEngine;

/// <summary>
/// Filter tab button: its label colour follows the current force side unless the tab is active.
/// </summary>
public class RelicInventoryFilter : MonoBehaviour
{
  public RelicInventoryController.RelicFilter filter;
  public UILabel buttonLabel;
  public GameObject OffSprite;
  public GameObject OnSprite;
  public Color activeColor;

  void Start()
  {
    bool isLightSide = UserProfileManager.instance.userProfile.currentSide == ForceSide.LIGHT_SIDE;
    buttonLabel.color = isLightSide ? ForceSideUIController.LIGHT_SIDE_SPRITE_NORMAL : ForceSideUIController.DARK_SIDE_SPRITE_NORMAL;
  }
  
  public void SetBackground(bool on)
  {
    OnSprite.SetActive(on);
    OffSprite.SetActive(!on);
    
    bool isLightSide = UserProfileManager.instance.userProfile.currentSide == ForceSide.LIGHT_SIDE;
    // Active tabs use activeColor; inactive ones go back to the side colour set in Start.
    buttonLabel.color = on ? activeColor : isLightSide ? ForceSideUIController.LIGHT_SIDE_SPRITE_NORMAL : ForceSideUIController.DARK_SIDE_SPRITE_NORMAL;
  }
}
