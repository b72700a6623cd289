using UnityEngine;

/// <summary>
/// The battle map lies in the x-y plane, z being depth. Entities stand on the map at a depth that
/// grows with their height on it, so those lower on the map are drawn in front of those above.
/// </summary>
public static class VectorUtils
{
	/// <summary>
	/// The depth between the bottom (y = 0) and the top of the map.
	/// </summary>
	private const float MAP_DEPTH = 1f;

	private static float mapHeight;

	/// <summary>
	/// Set by the map when it is configured; until then entities stand at depth 0.
	/// </summary>
	public static void SetMapHeight(float height)
	{
		mapHeight = height;
	}

	public static Vector2 GetPosition2D(this Vector3 position)
	{
		return new Vector2(position.x, position.y);
	}

	public static Vector2 GetPosition2D(this Transform transform)
	{
		return transform.position.GetPosition2D();
	}

	/// <summary>
	/// The point on the map plane (depth 0).
	/// </summary>
	public static Vector3 GetPosition3D(this Vector2 position)
	{
		return new Vector3(position.x, position.y, 0f);
	}

	/// <summary>
	/// Where an entity standing at that map point is placed: its depth follows its height on the
	/// map.
	/// </summary>
	public static Vector3 GetEntityPosition3D(this Vector2 position)
	{
		float depth = mapHeight > 0f ? position.y / mapHeight * MAP_DEPTH : 0f;
		return new Vector3(position.x, position.y, depth);
	}

	public static bool IsNaN(Vector3 vector)
	{
		return float.IsNaN(vector.x) || float.IsNaN(vector.y) || float.IsNaN(vector.z);
	}

	/// <summary>
	/// The place of element index of quantity spread evenly on a circle of that radius around the
	/// origin, the first at startAngle degrees, going counterclockwise.
	/// </summary>
	public static Vector3 CircularPosition(int index, int quantity, float radius, float startAngle)
	{
		float angle = (startAngle + (quantity > 0 ? 360f * index / quantity : 0f)) * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius, 0f);
	}
}
