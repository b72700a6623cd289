// Stand-in for UnityEngine.MeshFilter (Unity engine API).
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh ownMesh;

		public Mesh mesh
		{
			get { return ownMesh ?? ( ownMesh = new Mesh() ); }
			set { ownMesh = value; }
		}
	}
}
