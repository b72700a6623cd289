// Stand-in for UnityEngine.SpriteRenderer (Unity engine API): holds its sprite and colour.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
