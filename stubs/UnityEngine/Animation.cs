// Stand-in for UnityEngine.Animation (Unity engine API): the legacy animation player; it plays its clip's length in game time.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		float startTime = -1f;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool isPlaying
		{
			get { return startTime >= 0f && Time.time - startTime < ( clip != null ? clip.length : 0f ); }
		}

		public bool Play()
		{
			startTime = Time.time;
			return true;
		}

		public bool Play( string animation )
		{
			return Play();
		}

		public void Rewind()
		{
			if( startTime >= 0f )
				startTime = Time.time;
		}

		public void Stop()
		{
			startTime = -1f;
		}
	}
}
