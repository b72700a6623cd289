// Stand-in for UnityEngine.SendMessageOptions (Unity engine API).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
