// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine API): the state an Animator is in and how far it has played.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int hash;
		internal string name;

		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }

		public int nameHash
		{
			get { return hash; }
		}

		public bool IsName( string name )
		{
			// A state played by its path ("Layer.State") is also its short name ("State").
			if( this.name != null && name != null && this.name.EndsWith( "." + name ) )
				return true;
			return Animator.StringToHash( name ) == hash || Animator.StringToHash( "Base Layer." + name ) == hash;
		}
	}
}
