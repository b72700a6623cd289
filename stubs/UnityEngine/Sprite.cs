// Stand-in for UnityEngine.Sprite (Unity engine API): a part of a texture.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot )
		{
			return new Sprite { rect = rect, pivot = pivot };
		}
	}
}
