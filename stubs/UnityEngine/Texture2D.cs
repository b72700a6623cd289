// Stand-in for UnityEngine.Texture2D (Unity engine API): an image whose bytes are kept; nothing is decoded or drawn.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D( int width, int height )
		{
			this.width = width;
			this.height = height;
		}

		public bool LoadImage( byte[] bytes )
		{
			data = bytes ?? new byte[0];
			return data.Length > 0;
		}

		public byte[] EncodeToPNG()
		{
			return data;
		}

		public void Apply()
		{
		}
	}
}
