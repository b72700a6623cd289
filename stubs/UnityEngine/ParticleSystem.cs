// Stand-in for UnityEngine.ParticleSystem (Unity engine API): keeps its playing state; nothing is simulated or drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float playbackSpeed = 1f;

		public bool isPaused { get; private set; }
		public float time { get; private set; }

		public void Play( bool withChildren = true )
		{
			isPaused = false;
		}

		public void Pause()
		{
			isPaused = true;
		}

		public void Simulate( float t, bool withChildren = true, bool restart = true )
		{
			time = restart ? t : time + t;
		}
	}
}
