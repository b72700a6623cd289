using UnityEngine;

public class DummyWalkingModule : SplineWalkingModule
{
    private Vector2 targetPos;

    public override float progressPercentage => 1f;

    public void SetTargetPos(Vector2 _targetPos)
    {
        targetPos = _targetPos;
    }

    public override void Init(bool isFirstOfSubwave)
    {
    }

    public override void UpdateWalking(bool shouldUpdateRotation = true)
    {
        // A zero target counts as unset, so the enemy stays where it is.
        if (!(targetPos == Vector2.zero))
        {
            target.UpdateWalkStraightToPosition(targetPos);
        }
    }

    public override Vector2 GetInitialPosition()
    {
        return Vector2.zero;
    }
}
