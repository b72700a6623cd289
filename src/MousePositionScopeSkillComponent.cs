/*
 * Uses the mouse's world position as the scope centre. Visuals go under the caster's particles
 * container when one exists, or under this component's own transform. ShowScope and UpdateScope do
 * nothing, and the fixed radius of 20 is used only for the editor gizmo.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class MousePositionScopeSkillComponent : VisualScopeComponent
{
	private const float radius = 20f;

	public virtual Vector2 center
	{
		get
		{
			Vector3 vector = InputManager.instance.mousePositionWorld;
			vector.z = 0f;
			return vector.GetPosition2D();
		}
	}

	public Transform scopeContainer
	{
		get
		{
			if (skill != null && skill.interacterEntity != null && skill.interacterEntity.entityPrefabBehaviour != null)
			{
				return skill.interacterEntity.entityPrefabBehaviour.particlesContainer;
			}
			return base.transform;
		}
	}

	public override void ShowScope()
	{
	}

	public override void UpdateScope()
	{
	}

	protected virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(center, radius);
	}
}
