// Stand-in for UnityEngine.SphereCollider (Unity engine API): a sphere in the world.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		/// <summary>
		/// Unity exposes center and radius as properties; here they are plain fields.
		/// </summary>
		public Vector3 center;
		public float radius = 0.5f;

		public float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max( Mathf.Abs( scale.x ), Mathf.Max( Mathf.Abs( scale.y ), Mathf.Abs( scale.z ) ) );
			}
		}

		public override Bounds bounds
		{
			get { return new Bounds( transform.TransformPoint( center ), Vector3.one * worldRadius * 2f ); }
		}

		internal override float Intersect( Ray ray )
		{
			Vector3 toCenter = transform.TransformPoint( center ) - ray.origin;
			float along = Vector3.Dot( toCenter, ray.direction );
			float distanceSq = toCenter.sqrMagnitude - along * along;
			float r = worldRadius;
			if( distanceSq > r * r )
				return -1f;
			float half = Mathf.Sqrt( r * r - distanceSq );
			float near = along - half;
			return near >= 0f ? near : ( along + half >= 0f ? 0f : -1f );
		}
	}
}
