// Stand-in for UnityEngine.RuntimePlatform (Unity engine API).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer,
		Android
	}
}
