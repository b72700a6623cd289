using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the battle's entities and points inside an area of the map.
/// </summary>
public static class AreaUtils
{
	/// <summary>
	/// The entities whose body (a circle of their radius around their position) reaches into the
	/// circle.
	/// </summary>
	public static List<Entity> GetEntitiesInCircle(Vector2 center, float radius)
	{
		List<Entity> found = new List<Entity>();
		foreach (Entity entity in DisposableSingleton<EntityFactory>.instance.entities)
		{
			if (entity == null)
			{
				continue;
			}
			float reach = radius + entity.entityRadius;
			if ((entity.position2D - center).sqrMagnitude <= reach * reach)
			{
				found.Add(entity);
			}
		}
		return found;
	}

	/// <summary>
	/// The entities whose position lies inside the triangle, edges included.
	/// </summary>
	public static List<Entity> GetEntitiesInTriangle(Vector2 a, Vector2 b, Vector2 c)
	{
		List<Entity> found = new List<Entity>();
		foreach (Entity entity in DisposableSingleton<EntityFactory>.instance.entities)
		{
			if (entity != null && IsInTriangle(entity.position2D, a, b, c))
			{
				found.Add(entity);
			}
		}
		return found;
	}

	/// <summary>
	/// The positions within radius of the center; with onMap only their map coordinates (x, y)
	/// count, not their depth.
	/// </summary>
	public static List<Vector3> GetPositionsInCircle(List<Vector3> positions, Vector3 center, float radius, bool onMap)
	{
		List<Vector3> found = new List<Vector3>();
		foreach (Vector3 position in positions)
		{
			Vector3 offset = position - center;
			if (onMap)
			{
				offset.z = 0f;
			}
			if (offset.sqrMagnitude <= radius * radius)
			{
				found.Add(position);
			}
		}
		return found;
	}

	private static bool IsInTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
	{
		float d1 = Cross(p, a, b);
		float d2 = Cross(p, b, c);
		float d3 = Cross(p, c, a);
		bool hasNegative = d1 < 0f || d2 < 0f || d3 < 0f;
		bool hasPositive = d1 > 0f || d2 > 0f || d3 > 0f;
		return !(hasNegative && hasPositive);
	}

	private static float Cross(Vector2 p, Vector2 a, Vector2 b)
	{
		return (p.x - b.x) * (a.y - b.y) - (a.x - b.x) * (p.y - b.y);
	}
}
