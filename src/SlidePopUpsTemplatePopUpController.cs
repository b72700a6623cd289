/*
 * Popup with details and confirmation slide panels driven by a SlidingModalsManager. Back closes
 * the top panel while any is open, and closes the popup itself only once none remain and a model
 * exists.
 */
using UnityEngine;

public class SlidePopUpsTemplatePopUpController : PopupController
{
    public AnimatedSlideWithOffset detailsPopUp;
    public AnimatedSlideWithOffset confirmationPopUp;
    public SlidingModalsManager manager;

	public void OpenDetailsPopUp()
    {
        manager.ShowModal(detailsPopUp);
    }

    public void HideDetailsPopUp()
    {
        manager.HideModal(detailsPopUp);
    }

    public void ShowConfirmationPopUp()
    {
        manager.ShowModal(confirmationPopUp);
    }

    public void HideConfirmationPopUp()
    {
        manager.HideModal(confirmationPopUp);
    }

    public override void OnBackButton()
    {
        // With no model and no open panel, this falls through to HideActiveModal, which then does
        // nothing.
        if (manager.isAnyModalActive == false && model != null)
        {
            base.OnBackButton();
        }
        else
        {
            HideActiveModal();
        }
    }

    public void HideActiveModal()
    {
        manager.HideActiveModal();
    }

    public void HideEverithingWithDelay()
    {
        manager.HideEverythingWithDelay();
    }
}
