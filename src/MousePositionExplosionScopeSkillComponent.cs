/*
 * Places an explosion scope at the skill's parameter position or, without parameters, at the
 * mouse's world position. When distanceLimit is positive and a caster exists, that point is pulled
 * back to within distanceLimit of the caster.
 */
using UnityEngine;

public class MousePositionExplosionScopeSkillComponent : TargetExplosionScopeSkillComponent
{
	protected override Vector2 target
	{
		get
		{
			if (skill.skillParams != null)
			{
				return skill.skillParams.GetPosition();
			}
			Vector3 vector = InputManager.instance.mousePositionWorld;
			vector.z = 0f;
			return vector.GetPosition2D();
		}
	}

	public override Vector2 center
	{
		get
		{
			if (distanceLimit <= 0f || skill.interacterEntity == null)
			{
				return target;
			}
			Vector2 vector = skill.interacterEntity.mainCollider.transform.position.GetPosition2D();
			Vector2 vector2 = target - vector;
			// Clamp example: with the caster at (0,0), the target at (30,40) and a limit of 25,
			// the distance of 50 exceeds 25, so the centre becomes (15,20).
			return VectorUtils.GetPosition2D((vector2.magnitude > distanceLimit) ? (vector + vector2.normalized * distanceLimit) : target);
		}
	}

	public override void ShowDistanceLimit()
	{
		if (distanceLimit < 0f)
		{
			return;
		}
		base.ShowDistanceLimit();
	}

	protected override void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(center, radius);
	}
}
