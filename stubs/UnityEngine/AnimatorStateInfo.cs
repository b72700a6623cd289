// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine API): the state an Animator is in and how far it has played.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int hash;

		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }

		public int fullPathHash
		{
			get { return hash; }
		}

		public int shortNameHash
		{
			get { return hash; }
		}

		public bool IsName( string name )
		{
			return Animator.StringToHash( name ) == hash || Animator.StringToHash( "Base Layer." + name ) == hash;
		}
	}
}
