// Stand-in for UnityEngine.TouchPhase (Unity engine API).
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Ended,
		Canceled
	}
}
