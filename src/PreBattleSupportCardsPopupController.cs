/*
 * Shows the sprite named in the current popup model, and hides the sprite object when no model of
 * this type is present.
 */
using UnityEngine;

public class PreBattleSupportCardsPopupController : PopupController 
{
	public class Model : PopupDataModel
	{
		public string spriteName;
	}

	public UISprite consumableSprite;

	protected override void Start ()
	{
		base.Start ();

		Model popupModel = PopupManager.CurrentPopupDM as Model;
		if(popupModel != null)
		{
			consumableSprite.spriteName = popupModel.spriteName;
		}
		else
		{
			consumableSprite.gameObject.SetActive(false);
		}
	}
}
