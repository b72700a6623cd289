// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine API).
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
	}
}
