/*
 * Keeps the shown slide panels as a stack with the newest at index 0. ShowModal acts only on
 * panels at their start state and HideModal only on panels at their end state, so the list changes
 * only when a transition actually begins. HideActiveModal hides the top panel over its hideDelay,
 * with a flag allowing one such hide at a time. HideEverythingWithDelay hides the fully shown
 * panels one after another, waiting for each to return to start, then clears the list and runs the
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlidingModalsManager : MonoBehaviour 
{
    private bool hidingEverything = false;
    private bool hidingPopUp = false;

	protected List<AnimatedSlideWithOffset> activeModals = new List<AnimatedSlideWithOffset>();

    public void ShowModal(AnimatedSlideWithOffset modal, bool stopCurrentTransition = false)
    {
        if (modal == null)
        {
            Log.Error("Trying to open a null modal");
            return;
        }
         
        if (modal.currentState == AnimatedSlideWithOffset.CurrentState.Start)
        {
            modal.StartShowTransition(stopCurrentTransition);
            // Inserting at index 0 makes this the panel HideActiveModal closes next.
            activeModals.Insert(0, modal);
        }
    }

    public void HideModal(AnimatedSlideWithOffset modal, bool stopCurrentTransition = false)
    {
        if (modal.currentState == AnimatedSlideWithOffset.CurrentState.End)
        {
            modal.StartHideTransition(stopCurrentTransition);
            activeModals.Remove(modal);
        }

    }
    
    public void HideActiveModal()
    {
        // Calls made while a hide is still running are ignored rather than queued.
        if (activeModals != null && activeModals.Count > 0 && hidingPopUp == false)
        {
            hidingPopUp = true;
            StartCoroutine(HideActiveModalCoroutine());
        }
    }

    IEnumerator HideActiveModalCoroutine()
    {
        AnimatedSlideWithOffset modalToRemove = activeModals[0];

        modalToRemove.StartHideTransition();
        yield return new  WaitForSeconds(modalToRemove.hideDelay);
        // The panel stays in the list, and counts as active, until its hideDelay has passed.
        activeModals.Remove(modalToRemove);

        // The flag is held for one extra frame after the removal before another hide is allowed.
        yield return null;
        hidingPopUp = false;
    }

    public void HideEverythingWithDelay(System.Action callback = null)
    {
        if (!hidingEverything)
        {
            // Set before the start: with no panel shown, the coroutine ends within StartCoroutine.
            hidingEverything = true;
            if (StartCoroutine(HideEverythingWithDelayCoroutine(callback)) == null)
                hidingEverything = false;
        }
    }

    IEnumerator HideEverythingWithDelayCoroutine(System.Action callback)
    {
        if (activeModals != null && activeModals.Count > 0)
        {
            // Iterates over a copy because the loop yields, and other calls may change
            // activeModals between frames.
            foreach (AnimatedSlideWithOffset modal in new List<AnimatedSlideWithOffset>(activeModals))
            {
                // Panels that are mid-transition are not hidden here but are still dropped from
                // the list by the Clear below.
                if (modal.currentState == AnimatedSlideWithOffset.CurrentState.End)
                {
                    yield return StartCoroutine(HideModalWithDelayCoroutine(modal));
                }
            }
        }
        activeModals.Clear();

        if (callback != null)
        {
            callback();
        }

        hidingEverything = false;
    }

    IEnumerator HideModalWithDelayCoroutine(AnimatedSlideWithOffset modal, float delay = 0)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        modal.StartHideTransition();
        // Holds the sequence until this panel is back at its start state, so the next panel begins
        // hiding only after this one has finished.
        while (modal.currentState != AnimatedSlideWithOffset.CurrentState.Start)
        {
            yield return null;
        }
    }

    public bool isAnyModalActive
    {
        get
        {
            return activeModals != null && activeModals.Count > 0;
        }
    }

    public int modalsActive
    {
        get
        {
            return activeModals != null ? activeModals.Count : 0;
        }
    }
}
