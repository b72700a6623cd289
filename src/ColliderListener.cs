using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watches this object's trigger collider and reports the entities that come into it, stay in it
/// and leave it. Each frame it gathers the colliders that overlap its own and compares them with
/// the frame before.
/// </summary>
public abstract class ColliderListener : MonoBehaviour
{
	private readonly List<Entity> entitiesInside = new List<Entity>();

	/// <summary>
	/// The entity a collider belongs to: the one its EntityReference names, else the entity it is
	/// part of; null for colliders of no entity.
	/// </summary>
	public static Entity GetEntity(Collider collider)
	{
		if (collider == null)
		{
			return null;
		}

		EntityReference reference = collider.GetComponent<EntityReference>();
		if (reference != null && reference.entity != null)
		{
			return reference.entity;
		}

		return collider.GetComponentInParent<Entity>();
	}

	protected abstract void OnEntityEnter(Entity entity);

	protected abstract void OnEntityStay(Entity entity);

	protected abstract void OnEntityExit(Entity entity);

	protected virtual void Update()
	{
		List<Entity> current = GetOverlappingEntities();

		for (int i = entitiesInside.Count - 1; i >= 0; i--)
		{
			Entity entity = entitiesInside[i];
			if (entity == null || !current.Contains(entity))
			{
				entitiesInside.RemoveAt(i);
				if (entity != null)
				{
					OnEntityExit(entity);
				}
			}
		}

		foreach (Entity entity in current)
		{
			if (entitiesInside.Contains(entity))
			{
				OnEntityStay(entity);
			}
			else
			{
				entitiesInside.Add(entity);
				OnEntityEnter(entity);
			}
		}
	}

	private List<Entity> GetOverlappingEntities()
	{
		List<Entity> result = new List<Entity>();
		Collider own = GetComponent<Collider>();
		if (own == null || !own.enabled)
		{
			return result;
		}

		Bounds ownBounds = own.bounds;
		SphereCollider sphere = own as SphereCollider;
		Collider[] candidates = sphere != null
			? Physics.OverlapSphere(ownBounds.center, sphere.worldRadius)
			: Physics.OverlapSphere(ownBounds.center, ownBounds.extents.magnitude);

		foreach (Collider other in candidates)
		{
			if (other == own)
			{
				continue;
			}

			// A box reaches only as far as its bounds; the sphere query above is its outer limit.
			if (sphere == null && !ownBounds.Intersects(other.bounds))
			{
				continue;
			}

			Entity entity = GetEntity(other);
			if (entity != null && !result.Contains(entity))
			{
				result.Add(entity);
			}
		}
		return result;
	}
}
