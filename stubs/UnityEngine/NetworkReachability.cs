// Stand-in for UnityEngine.NetworkReachability (Unity engine API).
namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}
}
