// Stand-in for UnityEngine.RaycastHit2D (Unity engine API).
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Vector2 point { get; internal set; }
	}
}
