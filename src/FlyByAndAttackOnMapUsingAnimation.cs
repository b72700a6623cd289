/*
 * Plays the fly-by as an Animator clip on a pivot placed at the target center and turned toward
 * the exit point, instead of tweening the object. The pivot stays hidden from Awake until the
 * animation is triggered, and SetObjectToMoveStartPosition picks an extra z tilt for the chosen
 * direction. After the trigger and any transition, the animator speed is scaled so the clip lasts
 * timeToTravelOverMap. WaitForTargetAndFire then polls the animated object's 2D distance to the
 * firing point and starts the firing sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BridaFen.Common.Singleton;
using Holoville.HOTween;
using ExtensionsUtils;

public class FlyByAndAttackOnMapUsingAnimation : FlyByAndAttackOnMap {

    public Animator anim;
    public Transform objectToMoveCenterPivot;

    private float zRotationForPivot;
    public float zRotationForLeftToRight = -45;
    public float zRotationForRightToLeft = 15;

    protected override void Awake() {
        base.Awake();
        // Hidden until MoveObjectAndSpawnParticles has placed and rotated it.
        objectToMoveCenterPivot.gameObject.SetActive(false);
    }

    protected override void SetObjectToMoveStartPosition() {
        base.SetObjectToMoveStartPosition();
        // The base method has just set the direction from the center's x, so the tilt matches it.
        switch (moveOrientation) {
            case MoveOrientation.LeftToRight:
            zRotationForPivot = zRotationForLeftToRight;
                break;
            case MoveOrientation.RightToLeft:
            zRotationForPivot = zRotationForRightToLeft;
                break;
        }
    }

    protected override IEnumerator MoveObjectAndSpawnParticles(List<Vector3> positionsToFire) {
        if (anim == null) {
            Log.Warning("Unable to start flyby. Missing animator ...");
            yield break;
        }

        // updates z value for object movement to match map ground on move orientation.
        if (centerPositionToLookUpForTargets != null) {
            yield return null;
            objectToMoveCenterPivot.position = centerPositionToLookUpForTargets.position;
            if (use2DLookUp) {
                objectToMoveCenterPivot.LookAt2D(objectToMoveEndPosition);
            } else {
                objectToMoveCenterPivot.LookAt(((Vector2)objectToMoveEndPosition).GetEntityPosition3D());
            }
            
            Vector3 currentEulerAngles = objectToMoveCenterPivot.localEulerAngles;
            // The direction-specific tilt is added after the look rotation, so it is not
            // overwritten.
            currentEulerAngles.z += zRotationForPivot;
            objectToMoveCenterPivot.localEulerAngles = currentEulerAngles;

            // The offset is applied in the pivot's local space after it has been placed and
            // rotated.
            objectToMoveCenterPivot.localPosition += objectToMovePosOffSet;
            yield return null;
        }

        anim.speed = 1;
        objectToMoveCenterPivot.gameObject.SetActive(true);
        anim.SetTrigger("StartAnimation");

        // Waits a frame so the triggered state change can begin before the transition check.
        yield return null;
        while (anim.IsInTransition(0)) {
            yield return null;
        }

        float currentDuration = anim.GetCurrentAnimatorStateInfo(0).length;
        Log.Debug("currentDuration = {0}", currentDuration);
        float expectedDuration = timeToTravelOverMap;
        // Scales playback so the clip fills the travel time: a 4 s clip over 8 s plays at speed
        // 0.5.
        float multiplier = currentDuration * 1f / expectedDuration;

        MiniGameAnimatorTimeUpdater animatorTimeUpdater = anim.gameObject.GetComponent<MiniGameAnimatorTimeUpdater>();

        // When a MiniGameAnimatorTimeUpdater is present, the speed goes through it rather than
        // straight to the Animator.
        if (animatorTimeUpdater != null) {
            animatorTimeUpdater.ChangeDefaultSpeed(multiplier);
        } else {
            anim.speed = multiplier;
        }

        yield return StartCoroutine(WaitForTargetAndFire(positionsToFire));
    }

    protected virtual IEnumerator WaitForTargetAndFire(List<Vector3> positionsToFire) {
        Vector2 positionToStartFiring2D = firingStartPosition.GetPosition2D();
        // Polling stops when the animator leaves the current state, so if the object never comes
        // close enough, nothing is fired.
        int currentAnim = anim.GetCurrentAnimatorStateInfo(0).nameHash;

        while (anim.GetCurrentAnimatorStateInfo(0).nameHash == currentAnim) {
            float currentDistance = (positionToStartFiring2D - objectToMove.transform.position.GetPosition2D()).sqrMagnitude;
            Log.Debug("CurrentDistance: {0}", Mathf.Sqrt(currentDistance));
            if (currentDistance < xOffSetToStartFiring * xOffSetToStartFiring) {
                StartCoroutine(StartFiringSequence(positionsToFire));
                break;
            }
            yield return null;
        }
    }
}
