// Stand-in for UnityEngine.AnimationInfo (Unity engine API): a clip an Animator's state plays, with its blend weight.
namespace UnityEngine
{
	public struct AnimationInfo
	{
		public AnimationClip clip;
		public float weight;
	}
}
