/*
 * Replaces spline walking with step-by-step travel along the current path of the
 * PathfinderWalkBehaviour given to SetPathfinderWalkBehaviour. Each update moves the enemy toward
 * the path's first waypoint, and drops that waypoint once it can be reached within the frame.
 * Progress always reads as full, and Init and GetInitialPosition leave the start to other code.
 */
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using UnityEngine;

public class PathfindingWalkingModule : SplineWalkingModule
{
    private PathfinderWalkBehaviour pathfinderWalkBehaviour;

    public override float progressPercentage => 1f;

    public void SetPathfinderWalkBehaviour(PathfinderWalkBehaviour _pathfinderWalkBehaviour)
    {
        pathfinderWalkBehaviour = _pathfinderWalkBehaviour;
    }

    public override void Init(bool isFirstOfSubwave)
    {
    }

    public override void UpdateWalking(bool shouldUpdateRotation = true)
    {
        // Without a behaviour, or with a null or empty path, the enemy is left untouched.
        if (!(pathfinderWalkBehaviour == null))
        {
            List<Vector2> currentPath = pathfinderWalkBehaviour.currentPath;
            if (currentPath != null && currentPath.Count != 0)
            {
                Vector2 b = currentPath[0];
                Vector2 vector = b - target.position2D;
                float num = BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.deltaTime * target.movementSpeed;
                // Snaps onto the waypoint when it lies within this frame's step. For example,
                // speed 100 and deltaTime 0.02 give a step of 2, so a waypoint 1.5 away is reached
                // exactly rather than overshot.
                if (vector.sqrMagnitude <= num * num)
                {
                    target.position2D = b;
                    // The next update heads for the following waypoint; once the path is empty the
                    // enemy switches to idle.
                    currentPath.RemoveAt(0);
                    if (currentPath.Count == 0)
                    {
                        target.PlayAnimation(BaseAssetController.AnimationId.idle, null, null, 3.40282347E+38f);
                    }
                }
                else
                {
                    target.FaceTowards(b);
                    target.PlayAnimation(BaseAssetController.AnimationId.run, null, null, 3.40282347E+38f);
                    target.position2D += vector.normalized * num;
                }
            }
        }
    }

    public override Vector2 GetInitialPosition()
    {
        return Vector2.zero;
    }
}
