using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Keeps the list of entities of the watched team within a radius of this object (or within any of
/// a set of sphere colliders), and reports each one that comes in or goes out. An enemy's detector
/// watches the player's side; any other watches the enemies, and a friendly detector watches its
/// own side instead.
/// </summary>
public class RangeDetector : MonoBehaviour
{
	public event Action<Entity> onEntityEnter;
	public event Action<Entity> onEntityExit;

	public List<Entity> entitiesInRange = new List<Entity>();

	private float radius;
	private SphereCollider[] detectorColliders;
	private bool isEnemyDetector;
	private bool isFriendlyDetector;
	private GameObject rangeIndicator;

	private Entity.TEAM watchedTeam
	{
		get { return (isEnemyDetector != isFriendlyDetector) ? Entity.TEAM.PLAYER : Entity.TEAM.ENEMY; }
	}

	/// <summary>
	/// Changes only the radius; which side is watched stays as configured.
	/// </summary>
	public void Configure(float radius)
	{
		this.radius = radius;
		detectorColliders = null;
		Refresh(false);
	}

	/// <summary>
	/// The entities already in range are listed at once, without enter events.
	/// </summary>
	public void Configure(float radius, bool showRange = false, bool isEnemyDetector = false, bool isFriendlyDetector = false, bool showRangeOnTap = false)
	{
		this.radius = radius;
		this.isEnemyDetector = isEnemyDetector;
		this.isFriendlyDetector = isFriendlyDetector;
		detectorColliders = null;

		if (showRange)
		{
			ShowRangeIndicator(radius, Color.white);
		}
		else if (!showRangeOnTap)
		{
			DestroyRangeIndicator();
		}

		Refresh(false);
	}

	/// <summary>
	/// Detection by the asset's own spheres: an entity is in range when it touches any of them.
	/// </summary>
	public void Configure(SphereCollider[] colliders, bool isEnemyDetector)
	{
		detectorColliders = colliders;
		this.isEnemyDetector = isEnemyDetector;
		isFriendlyDetector = false;
		Refresh(false);
	}

	public List<Entity> GetEntitiesInRangeByTeam(Entity.TEAM team)
	{
		List<Entity> result = new List<Entity>();
		foreach (Entity entity in GetEntitiesInRange(team))
		{
			result.Add(entity);
		}
		return result;
	}

	public void ShowRangeIndicator(float range, Color color)
	{
		DestroyRangeIndicator();

		MiniGameManager miniGameManager = DisposableSingleton<MiniGameManager>.instance;
		RangeDetectorPrefabComponent prefab = miniGameManager != null ? miniGameManager.rangeDetectorPrefab : null;
		RangeDetectorPrefabComponent indicator = prefab != null
			? Instantiate(prefab) as RangeDetectorPrefabComponent
			: new GameObject("RangeIndicator").AddComponent<RangeDetectorPrefabComponent>();

		rangeIndicator = indicator.gameObject;
		rangeIndicator.transform.parent = transform;
		rangeIndicator.transform.localPosition = Vector3.zero;
		// Flattened by cos 45 like the spot's ring, to lie on the tilted map.
		rangeIndicator.transform.localScale = new Vector3(1, Mathf.Cos(Mathf.PI / 4), 1) * range * 2;
		if (indicator.rangeDetectorMeshRenderer != null && indicator.rangeDetectorMeshRenderer.material != null)
		{
			indicator.rangeDetectorMeshRenderer.material.color = color;
		}
		rangeIndicator.SetActive(true);
	}

	public void DestroyRangeIndicator()
	{
		if (rangeIndicator != null)
		{
			Destroy(rangeIndicator);
			rangeIndicator = null;
		}
	}

	void Update()
	{
		Refresh(true);
	}

	/// <summary>
	/// Lists the watched entities now in range; with notify, each newcomer gets an enter event and
	/// each one gone (out of range, dead, destroyed) an exit event.
	/// </summary>
	private void Refresh(bool notify)
	{
		List<Entity> current = GetEntitiesInRange(watchedTeam);

		List<Entity> gone = new List<Entity>();
		foreach (Entity entity in entitiesInRange)
		{
			if (entity == null || !current.Contains(entity))
			{
				gone.Add(entity);
			}
		}

		List<Entity> arrived = new List<Entity>();
		foreach (Entity entity in current)
		{
			if (!entitiesInRange.Contains(entity))
			{
				arrived.Add(entity);
			}
		}

		entitiesInRange = current;

		if (!notify)
		{
			return;
		}

		foreach (Entity entity in gone)
		{
			if (entity != null && onEntityExit != null)
			{
				onEntityExit(entity);
			}
		}

		foreach (Entity entity in arrived)
		{
			if (onEntityEnter != null)
			{
				onEntityEnter(entity);
			}
		}
	}

	private List<Entity> GetEntitiesInRange(Entity.TEAM team)
	{
		List<Entity> result = new List<Entity>();
		EntityFactory factory = DisposableSingleton<EntityFactory>.instance;
		if (factory == null || factory.entities == null)
		{
			return result;
		}

		Vector2 center = VectorUtils.GetPosition2D(transform.position);
		foreach (Entity entity in factory.entities)
		{
			if (entity == null || entity.team != team || entity.gameObject == gameObject)
			{
				continue;
			}

			if (IsInRange(entity, center))
			{
				result.Add(entity);
			}
		}
		return result;
	}

	private bool IsInRange(Entity entity, Vector2 center)
	{
		float entityRadius = entity.assetController != null ? entity.entityRadius : 0f;

		if (detectorColliders != null && detectorColliders.Length > 0)
		{
			foreach (SphereCollider sphere in detectorColliders)
			{
				if (sphere == null)
				{
					continue;
				}
				Vector2 sphereCenter = VectorUtils.GetPosition2D(sphere.transform.TransformPoint(sphere.center));
				float reach = sphere.worldRadius + entityRadius;
				if ((entity.position2D - sphereCenter).sqrMagnitude <= reach * reach)
				{
					return true;
				}
			}
			return false;
		}

		float range = radius + entityRadius;
		return (entity.position2D - center).sqrMagnitude <= range * range;
	}
}
