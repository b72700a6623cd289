// Stand-in for UnityEngine.AnimationInfo (Unity engine API): a clip an Animator's state plays.
namespace UnityEngine
{
	public struct AnimationInfo
	{
		public AnimationClip clip;
	}
}
