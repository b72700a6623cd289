/*
 * Closes achievement popups by timer. ShowContainer waits onScreenTime seconds and then calls
 * OnDismissButton, and HideContainer cuts the wait short. Destroying the popup sets _destroy on
 * its model.
 */
using System.Collections;
using UnityEngine;

public class BaseAchievementPopUpController : PopupController
{
    public float onScreenTime;

    private Coroutine showContainerCoroutine;

    private void OnDestroy()
    {
        if (model != null)
        {
            model._destroy = true;
        }
    }

    protected void ShowContainer()
    {
        showContainerCoroutine = StartCoroutine(ShowContainerCoroutine());
    }

    public void HideContainer()
    {
        if (showContainerCoroutine != null)
        {
            StopCoroutine(showContainerCoroutine);
            OnDismissButton();
        }
    }

    private IEnumerator ShowContainerCoroutine()
    {
        yield return new WaitForSeconds(onScreenTime);
        // Cleared before dismissing, so a later HideContainer call does nothing.
        showContainerCoroutine = null;

        OnDismissButton();
    }
}
