/*
 * Routes UI events for seven slide panels to a SlidingModalsManager: each Open or Show call adds a
 * panel through ShowModal and each Hide call removes it through HideModal. The manager ignores a
 * show unless the panel is at its start state and a hide unless it is at its end state, so
 * repeated presses do nothing. HideActiveModal closes the most recently shown panel, and
 * HideEverithingWithDelay closes the shown panels one after another.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class RefactorMissionPreBattleController : MonoBehaviour
{
    public AnimatedSlideWithOffset mainPopUp;
    public AnimatedSlideWithOffset detailsPopUp;
    public AnimatedSlideWithOffset confirmationPopUp;
    public AnimatedSlideWithOffset mainPopUp2;
    public AnimatedSlideWithOffset main2;
    public AnimatedSlideWithOffset main2DifficultySelection;
    public AnimatedSlideWithOffset main2Confirmation;

    public SlidingModalsManager manager;

    public void OpenMainPopUp()
    {
        manager.ShowModal(mainPopUp);
    }

    public void MainPopUp2()
    {
        manager.ShowModal(mainPopUp2);
    }

    public void HidemainPopUp2()
    {
        manager.HideModal(mainPopUp2);
    }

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

    // Main 2 stuff

    public void OpenMain2()
    {
        manager.ShowModal(main2);
    }
    public void HideMain2()
    {
        manager.HideModal(main2);
    }

    public void OpenMain2DifficultySelection()
    {
        manager.ShowModal(main2DifficultySelection);
    }

    public void HideMain2DifficultySelection()
    {
        manager.HideModal(main2DifficultySelection);
    }

    public void OpenMain2Confirmation()
    {
        manager.ShowModal(main2Confirmation);
    }

    public void HideMain2Confirmation()
    {
        manager.HideModal(main2Confirmation);
    }


    public void HideActiveModal()
    {
        manager.HideActiveModal();
    }

    public void HideEverithingWithDelay()
    {
        manager.HideEverythingWithDelay();
    }

    /// <summary>
    /// Back closes only the top-most panel, one press per panel.
    /// </summary>
    private void OnBackButton()
    {
        HideActiveModal();
    }
}
