/*
 * Animates a mortar target mark. StartMark sets the animator's Enabled flag, fires the Locked
 * trigger after lockedTimePercent of the delay, and in autoStart mode clears the flag when the
 * delay ends; otherwise the caller ends it with StopMark.
 */
using UnityEngine;
using BridaFen.Common;
using System.Collections;

public class EventArenaMortarMarkController : MonoBehaviour
{
    public                  Animator    markAnimator;
    public bool autoStart;
    bool alreadyStarted;
    public float secondsToFire = 5;

    /// <summary>
    /// Fraction of secondsToFire before the lock trigger: 0.1 of 3 seconds locks after 0.3 seconds.
    /// </summary>
    [Range(0.1F, 1)]
    public float            lockedTimePercent = 0.1f;

    void Start()
    {
        if (autoStart)
        {
            StopAllCoroutines();
            StartMark(secondsToFire);
            alreadyStarted = true;
        }
    }

    void OnEnable()
    {
        // Re-enabling an auto-started mark runs it again from the beginning.
        if (alreadyStarted)
        {
            Start();
        }
    }

    public void StartMark(float delaySeconds)
    {
        secondsToFire = delaySeconds;        
        StartCoroutine(StartMarkCoroutine());
    }

    IEnumerator StartMarkCoroutine()
    {
        // Animator parameters are named after the MarkStates members.
        markAnimator.SetBool(MarkStates.Enabled.ToString(), true);

        float timeToLock = lockedTimePercent * secondsToFire;
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(timeToLock));
        markAnimator.SetTrigger(MarkStates.Locked.ToString());

        if (autoStart)
        {
            yield return StartCoroutine(MiniGameRealTime.instance.Wait(secondsToFire - timeToLock));
            StopMark();
        }
    }

    public void StopMark()
    {
        markAnimator.SetBool(MarkStates.Enabled.ToString(), false);
    }
    
    enum MarkStates
    {
        Enabled,
        Locked,
    }
}
