// Stand-in for UnityEngine.Shader (Unity engine API): a named shader; nothing is compiled or drawn.
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public static Shader Find( string name )
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}
}
