// Stand-in for UnityEngine.AnimationClip (Unity engine API): a clip of a length.
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}
}
