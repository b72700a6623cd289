/*
 * Moves an enemy along a spline, offset sideways from its centre line, and turns map exits into
 * escapes. Init must run first, because it creates the iterator and picks the offset.
 * GetInitialPosition then gives the spawn point and seeds the last iterator position. After that,
 * each UpdateWalking advances the traveled distance by speed times deltaTime, places and rotates
 * the target, and steps a three-state tracker of whether the enemy has been inside the map. The
 * map size is read from the mission map once and then cached.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class SplineWalkingModule : MonoBehaviour
{
    private enum TravelState
    {
        BeginOutsidePath,
        InPath,
        EndOutsidePath
    }

    public const float PATH_WIDTH = 70f;

    private bool mapSizeFetched;

    private Vector2 _mapSize;

    public UniSplineComponent path;

    /// <summary>
    /// Distance along the spline in world units. progressPercentage divides it by the spline
    /// length.
    /// </summary>
    public float traveledDistance;

    private Vector3 normal;

    /// <summary>
    /// Starts at BeginOutsidePath, the first enum value, so an enemy must enter the map before an
    /// exit can count.
    /// </summary>
    private TravelState travelState;

    private BaseSpline.SplineIterator iterator;

    [System.NonSerialized]
    public EnemyEntity target;

    /// <summary>
    /// Sideways shift applied along the normal, between -35 and 35, which is half of PATH_WIDTH.
    /// </summary>
    private float offsetDistance;

    private Vector3 lastIteratorPosition;

    private Vector2 mapSize
    {
        get
        {
            if (!mapSizeFetched)
            {
                if (DisposableSingleton<MissionController>.instance != null && DisposableSingleton<MissionController>.instance.map != null)
                {
                    _mapSize = DisposableSingleton<MissionController>.instance.map.mapSize;
                }
                else
                {
                    // Fallback size of 1024 by 768 when no mission map is available. It is still
                    // cached, so a map loaded later is not picked up.
                    _mapSize = Vector2.up * 768f + Vector2.right * 1024f;
                }
                mapSizeFetched = true;
            }
            return _mapSize;
        }
    }

    public virtual float progressPercentage => traveledDistance / path.Spline.Length;

    public virtual void Init(bool isFirstOfSubwave)
    {
        iterator = path.Spline.GetIterator();
        iterator.SetTransform(path.transform);
        traveledDistance = 0f;
        // Random.value lies in [0, 1], so 2v-1 lies in [-1, 1]. For example, v = 0.75 gives 35 *
        // 0.5 = 17.5. The first enemy of a subwave walks the centre line.
        offsetDistance = (isFirstOfSubwave ? 0f : (35f * (2f * Random.value - 1f)));
    }

    public virtual void UpdateWalking(bool shouldUpdateRotation = true)
    {
        // Nothing moves while paused, while speed is zero, or while any required singleton or the
        // target is missing.
        if (!(BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance == null) && !(target == null) && !(DisposableSingleton<MiniGameManager>.instance == null) && target.movementSpeed != 0f && BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.timeScale != 0f)
        {
            traveledDistance += target.movementSpeed * BridaFen.Common.Singleton.Singleton<MiniGameRealTime>.instance.deltaTime;
            iterator.SetOffset(traveledDistance);
            // Past the spline end, only ESCAPE missions remove the enemy. Otherwise the position
            // is no longer updated, although the traveled distance keeps growing.
            if (iterator.GetOffsetPercent() >= 1f)
            {
                if (DisposableSingleton<MiniGameManager>.instance.missionDM.missionType == MissionType.ESCAPE)
                {
                    target.Escape(destroy: true);
                }
            }
            else
            {
                Vector3 vector = iterator.GetPosition();
                Vector3 vector2 = vector - lastIteratorPosition;
                // The normal is recomputed only when the iterator actually moved, so a zero step
                // keeps the last normal instead of normalizing a zero vector. The vector (dy, -dx)
                // is the step rotated a quarter turn clockwise.
                if (lastIteratorPosition != vector)
                {
                    normal = new Vector3(vector2.y, 0f - vector2.x, 0f).normalized;
                }
                lastIteratorPosition = vector;
                target.position2D = VectorUtils.GetPosition2D(vector + normal * offsetDistance);
                if (shouldUpdateRotation)
                {
                    // Faces along this frame's movement step, measured from the new position.
                    target.FaceTowards(VectorUtils.GetPosition2D(vector2) + target.position2D);
                }
                Vector3 value = target.centerPosition2D;
                Vector2 vector_ = mapSize;
                // An enemy that spawns outside the map is ignored until it first enters the map;
                // leaving the map after that counts as an escape, and this happens once. The enemy
                // is not destroyed there: it walks on, off the map, along the spline.
                if (travelState == TravelState.BeginOutsidePath && value.x >= 0f && value.x <= vector_.x && value.y >= 0f && value.y <= vector_.y)
                {
                    travelState = TravelState.InPath;
                }
                else if (travelState == TravelState.InPath && (value.x < 0f || value.x > vector_.x || value.y < 0f || value.y > vector_.y))
                {
                    target.Escape(destroy: false);
                    travelState = TravelState.EndOutsidePath;
                }
            }
        }
    }

    /// <summary>
    /// Uses the start tangent for the normal because there is no previous position yet. It also
    /// sets lastIteratorPosition, so the first UpdateWalking measures its step from the spawn
    /// point.
    /// </summary>
    public virtual Vector2 GetInitialPosition()
    {
        iterator.SetOffset(0f);
        Vector3 vector = iterator.GetTangent();
        Vector3 normalized = new Vector3(vector.y, 0f - vector.x, 0f).normalized;
        lastIteratorPosition = iterator.GetPosition();
        return VectorUtils.GetPosition2D(iterator.GetPosition() + normalized * offsetDistance);
    }
}
