// Stand-in for UnityEngine.AudioClip (Unity engine API): a silent clip of a length.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; }
	}
}
