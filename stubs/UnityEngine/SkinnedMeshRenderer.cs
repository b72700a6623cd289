// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine API).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
