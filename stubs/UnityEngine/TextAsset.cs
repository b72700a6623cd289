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

		public byte[] bytes { get; }

		public string text
		{
			get { return Encoding.UTF8.GetString( bytes ); }
		}
	}
}
