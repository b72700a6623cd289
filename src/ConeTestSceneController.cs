/*
 * Each frame, recomputes the two far corners of a 30-degree, 3-unit cone on the x-z plane, aimed
 * from center toward target. In the editor it draws a green marker at the origin whenever target2
 * lies inside that triangle.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConeTestSceneController : MonoBehaviour
{
	public List<GameObject> objects;

	public Transform center;

	public Transform target;

	public Transform target2;

	private Vector3 p1;

	private Vector3 p2;

	private float distance = 3f;

	private float angle = 30f;

	private void Update()
	{
		Vector3 normalized = (target.position - center.position).normalized;
		// Rotation is about the y axis, so the cone lies flat on the x-z plane; p1 turns by minus
		// 15 degrees and p2 by plus 15.
		p1 = center.position + Quaternion.Euler(Vector3.up * (0f - angle) / 2f) * normalized * distance;
		p2 = center.position + Quaternion.Euler(Vector3.up * angle / 2f) * normalized * distance;
	}

	private Vector2 Vector3ToVector2(Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}

	private bool PointInTri(Vector3 a, Vector3 b, Vector3 c, Vector3 p)
	{
		return PointInTri(Vector3ToVector2(a), Vector3ToVector2(b), Vector3ToVector2(c), Vector3ToVector2(p));
	}

	/// <summary>
	/// Barycentric test: num7 and num8 are p's weights toward b and a relative to c. The strict
	/// comparisons mean points exactly on an edge or corner count as outside.
	/// </summary>
	private bool PointInTri(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
	{
		Vector2 lhs = b - c;
		Vector2 rhs = a - c;
		Vector2 rhs2 = p - c;
		float num = Vector2.Dot(lhs, lhs);
		float num2 = Vector2.Dot(lhs, rhs);
		float num3 = Vector2.Dot(lhs, rhs2);
		float num4 = Vector2.Dot(rhs, rhs);
		float num5 = Vector2.Dot(rhs, rhs2);
		float num6 = 1f / (num * num4 - num2 * num2);
		float num7 = (num4 * num3 - num2 * num5) * num6;
		float num8 = (num * num5 - num2 * num3) * num6;
		return num7 > 0f && num8 > 0f && num7 + num8 < 1f;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(p1, 0.2f);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(p2, 0.2f);
		if (PointInTri(center.position, p1, p2, target2.position))
		{
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(Vector3.zero, 0.5f);
		}
	}
}
