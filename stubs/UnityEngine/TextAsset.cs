// Stand-in for UnityEngine.TextAsset (Unity engine API): a text or bytes asset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset()
		{
			bytes = new byte[0];
		}

		public TextAsset( string text )
		{
			bytes = Encoding.UTF8.GetBytes( text ?? "" );
		}

		public byte[] bytes { get; internal set; }

		public string text
		{
			get { return Encoding.UTF8.GetString( bytes ); }
		}
	}
}
