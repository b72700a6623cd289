// Stand-in for UnityEngine.Rigidbody (Unity engine API): no physics is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}
}
