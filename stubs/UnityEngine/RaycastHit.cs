// Stand-in for UnityEngine.RaycastHit (Unity engine API).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}
}
