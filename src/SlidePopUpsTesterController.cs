/*
 * Opens three slide panels through a SlidingModalsManager; back and HideActiveModal close the most
 * recently opened panel first, and HideEverithingWithDelay closes all of them in turn.
 */
using UnityEngine;

public class SlidePopUpsTesterController : MonoBehaviour
{
	public AnimatedSlideWithOffset mainPopUp;
	public AnimatedSlideWithOffset detailsPopUp;
	public AnimatedSlideWithOffset confirmationPopUp;

	public SlidingModalsManager manager;

	public void OpenMainPopUp()
    {
        manager.ShowModal(mainPopUp);
    }
    
	public void OpenDetailsPopUp()
    {
        manager.ShowModal(detailsPopUp);
    }
    
    public void ShowConfirmationPopUp()
    {
        manager.ShowModal(confirmationPopUp);
    }

    public void HideActiveModal()
    {
        manager.HideActiveModal();
    }

    public void HideEverithingWithDelay()
    {
        manager.HideEverythingWithDelay();
    }

    private void OnBackButton()
    {
        HideActiveModal();
    }
}
