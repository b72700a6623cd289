// Stand-in for UnityEngine.Physics2D (Unity engine API): a ray against the scene's active 2D polygons.
namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>
		/// Steps along the ray and reports the first polygon of the masked layers that holds the point.
		/// </summary>
		public static RaycastHit2D Raycast( Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1 )
		{
			Vector2 dir = direction.normalized;
			float limit = Mathf.Min( distance, 1000f );
			const float step = 0.05f;
			Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
			for( float d = 0f; d <= limit; d += step )
			{
				Vector2 point = origin + dir * d;
				foreach( Collider2D c in colliders )
				{
					if( c.enabled && ( layerMask & ( 1 << c.gameObject.layer ) ) != 0 && c.OverlapPoint( point ) )
						return new RaycastHit2D { point = point };
				}
			}
			return new RaycastHit2D();
		}
	}
}
