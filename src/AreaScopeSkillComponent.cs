/*
 * Finds entities inside a circle of the skill's scope radius and shows range and scope visualizers
 * for it. The circle is centred on the skill's parameter position when one is set, and on the
 * caster's main collider otherwise; subclasses may override that centre. Visualizer prefabs load
 * asynchronously through AssetFactory, so values the callbacks need are captured before each load
 * starts. ShowScope stores the loaded visualizer so that UpdateScope can move it afterward.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using PigeonCoopToolkit.Utillities;
using UnityEngine;

public class AreaScopeSkillComponent : VisualScopeComponent
{
	protected float radius => skill.datamodel.scope.radius;

	public virtual Vector2 center
	{
		get
		{
			if (skill.skillParams != null)
			{
				return skill.skillParams.GetPosition();
			}
			return skill.interacterEntity.mainCollider.transform.position.GetPosition2D();
		}
	}

	public override List<Entity> entityList
	{
		get
		{
			List<Entity> entitiesInCircle = AreaUtils.GetEntitiesInCircle(center, radius);
			bool flag = false;
			// When the caster's current attack is an ArtilleryAttackAction, flying entities are
			// removed from the result.
			if (skill.interacterEntity != null && skill.interacterEntity.currentAttackAction != null && skill.interacterEntity.currentAttackAction is ArtilleryAttackAction)
			{
				flag = true;
			}
			if (flag)
			{
				entitiesInCircle = entitiesInCircle.FindAll((Entity w) => !w.isFlier);
			}
			return entitiesInCircle;
		}
	}

	public override void ShowDistanceLimit()
	{
		if (skill != null && skill.interacterEntity != null && skill.interacterEntity.entityPrefabBehaviour != null)
		{
			AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams
			{
				assetName = "EffectPrefabs/ScopeVisualizers/AreaRangeVisualizer.prefab",
				bundleId = -1,
				parent = skill.interacterEntity.entityPrefabBehaviour.particlesContainer
			}, delegate(PrefabProxy prefabProxy)
			{
				if (prefabProxy != null && prefabProxy.transform != null)
				{
					// Scale is multiplied by the radius, so a prefab at local scale 1 with a
					// radius of 150 ends up at scale 150.
					prefabProxy.transform.localScale *= radius;
				}
			});
		}
	}

	private void CreateVisualizer(Transform _parent, Action<PrefabProxy> cb)
	{
		AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			assetName = "EffectPrefabs/ScopeVisualizers/AreaScopeVisualizer.prefab",
			bundleId = -1,
			parent = _parent
		}, cb);
	}

	public override void ShowScope()
	{
		Transform _parent = ((skill.interacterEntity == null || skill.interacterEntity.entityPrefabBehaviour == null) ? base.transform : skill.interacterEntity.entityPrefabBehaviour.particlesContainer);
		// The centre is read now, not in the callback. The visualizer therefore appears where the
		// scope was at call time, even if the skill parameters change before the load finishes.
		Vector3 cachedCenterPos = center.GetPosition3D();
		CreateVisualizer(_parent, delegate(PrefabProxy prefabProxy)
		{
			AreaScopeVisualizer component = prefabProxy.Prefab.GetComponent<AreaScopeVisualizer>();
			scopeVisualizer = component;
			prefabProxy.transform.position = cachedCenterPos;
			component.Setup(radius);
			component.Show();
		});
	}

	public void ShowTimedVisualizer(float time)
	{
		// Parameters are captured at call time because the callback may run after skillParams has
		// been cleared.
		SkillParams cacheSkillParams = skill.skillParams;
		Transform parent = base.transform;
		CreateVisualizer(parent, delegate(PrefabProxy prefabProxy)
		{
			AreaScopeVisualizer component = prefabProxy.Prefab.GetComponent<AreaScopeVisualizer>();
			if (time > 0f)
			{
				AutoDestroy autoDestroy = prefabProxy.gameObject.GetComponent<AutoDestroy>();
				if (autoDestroy == null)
				{
					autoDestroy = prefabProxy.gameObject.AddComponent<AutoDestroy>();
				}
				autoDestroy.timeForSelfDestructSeconds = time;
			}
			// If skillParams was cleared in the meantime, the captured value is restored just long
			// enough for center to read it. It is then cleared again, leaving the skill's state as
			// it was.
			if (skill.skillParams == null)
			{
				skill.skillParams = cacheSkillParams;
				prefabProxy.transform.position = center.GetEntityPosition3D();
				skill.skillParams = null;
			}
			else
			{
				prefabProxy.transform.position = center.GetEntityPosition3D();
			}
			component.Setup(radius);
			component.Show();
		});
	}

	public override void UpdateScope()
	{
		// Does nothing until ShowScope's asynchronous load has stored a visualizer.
		if (scopeVisualizer != null)
		{
			scopeVisualizer.transform.position = center.GetPosition3D();
		}
	}

	protected virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(center.GetPosition3D(), radius);
	}
}
