// Stand-in for UnityEngine.BoxCollider (Unity engine API): a box in the object's space (its rotation is not followed).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds( transform.TransformPoint( center ), Vector3.Scale( size, transform.lossyScale ) ); }
		}
	}
}
