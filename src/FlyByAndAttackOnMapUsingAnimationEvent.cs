/*
 * Starts firing from an animation event instead of polling distance: the listener's callback
 * starts the firing sequence, and without a listener an error is logged and nothing is fired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BridaFen.Common.Singleton;
using Holoville.HOTween;
using ExtensionsUtils;

public class FlyByAndAttackOnMapUsingAnimationEvent : FlyByAndAttackOnMapUsingAnimation {

    public AnimationEventListener listener;

    protected override IEnumerator WaitForTargetAndFire(List<Vector3> positionsToFire) {
        if (listener != null) {
            listener.cb = () => StartCoroutine(StartFiringSequence(positionsToFire));
        } else {
            Log.Error("AnimationEventListener is required. unable to start firing at target!");
        }
        yield break;
    }
} 
