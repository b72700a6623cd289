using UnityEngine;

/// <summary>
/// Shows the label only while the current scene is side selection; it is checked every frame.
/// </summary>
public class ConfidentialMessageController : MonoBehaviour
{
  public UILabel confidentialLabel;
  
  void Update ()
  {
    if (SceneTransitionManager.CurrentSceneDM == null)
    {
      confidentialLabel.gameObject.SetActive(false);
    }
    else if (SceneTransitionManager.CurrentSceneDM._scene == SceneRegistry.SideSelectionScene)
    {
      confidentialLabel.gameObject.SetActive(true);
    }
    else
    {
      confidentialLabel.gameObject.SetActive(false);
    }
  }
}
