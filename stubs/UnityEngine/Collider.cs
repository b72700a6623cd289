// Stand-in for UnityEngine.Collider (Unity engine API): a volume in the world that the stand-in's physics queries find.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds
		{
			get { return new Bounds( transform.position, Vector3.zero ); }
		}

		/// <summary>
		/// The distance along the ray at which it enters this volume, or a negative number if it misses.
		/// </summary>
		internal virtual float Intersect( Ray ray )
		{
			return bounds.IntersectRay( ray, out float distance ) ? distance : -1f;
		}

		public bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance )
		{
			float distance = Intersect( ray );
			hitInfo = new RaycastHit();
			if( distance < 0f || distance > maxDistance )
				return false;
			hitInfo = new RaycastHit { collider = this, distance = distance };
			return true;
		}
	}
}
