/*
 * Selects entities in a cone, approximated by a triangle, that runs from the caster's collider
 * toward the skill's parameter position. Without parameters it aims at the mouse. It uses the
 * scope's angle and radius and shows a cone visualizer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConeScopeSkillComponent : VisualScopeComponent
{
	private Vector2 direction
	{
		get
		{
			if (skill.skillParams != null)
			{
				return skill.skillParams.GetPosition() - center;
			}
			return InputManager.instance.mousePositionWorld2D - center;
		}
	}

	/// <summary>
	/// The edge points rotate the unit aim direction by plus and minus half the angle around the z
	/// axis. With angle 60, radius 10 and direction (1,0), p1 is center plus (8.66, 5) and p2 is
	/// center plus (8.66, -5).
	/// </summary>
	private Vector3 p1 => center + (Quaternion.Euler(Vector3.forward * skill.datamodel.scope.angle / 2f) * direction.normalized * skill.datamodel.scope.radius).GetPosition2D();

	private Vector3 p2 => center + (Quaternion.Euler(Vector3.forward * (0f - skill.datamodel.scope.angle) / 2f) * direction.normalized * skill.datamodel.scope.radius).GetPosition2D();

	public Vector2 center => skill.interacterEntity.mainCollider.transform.position.GetPosition2D();

	public override List<Entity> entityList
	{
		get
		{
			List<Entity> list = new List<Entity>();
			// Only the triangle is tested, so the far boundary is the straight line p1–p2 rather
			// than an arc.
			list.AddRange(AreaUtils.GetEntitiesInTriangle(center, p1, p2));
			return list;
		}
	}

	public override void ShowScope()
	{
		Vector3 cachedPos = center.GetPosition3D() + -0.1f * Vector3.forward;
		AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			assetName = "EffectPrefabs/ScopeVisualizers/ConeScopeVisualizer.prefab",
			bundleId = -1,
			parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer
		}, delegate(PrefabProxy prefabProxy)
		{
			prefabProxy.transform.position = cachedPos;
			ConeScopeVisualizer component = prefabProxy.Prefab.GetComponent<ConeScopeVisualizer>();
			scopeVisualizer = component;
			component.Setup(skill.datamodel.scope.angle, skill.datamodel.scope.radius);
			component.Show();
		});
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(p1, 5f);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(p2, 5f);
	}
}
