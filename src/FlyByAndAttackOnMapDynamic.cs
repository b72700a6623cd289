/*
 * Moves the object with a HOTween tween from the entry point to the exit point over
 * timeToTravelOverMap, and starts the firing sequence the first time it comes within
 * xOffSetToStartFiring of the firing start point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using BridaFen.Common.Singleton;
using Holoville.HOTween;
using ExtensionsUtils;

[RequireComponent(typeof(EnemyHitComponent))]
public class FlyByAndAttackOnMapDynamic : FlyByAndAttackOnMap {

    [Tooltip("Ease type for \"Object to Move\" movement")]
    public EaseType easeType;

    protected override IEnumerator MoveObjectAndSpawnParticles(List<Vector3> positionsToFire) {
        // The entry and exit points get the depth from GetEntityPosition3D before the inspector
        // offset is added.
        objectToMoveStartPosition = ((Vector2)objectToMoveStartPosition).GetEntityPosition3D();
        objectToMoveEndPosition = ((Vector2)objectToMoveEndPosition).GetEntityPosition3D();

        // updates z value for object movement to match map ground on move orientation.
        objectToMoveStartPosition += objectToMovePosOffSet;
        objectToMoveEndPosition += objectToMovePosOffSet;

        objectToMove.transform.position = objectToMoveStartPosition;

        // Turns the object toward the exit point before it starts moving.
        objectToMove.transform.LookAt(objectToMoveEndPosition);
        Tweener tween = HOTween.To(objectToMove.transform, timeToTravelOverMap,
                                    new TweenParms().Prop("position", objectToMoveEndPosition)
                                                    .Ease(easeType));
        tween.Play();
        while (!tween.isComplete) {
            // Compares squared distances, e.g. an offset of 350 gives a threshold of 122500.
            float currentDistance = (firingStartPosition - objectToMove.transform.position).sqrMagnitude;
            if (currentDistance < xOffSetToStartFiring * xOffSetToStartFiring) {
                StartCoroutine(StartFiringSequence(positionsToFire));
                // Firing starts only once; the loop ends here, but the tween keeps going to the
                // exit point.
                break;
            }
            yield return null;
        }
    }
}
