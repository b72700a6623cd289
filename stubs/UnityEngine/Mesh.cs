// Stand-in for UnityEngine.Mesh (Unity engine API): holds its vertices and triangles.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];

		/// <summary>
		/// The vertex and triangle arrays here are the mesh's own, whereas Unity's getters return
		/// copies.
		/// </summary>
		public int[] triangles = new int[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return meshVertices; }
			set
			{
				meshVertices = value;
				RecalculateBounds();
			}
		}

		public void Clear()
		{
			meshVertices = new Vector3[0];
			triangles = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if( meshVertices.Length == 0 )
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds( meshVertices[0], Vector3.zero );
			foreach( Vector3 v in meshVertices )
				b.Encapsulate( v );
			bounds = b;
		}
	}
}
