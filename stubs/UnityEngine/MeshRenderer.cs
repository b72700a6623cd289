// Stand-in for UnityEngine.MeshRenderer (Unity engine API).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
