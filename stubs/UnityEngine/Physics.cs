// Stand-in for UnityEngine.Physics (Unity engine API): ray and sphere queries against the scene's active colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers )
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach( Collider c in Object.FindObjectsOfType<Collider>() )
			{
				RaycastHit hit;
				if( c.enabled && ( layerMask & ( 1 << c.gameObject.layer ) ) != 0 && c.Raycast( ray, out hit, maxDistance ) && ( !found || hit.distance < hitInfo.distance ) )
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere( Vector3 position, float radius, int layerMask = -1 )
		{
			List<Collider> found = new List<Collider>();
			foreach( Collider c in Object.FindObjectsOfType<Collider>() )
			{
				if( !c.enabled || ( layerMask & ( 1 << c.gameObject.layer ) ) == 0 )
					continue;
				float reach = radius + ( c is SphereCollider sphere ? sphere.worldRadius : 0f );
				// Colliders other than spheres are tested by their bounding box in this stub, so a
				// point near a box's corner can count, whereas Unity tests the real shape.
				Vector3 nearest = c is SphereCollider ? c.bounds.center : c.bounds.ClosestPoint( position );
				if( ( nearest - position ).sqrMagnitude <= reach * reach )
					found.Add( c );
			}
			return found.ToArray();
		}
	}
}
