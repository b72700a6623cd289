// Stand-in for UnityEngine.Renderer (Unity engine API): holds its materials; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] materialList = { new Material( (Shader)null ) };

		public bool useLightProbes;
		public bool castShadows = true;
		public bool receiveShadows = true;

		public Material material
		{
			get { return materialList[0]; }
			set { materialList[0] = value; }
		}

		public Material sharedMaterial
		{
			// Returns the same object as material here, while Unity's material gives a
			// per-renderer copy.
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return materialList; }
		}

		public Material[] sharedMaterials
		{
			get { return materialList; }
		}
	}
}
