// Stand-in for UnityEngine.PolygonCollider2D (Unity engine API): a polygon in the object's plane; points inside it are found.
namespace UnityEngine
{
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		public Vector2[] GetWorldPoints()
		{
			Vector2[] world = new Vector2[points.Length];
			for( int i = 0; i < points.Length; i++ )
				world[i] = transform.TransformPoint( points[i] );
			return world;
		}

		/// <summary>
		/// Even-odd test of the point against the polygon's edges in world space.
		/// </summary>
		public override bool OverlapPoint( Vector2 point )
		{
			Vector2[] p = GetWorldPoints();
			bool inside = false;
			for( int i = 0, j = p.Length - 1; i < p.Length; j = i++ )
			{
				if( ( p[i].y > point.y ) != ( p[j].y > point.y ) && point.x < ( p[j].x - p[i].x ) * ( point.y - p[i].y ) / ( p[j].y - p[i].y ) + p[i].x )
					inside = !inside;
			}
			return inside;
		}
	}
}
